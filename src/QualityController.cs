/*
 * Keeps a persistent singleton that owns the Unity quality level and broadcasts changes through
 * `onQualityChanged`, which setter components can listen to. `SetQuality` clamps the level to 0–5
 * and ignores requests for the current level. Update can sample the unscaled frame rate once per
 * second while `active` is true and step quality down when it falls below 35 fps. Scene loads,
 * pauses and a near-zero time scale start a grace delay so that stalls are not counted.
 */
using UnityEngine;

public class QualityController : TankWorldBase
{
    //单例
    private static QualityController instance = null;
    public static QualityController SharedQualityController {
        get {
            // Created lazily from a resource prefab. The prefab's Awake also assigns `instance`.
            if (instance == null) {
                GameObject go = TankWorldBase.InstantiateResourceAndSetRoot (ResourcePath.qualityController, null);
                instance = go.GetComponent<QualityController> ();
            }

            return instance;
        }
    }
		
    public delegate void OnQualityChanged (int i);

    public static event OnQualityChanged onQualityChanged;
    public static int currentQualityLevel;

    private static bool active = false;

    void Awake ()
    {
        instance = this;
        GameObject.DontDestroyOnLoad (gameObject);
        currentQualityLevel = QualitySettings.GetQualityLevel ();
    }

    public static void SetQuality (int level)
    {
        // For example, calling it with 7 clamps to 5. At level 0, `DecreaseQuality` asks for -1,
        // which clamps to 0, equals the current level and returns without raising the event.
        level = Mathf.Clamp (level, 0, 5);
        if (currentQualityLevel == level) {
            return;
        }
        currentQualityLevel = level;

        QualitySettings.SetQualityLevel (level);

        if (onQualityChanged != null)
            onQualityChanged (level);
    }

    public static void IncreaseQuality ()
    {
        SetQuality (currentQualityLevel + 1);
		
    }

    public static void DecreaseQuality ()
    {
        SetQuality (currentQualityLevel - 1);
        LogController.LogInfo ("Decreased:" + QualitySettings.GetQualityLevel ());
    }

    int frameCount = 0;
    float timePassed = 0f;

    float delayTime = 0;

    void Update ()
    {
        // 不需要检测的游戏场景
        if (!active) {

            return;
        }

        // A time scale near zero means the game is paused, so counting is held off and the partial
        // sample is discarded.
        if (Time.timeScale < 0.01f) {
            Delay (1.5f);
            Reset ();
            return;
        }

        delayTime -= Time.unscaledDeltaTime;
        if (delayTime > 0) {
            return;
        }

        frameCount++;
        timePassed += Time.unscaledDeltaTime;

        // 每1.0秒钟检测一次.
        if (timePassed > 1f) {
            // Average frames per second over the window. For example, 30 frames in 1.02 s gives
            // 29, which is below 35, so quality drops one level and checking pauses for 1.5 s.
            int frameRate = (int)(frameCount / timePassed);
            if (frameRate >= 35) {
			
            } else {
                DecreaseQuality ();
                Delay (1.5f);
            }

            Reset ();
        }
    }

    private void Reset ()
    {
        frameCount = 0;
        timePassed = 0;
    }

    private void Delay (float t)
    {
        delayTime = t;
    }

    /// <summary>
    /// The 2 s grace period skips loading hitches right after a scene change.
    /// </summary>
    void OnLevelWasLoaded ()
    {
        Delay (2f);
    }

    void OnApplicationPause ()
    {
        Delay (1.5f);
    }
}
