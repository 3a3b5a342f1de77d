using UnityEngine;

public class TankShellUI : TankWorldBase {
	public UISprite tankShellSprite;
	// Use this for initialization
	void Start () {
		tankShellSprite.spriteName = CurrentTankShell.ToString();
	}
}
