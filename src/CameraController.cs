/*
 * Drives the scene camera: tweened moves between view anchors, field-of-view tweens, a blur that
 * fades in and out, and a short decaying shake. Awake registers the instance and builds
 * BasePlayTween players for the transform and FOV tweens, which GoToTransform and PlayFOV then
 * fire. The blur and shake calls only set flags and counters, and Update carries both forward
 * frame by frame.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;

public class CameraController : TankWorldBase {

    public static CameraController instance;        

    public TweenTransform tweenTransform;
    public TweenFOV tweenFOV;
    public BlurOptimized blurEffect;
    public UICamera uiCamera;

    /// <summary>
    /// Scratch transform that GoToTransform overwrites with the camera's current pose and uses as
    /// the tween's start.
    /// </summary>
    public Transform currentT;
    public AniController camAni;

    //摇晃效果
    private const float SHAKE_DURATION = 1.5f;
    private const float SHAKE_INTERVAL = 0.12f;

    //BasePlayTween
    private BasePlayTween tweenTransformPT;
    private BasePlayTween tweenFOVPT;

    //Blur effect
    private bool enabledBlur = false;
    private bool notFinished = false;

    //ShakeCamera
    private bool startShakeCamera = false;
    private float totalShakeTime = 0;
    private float lastShakeTime = 0;
    private Vector3 lastRelPos = Vector3.zero;
    private Vector3 cacheShakeRelPos = Vector3.zero;



	void Awake () {
        instance = this;
        if (tweenTransform != null)
        {
            // Players are added at runtime and bound to each tween's group, with resetOnPlay so
            // every play starts from the from value.
            tweenTransformPT = gameObject.AddComponent<BasePlayTween>();
            tweenTransformPT.tweenTarget = tweenTransform.gameObject;
            tweenTransformPT.tweenGroup = tweenTransform.tweenGroup;
            tweenTransformPT.resetOnPlay = true;
            tweenTransformPT.disableWhenFinished = AnimationOrTween.DisableCondition.DoNotDisable;
        }

        if (tweenFOV != null)
        {
            tweenFOVPT = gameObject.AddComponent<BasePlayTween>();

            tweenFOVPT.tweenTarget = gameObject;
            tweenFOVPT.tweenGroup = tweenFOV.tweenGroup;

            // The FOV tween initially starts from the camera's field of view as set in the scene.
            tweenFOV.from = GetComponent<Camera>().fieldOfView;

            tweenFOVPT.resetOnPlay = true;
            tweenFOVPT.disableWhenFinished = AnimationOrTween.DisableCondition.DoNotDisable;

        }
	}

    void Update()
    {
        if (enabledBlur && notFinished)
        {
            // Unscaled time keeps the ramp moving while timeScale is 0; at 10 per second it
            // reaches the cap of 3 in about 0.3 seconds.
            if (blurEffect.blurSize < 3)
            {
                blurEffect.blurSize += 10 * Time.unscaledDeltaTime;
                if (blurEffect.blurSize >= 3)
                {
                    blurEffect.blurSize = 3;
                    notFinished = false;
                }
            }
        }

        else if (!enabledBlur && notFinished)
        {
            if (blurEffect.blurSize > 0)
            {

                blurEffect.blurSize -= 10 * Time.unscaledDeltaTime;
                if (blurEffect.blurSize <= 0)
                {
                    // The effect is switched off only once the fade reaches 0, so turning blur off
                    // is gradual.
                    blurEffect.enabled = false;
                    blurEffect.blurSize = 0;
                    notFinished = false;
                }
            }
        }

        //摇晃效果//

        if (startShakeCamera)
        {
            if (totalShakeTime > 0)
            {
                float dur = lastShakeTime - totalShakeTime;
                if (dur > SHAKE_INTERVAL)
                {
                    float ratioRight = Random.Range(-1f, 1f);
                    float ratioUp = Random.Range(-1f, 1f);
                    // The new offset lies in the camera's right-up plane, is normalized, then is
                    // scaled by Mathf.Sin of the remaining fraction times HALF_PI.
                    Vector3 relPos = transform.right * ratioRight + transform.up * ratioUp;
                    relPos.Normalize();
                    relPos *= Mathf.Sin(totalShakeTime / SHAKE_DURATION * HALF_PI);
                    // Flipping a direction that agrees with the previous offset makes consecutive
                    // offsets swing to opposite sides.
                    if (Vector3.Dot(relPos, lastRelPos) >= 0)
                    {
                        relPos = -relPos;
                    }
                    cacheShakeRelPos = relPos - lastRelPos;
                    lastRelPos = relPos;
                    lastShakeTime = totalShakeTime;
                }

                float timePercent = dur / SHAKE_INTERVAL;

                // This is the difference of the cosine curve between this frame's fraction and
                // last frame's, so over one interval the per-frame steps add up along
                // cacheShakeRelPos.
                float offsetPercent = Mathf.Cos(timePercent * HALF_PI) - Mathf.Cos((timePercent - Time.deltaTime / SHAKE_INTERVAL) * HALF_PI);

                transform.position += offsetPercent * cacheShakeRelPos;

                // Scaled deltaTime is used here, so the shake freezes while timeScale is 0.
                totalShakeTime -= Time.deltaTime;
            }
            else
            {
                startShakeCamera = false;
            }
        }
    }

    public void GoToTransform(Transform t)
    {
        //Camera Change Animation With Tween
        currentT.position = tweenTransform.transform.position;
        currentT.rotation = tweenTransform.transform.rotation;

        // from is set before the early return, so it is refreshed even when no tween plays.
        tweenTransform.from = currentT;

        if (t.position == currentT.position && t.rotation == currentT.rotation)
        {
            return;
        }

        tweenTransform.to = t;

        tweenTransformPT.PlayTween();
    }

    public void PlayCameraAnimation(bool forward)
    {
        if (forward)
        {
            camAni.PlayForwardIfNotPlayed();
        }
        else
        {
            camAni.PlayBack();
        }
    }

    public void PlayFOV(float toFov)
    {
        // Starts from the previous target, so each call continues from where the last FOV tween
        // was headed.
        tweenFOV.from = tweenFOV.to;
        tweenFOV.to = toFov;

        tweenFOVPT.PlayTween();
    }

    public void BlurCameraAndDisableUICamera(bool blur)
    {
        // Blur turns on at once and fades in; turning it off leaves the effect enabled until
        // Update fades blurSize to 0, and UI input stays off while blurred.
        if (blur)
        {
            blurEffect.enabled = blur;
        }

        notFinished = true;
        enabledBlur = blur;

        if (uiCamera != null)
        {
            uiCamera.enabled = !blur;
        }
    }

    public void BlurGameScene3DCameraAndDisableUICamera(bool blur)
    {
        // The 3D UI camera does the blurring here; the main blur effect gets !blur only while
        // paused and is off otherwise.
        if (GameSceneController.gameState == GameSceneController.GameState.paused)
        {
            blurEffect.enabled = !blur;
        }
        else
        {
            blurEffect.enabled = false;
        }

        if (GameScene3DUICameraController.instance != null)
        {
            GameScene3DUICameraController.instance.BlurCamera(blur);
        }
    }

    public void DisableUICamera(bool enable)
    {
        if (uiCamera != null)
        {
            // Despite the parameter name, passing true enables the UI camera.
            uiCamera.enabled = enable;
        }
    }

    public void ShakeCamera()
    {
        startShakeCamera = true;
        totalShakeTime = SHAKE_DURATION;
        // Starting one interval ahead makes the first Update see dur exactly equal to
        // SHAKE_INTERVAL, not above it, so the first direction is picked the next frame and the
        // zeroed cache keeps that first frame still. Calling again mid-shake restarts the shake.
        lastShakeTime = totalShakeTime + SHAKE_INTERVAL;
        lastRelPos = Vector3.zero;
        cacheShakeRelPos = Vector3.zero;
    }

    void OnCurrentTankChanged()
    {
    }
}
