/*
 * Shared lifecycle for tutorial steps. Start plays an entry tween and can show an arrow. Each step
 * picks one `FinishWay`, and only the matching trigger calls `OnFinish`: tank collision, death
 * message, message-box callback, swipe, tap, timer or losing all children. `OnFinish` plays the
 * exit tween, closes the arrow, activates or re-enables the next step and, by default, destroys
 * this one.
 */
using UnityEngine;

// 仅针对于tchStep的销毁
public class BaseTeachStep : TankWorldBase
{
    public BasePlayTween inSceneHelper;
    public bool showComeHereArrow;
    /// <summary>
    /// When false the object survives `OnFinish`, so the step can stay in the scene after
    /// finishing.
    /// </summary>
    public bool destroyAfterFinish = true;

    // 下一个tutorial
    public GameObject nextTeachStep;

    public enum FinishWay
    {
        OnFinishFn,
        OnTriggerEnter,
        OnDeadFn,
        OnCallBack,
        OnReceiveSwipeUp,
        OnReceiveSwipeDown,
        OnReceiveTap,
        OnNoChildren,
        OnTimeDelay,
    }

    public FinishWay finishWay;

    // flag 
    private bool messageShowed = false;

    // Use this for initialization
    protected virtual void Start ()
    {
        if (inSceneHelper != null) {
            // 播放进入动画
            inSceneHelper.PlayTween (true);
        }
        if (showComeHereArrow) {
            ShowHelpGestureController.instance.ShowComeHereArrowAt (transform);
        }
    }

    // Update is called once per frame
    protected virtual void Update ()
    {
        OnNoChildren ();
    }

    public virtual void TeachStepCallBack ()
    {
    }

    public virtual void OnFinish ()
    {
        // 播放离开动画
        if (inSceneHelper != null) {
            inSceneHelper.PlayTween (false);
        }
		
		if (showComeHereArrow) {
			ShowHelpGestureController.instance.CloseComeHereArrow ();
		}

        // If the next step's object is already active, only its `BaseTeachStep` component is
        // enabled, so a step can be placed active but disabled in the scene.
        if (nextTeachStep != null) {
            // for advance mode
            if (!nextTeachStep.activeSelf) {
                nextTeachStep.SetActive (true);
            } else {
                nextTeachStep.GetComponent<BaseTeachStep> ().enabled = true;
            }
        }
        if (destroyAfterFinish) {
            Destroy (gameObject);
        }
    }

    void OnTriggerEnter (Collider co)
    {
        // Only solid colliders on the "Tanks" layer count. Trigger colliders on tanks are ignored.
        if (co.gameObject.layer == LayerMask.NameToLayer ("Tanks")) {
            if (!co.isTrigger && finishWay == FinishWay.OnTriggerEnter) {
                OnFinish ();
            }
        }
    }

    void OnDead ()
    {
        if (finishWay == FinishWay.OnDeadFn) {
            OnFinish ();
        }
    }

    private void CallBack ()
    {
        // Clears the message box callback first so a later message box cannot finish this step
        // again.
        MessageBoxController.instance.callBack = null;
        if (finishWay == FinishWay.OnCallBack) {
            OnFinish ();
        }
    }

    // esplecially for puppetControl step need delay
    protected void TimeDelayFinish (float t)
    {
        if (finishWay == FinishWay.OnTimeDelay) {
            // Invoked by name, so this depends on the `OnFinish` method name. The timer uses
            // scaled time.
            Invoke ("OnFinish", t);
        }
    }

    public virtual void OnSwipe (GestureDirection gd)
    {
        if (gd == GestureDirection.SwipeUp && finishWay == FinishWay.OnReceiveSwipeUp) {
            OnFinish ();
        }
        if(gd == GestureDirection.SwipeDown && finishWay == FinishWay.OnReceiveSwipeDown)
        {
            OnFinish();
        }
    }

    public virtual void OnTap ()
    {
        if (finishWay == FinishWay.OnReceiveTap) {
            OnFinish ();
        }
    }

    /// <summary>
    /// Called every frame from Update. Once all child objects are gone, the step finishes and
    /// disables itself, so Update stops and `OnFinish` runs only once even when
    /// `destroyAfterFinish` is false.
    /// </summary>
    private void OnNoChildren ()
    {
        if (finishWay == FinishWay.OnNoChildren) {
            if (transform.childCount == 0) {
                OnFinish ();
                enabled = false;
            }
        }
    }
}
