/*
 * Holds static references to shared controllers, which the first Start of any subclass instance
 * fills. It also maps the loaded scene name to a scene type.
 */
using UnityEngine;

public class BaseSceneController : TankWorldBase
{
    public static DataController dc;
    public static SystemEventController seCtrl;
    public static BGMusicController bgCtrl;
    public static QualityController qualityController;
    public static TimeCDController timeCDController;
    public static IAPController iapController;
    /// <summary>
    /// Each reference is set only while it is null, so later scenes reuse the same instances. The
    /// TimeCDController is created on a new GameObject and kept across scene loads.
    /// </summary>
    protected virtual void Start() {
        if (dc == null) {
            dc = DataController.SharedDataController;
        }
        if (seCtrl == null) {
            seCtrl = SystemEventController.SharedSystemEventController;
        }
        if (bgCtrl == null) {
            bgCtrl = BGMusicController.SharedBGMusicController;
        }
        if (qualityController == null) {
            qualityController = QualityController.SharedQualityController;
        }
        if (timeCDController == null) {
            timeCDController = new GameObject("TimeCDController").AddComponent<TimeCDController>();
            DontDestroyOnLoad(timeCDController.gameObject);
        }
        if (iapController == null) {
            iapController = IAPController.Instance;
        }
    }

    public static SceneType GetSceneType() {
        // Checks run in order and the first match wins. A name starting with "Show" is a skill
        // scene even if it contains "Teach", and "RandomTeach" is a random scene. Names that match
        // no rule become mission scenes.
        string currentName = Application.loadedLevelName;

        if (currentName.StartsWith("Show")) {
            return SceneType.ShowSkillScene;
        } else if (currentName.StartsWith("R")) {
            return SceneType.RandomScene;
        } else if (currentName.StartsWith("I")) {
            return SceneType.InfinityScene;
        } else if (currentName.Contains("Teach")) {
            return SceneType.TeachScene;
        }else if(currentName == SceneName.home){
            return SceneType.HomeScene;
        }else if(currentName == SceneName.start){
            return SceneType.StartScene;
        }else {
            return SceneType.MissionScene;
        }
    }
}
