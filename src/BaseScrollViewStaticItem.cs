/*
 * Tints its sprites from the highlight color toward black as its distance from the center grows,
 * keeping each sprite's alpha.
 */
using UnityEngine;

public class BaseScrollViewStaticItem : BaseScrollViewItem
{
    public Color highLightColor;

    float centerIndex;

    public UISprite[] sps;
    
    public override void InitWithIndex(int index){}

    public override void CheckCloseToCenter(float delta) {
        foreach (var item in sps) {
            if (item == null) {
                continue;
            }
            // Lerp clamps delta to the range 0 to 1, so any item one cell or more away is pure
            // black.
            Color newColor = Color.Lerp(highLightColor, Color.black, delta);
			if(item != null)
				newColor.a = item.color.a;
            item.color = newColor;
        }
        
    }

    

}
