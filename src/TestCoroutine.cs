/*
 * Logs a running count and Time.time from Update, LateUpdate, FixedUpdate, a per-frame coroutine
 * and a repeating invoke, so their call rates can be compared side by side.
 */
using UnityEngine;
using System.Collections;

public class TestCoroutine : MonoBehaviour {
    public float t=10;
    private int updateCount;
    private int lateUpdate;
    private int fixedUpdate;
    private int coroutineCount;
    private int invokeCount;
	// Use this for initialization
	void Start () {
        StartCoroutine(Test(t));
        InvokeRepeating("InvokeCall", 0, 0.001f);
	}
	
	// Update is called once per frame
	void Update () {
        updateCount++;
        print("Update:" + Time.time + "count:" + updateCount);
	}

    void LateUpdate()
    {
        lateUpdate++;
        print("LateUpdate:" + Time.time + "count:" + lateUpdate);
    }

    void FixedUpdate()
    {
        fixedUpdate++;
        print("FixedUpdate:" + Time.time + "count:" + fixedUpdate);
    }
    /// <summary>
    /// The parameter hides the field, so the countdown never changes the field t.
    /// </summary>
    IEnumerator Test(float t)
    {
        while (t > 0)
        {
            coroutineCount++;
            print("Coroutine:" + Time.time + "count:" + coroutineCount);
            // Counts down by frame time, one step per frame after yield null, so the coroutine
            // logs for about t seconds.
            t -= Time.deltaTime;
            yield return null;
        }
        yield break;
    }

    void InvokeCall()
    {
        invokeCount++;
        print("InvokeCall:" + Time.time + "count:" + invokeCount);
    }
}
