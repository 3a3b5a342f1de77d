/*
 * Runs a level's lifecycle through static state that other controllers read. Awake resets
 * per-round counters and pause flags, Pause and Resume toggle time scale and touch input and
 * broadcast OnPause or OnResume, and GameOver freezes play and hands off to a scorer for the scene
 * type. The scorers turn kills, skill uses, remaining health, the cube pickup and a pass bonus
 * into score and coins, save them through DataBaseController and pick the result, end or package
 * view. Restart, Quit, Upgrade and Next set HomeSceneController's target state and load a scene.
 */
using UnityEngine;

public class GameSceneController : BaseSceneController 
{
	public enum GameState
	{
		playing, 
		paused
	}
	
	private const int RandomeModeWinCoins = 400;
	public static EasyTouch easyTouch;
	public static GameState gameState = GameState.paused;
	
	/// <summary>
	/// Random mode pays a flat 400; other modes look up the bonus for the current level index.
	/// </summary>
	public static int LevelPassScore
	{
		get
		{
			if( GetSceneType() == SceneType.RandomScene )
			{
				return RandomeModeWinCoins;
			}
			else
			{
				return ValueController.GetLevelBonus( GetCurrentLoadLevel() );
			}
		}
	}
	
	public static GameSceneController instance;
	
	public ResultViewController resultVC;
	public EndViewController endVC;
	public BaseViewControlCenter viewControlCenter;
	public BaseViewController packageVC;
	
	public static bool victory = false;
	
	public static bool getCube = false;
	public static int killCount = 0;
	public static int skillUse = 0;
	
	/// <summary>
	/// Set by GameOver so that later Pause calls only mark the state paused and leave time scale,
	/// input and broadcasts alone; Awake clears it.
	/// </summary>
	static bool disablePause = false;
	
	void Awake()
	{
		disablePause = false;
		victory = false;
		
		gameState = GameState.playing;
		
		instance = this;
		
		easyTouch = GetComponent<EasyTouch>();
		
		// An existing EasyTouch.instance is kept; this one only fills an empty slot.
		if( EasyTouch.instance == null )
		{
			EasyTouch.instance = easyTouch;
		}
		
		// Skill showcase and tutorial scenes start with touch input off.
		if( GetSceneType() == SceneType.ShowSkillScene || GetSceneType() == SceneType.TeachScene )
		{
			EasyTouch.SetEnabled( false );
		}
		else
		{
			EasyTouch.SetEnabled( true );
		}
		
		// Time scale is global and outlives scene loads, so the 0 left by Pause or GameOver is
		// undone here.
		Time.timeScale = 1;
		
		GameSceneController.getCube = false;
		GameSceneController.killCount = 0;
		GameSceneController.skillUse = 0;
		
		ReviveController.usePosition = false;
		
		Umeng.GA.StartLevel( Application.loadedLevelName );
	}
	
	/// <summary>
	/// Resume sets this flag instead of enabling touch directly; Update counts frames and turns
	/// touch on at the second, then clears both.
	/// </summary>
	static bool setNextFrameOpenEasyTouch = false;
	static int cFrame = 0;
	void Update()
	{
		if( setNextFrameOpenEasyTouch )
		{
			cFrame ++;
			if( cFrame >= 2 )
			{
				EasyTouch.SetEnabled( true );
				setNextFrameOpenEasyTouch = false;
				cFrame = 0;
			}
		}
	}
	
	public static void Pause()
	{
		// The state becomes paused even when pausing is disabled.
		gameState = GameState.paused;
		if( disablePause )
		{
			return;
		}
		
		Time.timeScale = 0;
		EasyTouch.SetEnabled( false );
		
		if( instance != null )
		{
			instance.BroadcastMessage( "OnPause", SendMessageOptions.DontRequireReceiver );
		}
	}
	
