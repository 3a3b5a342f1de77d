/*
 * Survives scene loads, and on each GUI pass draws the fingerPrint texture centred on every
 * current touch, flipping y because touch positions count from the bottom while GUI counts from
 * the top.
 */
using UnityEngine;

public class FingerPrintHelper : TankWorldBase 
{
	public Texture fingerPrint;
	
	void Start()
	{
		DontDestroyOnLoad( gameObject );
	}
	
	void OnGUI() 
	{
		int height = fingerPrint.height;
		int width = fingerPrint.width;
		Touch[] ts = Input.touches;
		foreach( Touch t in ts )
		{
			Vector2 p = t.position;
			GUI.DrawTexture( new Rect( p.x - ( width / 2 ), Screen.height - p.y - ( height / 2 ), 
			width, height ), fingerPrint );
		}
	}
}
