/*
 * Plays one tutorial step for the player automatically. After `delay`, `Control` switches listed
 * objects on or off and then does one of three things depending on `controlMode`. It may show a
 * tap or swipe gesture and later call `AssistantControl`. It may drive the player tank to this
 * object's position. Otherwise it calls `AssistantControl` directly. Subclasses override
 * `AssistantControl` to make the player's specific tank fire or use a skill. The base version
 * closes the gesture and calls `Finish`, which activates `nextTeach` and destroys this object.
 */
using UnityEngine;

public class AutoPlayTeach : TankWorldBase
{
    // 自动step完成控制
    public GameObject nextTeach;

    /// <summary>
    /// Seconds after Start before `Control` runs.
    /// </summary>
    public float delay  = 1f;    // 准备控制的延迟
    /// <summary>
    /// Seconds before the extra `AssistantControl` call scheduled when `immediateControl` is set.
    /// </summary>
    public float immediateControlDelay = -1f;  // 立即完成的延迟
    /// <summary>
    /// When set, `AssistantControl` is scheduled from `Control` on its own timer. The gesture
    /// methods then skip their fixed 1 s / 1.5 s timers, so the tank action does not wait for the
    /// gesture timing.
    /// </summary>
    public bool immediateControl = false;    // 立即完成
    public enum ControlMode
    {
        showTapGesture,
        showSwipeUpGesture,
        showSwipeDownGesture,
        tankMove,
        other,
    }
    public ControlMode controlMode;
    public bool gestureIsDirect;    // 手势有无图示关系，如位置和方向
    // activeObjs, disableObjs: 用于自动完成前对一些element激活和关闭
    public GameObject[] activateObjs;
    public GameObject[] disableObjs;
    // Use this for initialization
    void Start ()
    {
        // The renderer only marks the position in the scene, so it is hidden at runtime.
        GetComponent<MeshRenderer>().enabled = false;
        Invoke("Control", delay);
    }

    /// <summary>
    /// Set by `Control` in `tankMove` mode. While true, Update steers the player tank here each
    /// frame.
    /// </summary>
    private bool activateTankMove = false;
    /// <summary>
    /// Looked up lazily on the first move frame and reused afterwards.
    /// </summary>
    private BaseTankBody playerTank;

    // Update is called once per frame
    void Update()
    {
        if(activateTankMove)
        {
            if(playerTank == null)
            {
                playerTank = TankWorldBase.GetPlayerTank().GetComponent<BaseTankBody>();
            }
            // Sends the vector from the tank to this marker as the move direction. It is converted
            // to 2D by `Vector3ToVector2`.
            playerTank.MoveTowards(TankWorldBase.Vector3ToVector2(transform.position - playerTank.transform.position));

            // y = 0
            Vector3 origin = this.transform.position;
            // Heights are zeroed so only horizontal distance counts. For example, a tank at (1,
            // 0.5, 1) and a marker at (1, 3, 1.1) are 0.1 apart, which is under 0.2, so the step
            // finishes.
            origin.y = 0;
            Vector3 current = playerTank.transform.position;
            current.y = 0;
            if (Vector3.Distance(origin, current) < 0.2f)
            {
                // Cleared before `Finish` so Update stops steering and cannot call `Finish` a
                // second time.
                activateTankMove = false;
                Finish();
            }
        }
    }

    public void Control()
    {
        // Null entries are skipped, and null or empty arrays are allowed.
        if (activateObjs != null && activateObjs.Length > 0)
        {
            foreach (GameObject obj in activateObjs)
            {
                if (obj != null)
                {
                    obj.SetActive(true);
                }
            }
        }

        if (disableObjs != null && disableObjs.Length > 0)
        {
            foreach (GameObject obj in disableObjs)
            {
                if (obj != null)
                {
                    obj.SetActive(false);
                }
            }
        }

        // 与gesture相结合， 比如Puppet的puppe Control
        if(immediateControl)
        {
            Invoke(@"AssistantControl", immediateControlDelay);
        }

        // `tankMove` only raises the flag; Update does the work and calls `Finish` on arrival.
        // `other` runs the action immediately.
        switch (controlMode)
        {
            case ControlMode.showTapGesture:
                {
                    ShowTapGesture();
                }
                break;
            case ControlMode.showSwipeUpGesture:
                {
                    ShowSwipeUpGesture();
                }
                break;
            case ControlMode.showSwipeDownGesture:
                {
                    ShowSwipeDownGesture();
                }
                break;
            case ControlMode.tankMove:
                {
                    activateTankMove = true;
                }
                break;

            default:
                {
                    AssistantControl();
                }
                break;
        }
    }

    // virtual控制逻辑在子类
    // 负责控制player的某组件修改
    public virtual void AssistantControl()
    {
        CloseGesture();
        Finish();
    }

    // show gesture when auto play teach start
    
    // warning: 共享给立即控制模式
    // 立即控制模式： show gesture、control同时开始
    // used by immediateControl
    protected virtual void ShowTapGesture()
    {
        // The tap gesture waits 1 s before the action; the swipe gestures below wait 1.5 s.
        ShowHelpGestureController.instance.ShowTapGestureAt(transform);

        if(!immediateControl)
		    Invoke(@"AssistantControl", 1f);
    }
    protected virtual void ShowSwipeUpGesture()
    {
        ShowHelpGestureController.instance.ShowSwipeUpGestureAt(transform, gestureIsDirect);

        if(!immediateControl)
		    Invoke(@"AssistantControl", 1.5f);
    }
    protected virtual void ShowSwipeDownGesture()
    {
        ShowHelpGestureController.instance.ShowSwipeDownGestureAt(transform, gestureIsDirect);

        if(!immediateControl)
		    Invoke(@"AssistantControl", 1.5f);
    }


    /// <summary>
    /// Only the three gesture modes have something to close.
    /// </summary>
    private void CloseGesture()
    {
        switch (controlMode)
        {
            case ControlMode.showTapGesture:
                {
                    ShowHelpGestureController.instance.CloseTapGesture();
                }
                break;
            case ControlMode.showSwipeUpGesture:
                {
                    ShowHelpGestureController.instance.CloseSwipeUpGesture();
                    
                }
                break;
            case ControlMode.showSwipeDownGesture:
                {
                    ShowHelpGestureController.instance.CloseSwipeDownGesture();
                    
                }
                break;

            default:
                {
                }
                break;
        }
    }

    /// <summary>
    /// Activates the follow-up step, if one is set, before this object is destroyed.
    /// </summary>
    private void Finish()
    {
        if (nextTeach != null)
        {
            nextTeach.SetActive(true);
        }

        Destroy(gameObject);
    }
}