	public static void Resume()
	{
		gameState = GameState.playing;
		Time.timeScale = 1;
		setNextFrameOpenEasyTouch = true;
		
		if( instance != null )
		{
			instance.BroadcastMessage( "OnResume", SendMessageOptions.DontRequireReceiver );
		}
	}
	
	public static void Restart()
	{		
		// Because of the short-circuit, VIP players never spend gasoline. Others spend one point,
		// and without one they are sent home to the stage or level view instead of reloading.
		if( !IsVIP && !TankGasolineController.Instance.ConsumeOnce() )
		{
			SceneType sceneType = GetSceneType();
			if( sceneType == SceneType.RandomScene || 
				sceneType == SceneType.InfinityScene )
			{
				HomeSceneController.state = HomeSceneController.State.ForceGotoStageViewRandom;
			}
			else
			{
				// sl[0] is the stage index and sl[1] the level index, as the assignments below use
				// them.
				int[] sl = GetStageLevelByLevelName();
				HomeSceneController.stage = sl[0];
				HomeSceneController.level = sl[1];
				HomeSceneController.state = HomeSceneController.State.ForceGotoLevelView;
			}
			LoadSceneController.LoadScene( SceneName.home );
		}
		else
		{
			LoadSceneController.LoadScene( Application.loadedLevelName );
			Umeng.GA.FailLevel( Application.loadedLevelName );
		}
	}
	
	public static void Quit()
	{
		gameState = GameState.paused;
		
		SceneType sceneType = GetSceneType();
		if( sceneType == SceneType.RandomScene || 
			sceneType == SceneType.InfinityScene )
		{
			HomeSceneController.state = HomeSceneController.State.GotoStageViewRandom;
		}
		else
		{
			int[] sl = GetStageLevelByLevelName();
			HomeSceneController.stage = sl[0];
			HomeSceneController.level = sl[1];
			HomeSceneController.state = HomeSceneController.State.GotoLevelView;
		}
		
		LoadSceneController.LoadScene( SceneName.home );	
		
		// LoadScene only adds a loader whose Start does the loading, so loadedLevelName here still
		// names this level.
		if( victory )
		{
			Umeng.GA.FinishLevel( Application.loadedLevelName );
		}
		else
		{
			Umeng.GA.FailLevel( Application.loadedLevelName );
		}
	}
	
	public static void Upgrade()
	{
		var sl = GetStageLevelByLevelName();
		HomeSceneController.stage = sl[0];
		HomeSceneController.level = sl[1];
		HomeSceneController.state = HomeSceneController.State.GotoUpgradeView;
		LoadSceneController.LoadScene( SceneName.home );
		
		if( victory )
		{
			Umeng.GA.FinishLevel( Application.loadedLevelName );
		}
		else
		{
			Umeng.GA.FailLevel( Application.loadedLevelName );
		}
	}
	
	public static void Next()
	{
		SceneType sceneType = GetSceneType();
		if( sceneType == SceneType.RandomScene || 
			sceneType == SceneType.InfinityScene )
		{
			Quit();
		}
		else
		{
			if( !IsVIP && !TankGasolineController.Instance.ConsumeOnce() )
			{
				Quit();
				return;
			}
			
			var sl = GetStageLevelByLevelName();
			int count = DataBaseController.GetStageLevelCount( sl[0] );
			// With 5 levels in a stage, levels 0 to 3 load the next level. Level 4 moves to level
			// 0 of the next stage only if that stage exists and is unlocked, and otherwise quits.
			if( (sl[1] + 1) < count )
			{
				LoadSceneController.LoadStageLevel( sl[0], sl[1] + 1 );
			}
			else
			{
				int  stageCount = DataBaseController.GetStageCount();
				if( (sl[0] + 1) < stageCount )
				{
					if( DataBaseController.IfStageLevelUnlocked( sl[0] + 1, 0 ) )
					{
						/* 确保会前往下一关的坦克 */
						CurrentTank = (TankType)( sl[0] + 1 );
						
						LoadSceneController.LoadStageLevel( sl[0] + 1, 0 );
					}
					else
					{
						Quit();
					}
				}
				else
				{
					Quit();
				}
			}
		}
	}
	
