/*
 * Provides a one-shot delayed `SendMessage` driven by unscaled time, so it still fires while
 * `Time.timeScale` is zero. `StartInvoke` creates a temporary object that survives scene loads,
 * counts time in Update, sends the message to the target and then destroys itself.
 */
using UnityEngine;

// 仿Unity中的Invoke功能，只是拥有了尽量少的开销
public class RealInvoke : MonoBehaviour
{
    private MonoBehaviour callBack;
    private string messageName;
    private float timeDelay;
    private float currentTime;

    void Start ()
    {
        DontDestroyOnLoad (this);
    }

    void Update ()
    {
        currentTime += Time.unscaledDeltaTime;
        // The message is sent on the first frame after the delay passes, and only once, because
        // the object is then destroyed.
        if (currentTime > timeDelay) {

            // Unity's null check also treats a destroyed target as null, so a target destroyed in
            // the meantime simply gets no message.
            if (callBack != null) {
                callBack.SendMessage (messageName, SendMessageOptions.DontRequireReceiver);
            }
            Destroy (gameObject);
        }
    }

    public static void StartInvoke (MonoBehaviour m, string messageName, float timeDelay)
    {
        // Each call creates its own object, so several pending invokes run independently.
        GameObject go = new GameObject ();
        RealInvoke realInvoke = go.AddComponent<RealInvoke> ();
        realInvoke.callBack = m;
        realInvoke.messageName = messageName;
        realInvoke.timeDelay = timeDelay;
		
        go.name = "TempInvokeObject";
    }
}
