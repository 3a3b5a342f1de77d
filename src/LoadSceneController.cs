/*
 * Loads scenes by attaching itself to the main camera. LoadScene stores the target in a static
 * field and adds this component, whose Start either loads the target directly when it runs in the
 * scene named "Load", or plays the mask transition first. After the mask finishes, EDLoadScene
 * resets time scale and then either loads the target or goes through the load scene.
 */
using UnityEngine;

public class LoadSceneController : TankWorldBase 
{
	static string targetScene;
		
	void Start()
	{
		if( Application.loadedLevelName == "Load" )
		{
			InLoadingScene();
		}
		else
		{
			AssistantLoadScene();
		}
	}
	
	void InLoadingScene()
	{
		Application.LoadLevel( targetScene );	
	}
	
	public void AssistantLoadScene()
	{
		if( MaskController.instance == null )
		{
			EDLoadScene();
		}
		else
		{
			EventDelegate ed = new EventDelegate( this, "EDLoadScene" );
			
			MaskController controller = MaskController.instance;
			
			// Clearing drops callbacks left by earlier loads, so only this load runs when the mask
			// finishes.
			controller.onFinished.Clear();
			controller.onFinished.Add( ed );
			controller.PresentView( true );
		}
	}	
	
	public void EDLoadScene()
	{
		Time.timeScale = 1;
		
		if( directLoadSceneMode )
		{
			InLoadingScene();		
		}
		else
		{
			Application.LoadLevel( SceneName.load );
		}
	}

	static bool directLoadSceneMode = true;
	
	public static void LoadScene( string sceneName )
	{
		targetScene = sceneName;
		
		MainCamera.gameObject.AddComponent<LoadSceneController>();
	}
	
	public static void LoadStageLevel( int stageIndex, int levelIndex )
	{
		string levelName = SceneName.StageLevelName( stageIndex, levelIndex );
		if( IfHasTeachLevelOf( stageIndex, levelIndex ) )
		{
			LoadScene( levelName + "Teach" );
		}
		else
		{
			LoadScene( levelName );
		}
	}
	
	/// <summary>
	/// Returns false, so LoadStageLevel loads the plain level name.
	/// </summary>
	public static bool IfHasTeachLevelOf( int stageIndex, int levelIndex )
	{
		return false;
	}
} 