	public static void GameOver( bool won )
	{
		gameState = GameState.paused;
		disablePause = true;
		
		if( instance != null )
		{			
			instance.BroadcastMessage( "OnGameOver", SendMessageOptions.DontRequireReceiver );
		}
		
		Time.timeScale = 0;
		EasyTouch.SetEnabled( false );
		
		// A win counts only while the player tank still has a TankWorldLifeObject, which the life
		// score below also reads.
		if( won && GetPlayerTank().GetComponent<TankWorldLifeObject>() == null )
		{
			won = false;
		}
		
		victory = won;

		// Any other scene type, such as a tutorial, gets no scoring or result view.
		switch( GetSceneType() )
		{
		case SceneType.MissionScene:
			GameOverMissionMode( won );
			break;
		
		case SceneType.RandomScene:
			GameOverRandomMode( won );
			break;
		
		case SceneType.InfinityScene:
			GameOverInfinityMode( won );
			break;

		default:
			break;
		}
	}
	
	static void GameOverMissionMode( bool won )
	{
		int stageIndex = GetCurrentLoadStage();
		int levelIndex = GetCurrentLoadLevel();
		
		if( won )
		{
			//解锁下一个等级和坦克
			int count = DataBaseController.GetStageLevelCount( stageIndex );
			// A win unlocks the next level in the stage. On a stage's last level, only VIP players
			// get the next tank unlocked here.
			if( ( levelIndex + 1 ) < count )
			{
				DataBaseController.SetStageLevelUnlocked( stageIndex, levelIndex + 1 );
			}
			else
			{
				if( IsVIP )
				{
					//强制解锁下一个坦克
					int max = DataBaseController.GetStageCount();
					if( ( stageIndex + 1 ) < max )
					{
						DataBaseController.SetTankUnlocked( CurrentTank + 1 );
					}
				}
			}
		}
		
		int passScore = 0;
		// The pass bonus is paid only on the first win of a level. Since finalCoin equals
		// passScore, replays earn no coins.
		if( won && !DataBaseController.IfStageLevelPassed( stageIndex, levelIndex ) )
		{
			passScore = LevelPassScore;
			DataBaseController.SetStageLevelPassed( stageIndex, levelIndex );
		}
		
		// The health percent is scaled by 100 and truncated; losses score 0.
		int lifeScore = ( won ?
			(int)( GetPlayerTank().GetComponent<TankWorldLifeObject>().GetHealthPercent() * 100 ) :
			0 );
		
		// Example: a first win with bonus B, 3 kills, 2 skill uses, 0.75 health and the cube gives
		// B + 30 + 10 + 75 + 100.
		int finalScore = passScore + GameSceneController.killCount * 10 + GameSceneController.skillUse * 5 + 
							lifeScore + ( GameSceneController.getCube && won ? 1 : 0 ) * 100;
		
		int finalCoin = 
			passScore;
		
		/* 有坦克死亡不能吃 Cube */
		if( !GameSceneController.getCube || !won )
		{
			// getCube survives only a win, so the cube save and count below are skipped on a loss.
			GameSceneController.getCube = false;
		}
		
		//增加玩家总分
		int totalScore = DataBaseController.GetScore() + finalScore;
		DataBaseController.SetScore( totalScore );
		
		//增加玩家币数
		int oldCoinCount = DataBaseController.GetCoinCount();
		DataBaseController.SetCoinCount( oldCoinCount + finalCoin );
			
		if( getCube )
		{
			//随机方块状态改变
			DataBaseController.SetStageLevelGotCube( stageIndex, levelIndex, getCube );
			
			//增加方块数
			int oldCubeCount = DataBaseController.GetCubeCount();
			DataBaseController.SetCubeCount( oldCubeCount + 1 );
		}
		
		/* 通关后才涨一格 */
		if( !IsVIP && won )
		{
			// Non-VIP wins give back one gasoline point; the setter caps it at the total.
			TankGasolineController.Instance.CurrentEnergyCount ++;
		}
		
		if( won )
		{
			// Only wins show the result view; losses show the package view when one is due,
			// otherwise the end view.
			instance.resultVC.ShowResult( won, passScore, GameSceneController.killCount, GameSceneController.skillUse,
				lifeScore, GameSceneController.getCube ? 1 : 0, finalScore, finalCoin );	
			
			instance.viewControlCenter.ShowTargetView( instance.resultVC );
		}
		else
		{
			//要显示礼包
			if( IfShowPackageController.Package2Show )
			{
				instance.viewControlCenter.ShowTargetView( instance.packageVC );				
			}
			else//显示失败信息
			{
				instance.viewControlCenter.ShowTargetView( instance.endVC );				
			}
		}
	}
	
