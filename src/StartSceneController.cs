/*
 * Start scene flow. It resets the time scale. In develop mode it shows the developer UI and waits
 * for the Continue button to call Init; otherwise it calls Init itself. Init does nothing once the
 * build is marked expired. On a first launch, detected by a missing database, it flags the first
 * run and picks a language from the system language. It caps the frame rate at 60. When the stored
 * version differs from globalData's, it saves every BaseData under globalData. After two seconds
 * it loads either stage 0, level 0 on a first run or the home scene.
 */
using UnityEngine;

public class StartSceneController : BaseSceneController {
	
	public GameObject developModeUI;
	public GlobalData globalData;
	static public bool expired = false;

	string version;

	void Awake() {
		// Invoke runs on scaled time, so a time scale left at 0 would stop ChooseSceneToLoad from
		// ever running.
		Time.timeScale = 1f;
	}

	protected override void Start() {
		base.Start();
		if (DevelopMode) {
			developModeUI.SetActive(true);
			return;
		}
		Init();
	}

	public void Init() {
		if (expired)
		{
			return;
		}
		print(Application.systemLanguage);
		if (!BaseDataBase.HaseDBExist()) {
			TankWorldBase.isFirstTimeOpenGame = true;
			SetLanguage();
		}
		Application.targetFrameRate = 60;
		if (globalData == null) {
			// Falls back to the shared data controller's GlobalData when none was assigned in the
			// scene.
			globalData = DataController.SharedDataController.GetComponent<GlobalData>();
		}
		version = DataBaseController.GetCurrentVersion();
		if (version != globalData.currentVersion) {
			BaseData[] dataArray = globalData.GetComponentsInChildren<BaseData>();
			foreach (var data in dataArray) {
				data.SaveData();
			}
		}
		Invoke("ChooseSceneToLoad", 2f);
	}

	void SetLanguage() {
		// English system languages get English, and every other language, including both Chinese
		// cases, gets the Chinese entry.
		switch (Application.systemLanguage) {
			case SystemLanguage.English:
				if (Localization.language != "English") {
					Localization.language = "English";
				}
				break;
			case SystemLanguage.Chinese:
				if (Localization.language != "中文") {
					Localization.language = "中文";
				}
				break;
			case SystemLanguage.ChineseSimplified:
				if (Localization.language != "中文") {
					Localization.language = "中文";
				}
				break;
			default:
				if (Localization.language != "中文") {
					Localization.language = "中文";
				}
				break;
		}
	}

	void ChooseSceneToLoad() {
		if (TankWorldBase.isFirstTimeOpenGame) {
			LoadSceneController.LoadStageLevel(0, 0);
		} else {
			LoadSceneController.LoadScene(SceneName.home);
		}
	}
}
