/*
 * Turns Unity application lifecycle callbacks into static events and saves game data at key
 * moments. Pausing raises `onApplicationPause`, records the exit time, saves the database and
 * reports the score. Resuming raises `onApplicationResume`. Quitting raises its event, records the
 * exit time and saves. Each scene load raises `onLevelWassLoaed` and saves, except in the start
 * scene.
 */
using UnityEngine;

public class SystemEventController : TankWorldBase
{
    private static SystemEventController instance;

    public static SystemEventController SharedSystemEventController {
        get {
            // Lazily instantiated from a resource prefab; Awake also assigns `instance`.
            if (instance == null) {
                GameObject go = TankWorldBase.InstantiateResourceAndSetRoot (ResourcePath.systemEventController, null);
                instance = go.GetComponent<SystemEventController> ();
            }

            return instance;
        }
    }

    public delegate void OnApplicationCallBack ();

    public static event OnApplicationCallBack onApplicationPause;
    public static event OnApplicationCallBack onApplicationResume;
    public static event OnApplicationCallBack onApplicationQuit;
    public static event OnApplicationCallBack onLevelWassLoaed;

    void Awake ()
    {
        // Must survive scene loads, or the quit and scene-load callbacks would stop after the
        // first scene change.
        DontDestroyOnLoad (this.gameObject);

        instance = this;
    }

    void OnApplicationPause (bool pause)
    {
        // Unity passes true when the app goes to the background and false when it returns.
        if (pause) {
            // Listeners run before the save, so any data they change in response is included in
            // it.
            if (onApplicationPause != null) {
                onApplicationPause ();
            }
            DataBaseController.SetExitSecond ();
            BaseDataBase.SharedDataBase.SaveDB ();
            GameCenterController.Instance.ReportScore (DataBaseController.GetScore ());
        } else {
            if (onApplicationResume != null) {
                onApplicationResume ();
            }
        }
    }

    void OnApplicationQuit ()
    {
        if (onApplicationQuit != null) {
            onApplicationQuit ();
        }
        DataBaseController.SetExitSecond ();
        BaseDataBase.SharedDataBase.SaveDB ();
    }

    void OnLevelWasLoaded ()
    {
        if (onLevelWassLoaed != null) {
            onLevelWassLoaed ();
        }

        // Scene loads other than the start scene save the database.
        if (BaseSceneController.GetSceneType () != SceneType.StartScene) {
            BaseDataBase.SharedDataBase.SaveDB ();
        }
    }
}
