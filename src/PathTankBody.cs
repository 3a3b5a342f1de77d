/*
 * Tank body that patrols pathPoints in a loop. Each Move steers horizontally toward the current
 * point and, once close, advances to the next, wrapping back to the first. Stop halts the tank for
 * good, while StopForSecond pauses it by running stopMoveTime.
 */
using UnityEngine;

public class PathTankBody : BaseTankBody
{
    public Transform[] pathPoints;

    private bool stop;
    private int pathIndex;

    private TimeCD stopMoveTime;

    protected void Start()
    {
        base.Start();
        stopMoveTime = new TimeCD();
    }

    protected void Update()
    {
        if (!stopMoveTime.isCDing && !stop)
            Move();
    }

    public void Stop()
    {
        stop = true;
    }

    public void StopForSecond(float t)
    {
        stopMoveTime.totalCDTime.originValue = t;
        stopMoveTime.StartCoolDown();
    }

    void Move()
    {
        Vector3 tP = pathPoints[pathIndex].position;
        Vector3 bP = transform.position;
        // On the arrival frame the index only advances; movement toward the next point begins on
        // the following frame.
        if (TankWorldBase.Vector3HorizontalClose(bP, tP))
        {
            pathIndex++;
            if (pathIndex >= pathPoints.Length)
            {
                pathIndex = 0;
            }
        }
        else
        {
            Vector2 moveVector = TankWorldBase.Vector3ToVector2(tP - bP);
            MoveTowards(moveVector);
        }
    }
}