	static void GameOverRandomMode( bool won )
	{
		// Records the win or loss for the current tank. getCube is forced false, so no cube score
		// is added in this mode.
		TankExperienceController.SetRandomModeTankWin( CurrentTank, won );
		
		// A win pays the flat random-mode 400 in both score and coins. The score goes to a
		// separate random-mode total, and the result view shows whether the player won or lost.
		int passScore = ( won ? LevelPassScore : 0 );
		
		int lifeScore = ( won ?
			(int)( GetPlayerTank().GetComponent<TankWorldLifeObject>().GetHealthPercent() * 100 ) :
			0 );
		
		GameSceneController.getCube = false;
		int finalScore = passScore + GameSceneController.killCount * 10 + GameSceneController.skillUse * 5 + 
							lifeScore + ( GameSceneController.getCube ? 1 : 0 ) * 100;
		
		int finalCoin = 
			passScore;
		
		//增加玩家总分
		int totalScore = DataBaseController.GetRandomModeScore() + finalScore;
		DataBaseController.SetRandomModeScore( totalScore );
		
		//增加玩家币数
		int oldCoinCount = DataBaseController.GetCoinCount();
		DataBaseController.SetCoinCount( oldCoinCount + finalCoin );
		
		instance.resultVC.ShowResult( won, passScore, GameSceneController.killCount, GameSceneController.skillUse,
			lifeScore, GameSceneController.getCube ? 1 : 0, finalScore, finalCoin );		
		
		instance.viewControlCenter.ShowTargetView( instance.resultVC );
	}	
	
	static void GameOverInfinityMode( bool won )
	{
		// passScore stays 0, so this mode adds no coins, and its finalScore is shown but not
		// saved.
		int passScore = 0;
		
		int lifeScore = ( won ?
			(int)( GetPlayerTank().GetComponent<TankWorldLifeObject>().GetHealthPercent() * 100 ) :
			0 );
		
		GameSceneController.getCube = false;
		int finalScore = passScore + GameSceneController.killCount * 10 + GameSceneController.skillUse * 5 + 
							lifeScore + ( GameSceneController.getCube ? 1 : 0 ) * 100;
		
		int finalCoin = 
			passScore;
		
		//增加玩家币数
		int oldCoinCount = DataBaseController.GetCoinCount();
		DataBaseController.SetCoinCount( oldCoinCount + finalCoin );
		
		if( won )
		{
			instance.resultVC.ShowResult( won, passScore, GameSceneController.killCount, GameSceneController.skillUse,
				lifeScore, GameSceneController.getCube ? 1 : 0, finalScore, finalCoin );	
			
			instance.viewControlCenter.ShowTargetView( instance.resultVC );
		}
		else
		{
			//要显示礼包
			if (IfShowPackageController.Package2Show)
			{
				instance.viewControlCenter.ShowTargetView (instance.packageVC);				
			}
			else//显示失败信息
			{
				instance.viewControlCenter.ShowTargetView (instance.endVC);				
			}
		}
	}
}
