using UnityEngine;


[ExecuteInEditMode]
public class MessageBoxFrameController : MonoBehaviour {
	public UILabel mbLabel;
	public  UISprite sprite;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		sprite.SetDimensions ((int)mbLabel.localSize.x + 40, (int)mbLabel.localSize.y + 40);
	}
}
