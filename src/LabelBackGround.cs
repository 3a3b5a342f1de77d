/*
 * Every frame, even in edit mode, sizes a background sprite to the parent label's printed text
 * plus padding, using the label's pivot.
 */
using UnityEngine;

[ExecuteInEditMode]
public class LabelBackGround : MonoBehaviour
{
	UILabel label;
	UISprite sprite;
	void Start(){
		label = GetComponentInParent<UILabel>();
		sprite = GetComponent<UISprite>();
		sprite.pivot = label.pivot;
		SetBackGround();
	}

	void Update(){
		SetBackGround();
	}

	void SetBackGround(){
		var size = label.printedSize;
		const int xOffset = 40;
		const int yOffset = 30;
		// Padding is 40 wide and 30 tall. For top and bottom pivots the sprite is shifted by 15
		// (30 / 2 in integer math) so the padding sits evenly above and below the text. Pivots
		// other than these three are never resized.
		if(label.pivot == UIWidget.Pivot.Top){
			sprite.SetDimensions((int)size.x + xOffset, (int)size.y + yOffset);
			var loc = transform.localPosition;
			loc.y = yOffset/2;
			transform.localPosition = loc;
		}
		else if(label.pivot == UIWidget.Pivot.Bottom){
			sprite.SetDimensions((int)size.x + xOffset, (int)size.y + yOffset);
			var loc = transform.localPosition;
			loc.y = -yOffset/2;
			transform.localPosition = loc;
		}
		else if(label.pivot == UIWidget.Pivot.Center){
			sprite.SetDimensions((int)size.x + xOffset, (int)size.y + yOffset);
		}
	}
}
