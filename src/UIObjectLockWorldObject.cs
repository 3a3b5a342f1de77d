/*
 * Each late frame, puts this UI object at the UI point that matches lockTarget's world position,
 * after the target has moved.
 */
using UnityEngine;

public class UIObjectLockWorldObject : TankWorldBase
{
    public Transform lockTarget;

    void LateUpdate()
    {
        if (lockTarget != null)
        {
            var p = GetUiPointByWorldPoint(lockTarget.position);
            transform.localPosition = p;
        }
    }
}
