/*
 * Uses the label of the most recently awakened instance as a static on-screen log. LogInfo
 * replaces its text and LogInfoAdd appends a new line; both do nothing while no instance exists.
 */
using UnityEngine;

/* 左下角信息面板 */
public class LogController : MonoBehaviour 
{
	public static LogController instance;
	
	public UILabel label;
	
	void Awake()
	{
		instance = this;
	}
	
	public static void LogInfo( string info )
	{
		if( instance != null )
		{
			instance.label.text = info;
		}
	}
	
	public static void LogInfoAdd( string addInfo )
	{
		if( instance != null )
		{
			string info = instance.label.text;
			info += "\n" + addInfo;
			instance.label.text = info;
		}
	}
}
