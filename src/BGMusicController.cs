/*
 * Keeps one music player alive across scenes: the home track in the home scene and a looping
 * playlist in game scenes. The on/off flag is static and is loaded from and saved to
 * DataBaseController. Awake and each scene load call PlayMusic to pick tracks for the current
 * scene type, and Update moves the playlist forward.
 */
using UnityEngine;

public class BGMusicController : TankWorldBase {

	private static BGMusicController instance;
	public static BGMusicController SharedBGMusicController
	{
		get
		{
			if (instance == null)
			{
				GameObject newObj = InstantiateResourceAndSetRoot(ResourcePath.bgMusicController);
				instance = newObj.GetComponent<BGMusicController>();
			}
			return instance;
		}
	}

	void Awake()
	{
		instance = this;
		
		DontDestroyOnLoad(gameObject);
		
		BGMusicIsPlaying = DataBaseController.IfBGMusicOpen();
		
		PlayMusic(BGMusicIsPlaying);
	}
	
	private static bool bgMusicIsPlaying;
	public static bool BGMusicIsPlaying
	{
		get
		{
			return bgMusicIsPlaying;
		}
		set
		{
			// Writes to storage only when the value really changes, so setting the same value
			// again writes nothing.
			if (value != bgMusicIsPlaying)
			{
				bgMusicIsPlaying = value;
				DataBaseController.SetBGMusicOpen(value);
			}
		}
	}

	public AudioSource homeSceneSound; // 主界面背景音乐
	public AudioSource[] playSceneSounds; // 游戏场景背景音乐
	private int index = 0;

	private bool playBGMIsPlaying = false; // 背景音乐是否正在播放

	void OnLevelWasLoaded ()
	{
		if (BGMusicIsPlaying)
		{
			PlayMusic(BGMusicIsPlaying);
		}
	}

	void Update () 
	{
		// playBGMIsPlaying is cleared on pause or stop, so a paused track is not skipped here.
		// With three tracks, when index 2 finishes, index wraps to 0.
		if (playBGMIsPlaying && !playSceneSounds[index].isPlaying)
		{
			index ++;
			if (index >= playSceneSounds.Length)
			{
				index = 0;
			}
			playSceneSounds[index].Play();
		}
	}

	// 直接开关背景音乐，并播放
	public void SwitchBgMusic()
	{
		BGMusicIsPlaying = !BGMusicIsPlaying;
		PlayMusic(BGMusicIsPlaying);
	}

	// 播放背景音乐
	private void PlayMusic(bool play)
	{
		if (play)
		{
			SceneType sceneType = BaseSceneController.GetSceneType();
			if (sceneType == SceneType.HomeScene) // 如果是主界面，播放主界面背景音乐，暂停游戏场景背景音乐
			{
				homeSceneSound.Play();
				PlayGameSceneMusic(false);
			}
			if (sceneType == SceneType.MissionScene || sceneType == SceneType.RandomScene || 
			         sceneType == SceneType.TeachScene || sceneType == SceneType.ShowSkillScene || sceneType == SceneType.InfinityScene)// 如果不为主界面，播放游戏场景背景音乐，暂停主界面背景背景音乐
			{
				// A playlist that is already running keeps its current track through scene changes
				// instead of restarting.
				if (!playBGMIsPlaying)
				{
					PlayGameSceneMusic(true);
					homeSceneSound.Stop();
				}
			}
		}
		else
		{
			homeSceneSound.Pause();
			// Pauses rather than stops and keeps index, so the same track plays when music is
			// switched back on.
			PlayGameSceneMusic(false, true);
		}
	}

	// 开始\停止游戏场景背景音乐
	private void PlayGameSceneMusic(bool play, bool pause = false)
	{
		if (play)
		{
			playBGMIsPlaying = true;
			playSceneSounds[index].Play();
		}
		else
		{
			playBGMIsPlaying = false;

			if (pause)
			{
				playSceneSounds[index].Pause();
			}
			else
			{
				playSceneSounds[index].Stop();
			}
		}
	}
}
