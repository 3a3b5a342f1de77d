/*
 * A deflecting surface that the shield controller switches on and off; a shell that enters its
 * trigger from the front has its camp set to independent and is sent back out in a new direction.
 */
using UnityEngine;

public class ShieldCollider : TankWorldBase 
{
    public BoxCollider boxCollider;
    public GameObject shieldMesh;
    public RepeatSound repeatSound;

    public void Open()
    {
        enabled = true;
        boxCollider.enabled = true;
        shieldMesh.SetActive(true);
    }

    public void Close()
    {
        enabled = false;
        boxCollider.enabled = false;
        shieldMesh.SetActive(false);
    }

    void OnTriggerEnter(Collider other)
    {
        if(other.attachedRigidbody != null)
        {
            BaseTankShell baseTankShell = other.attachedRigidbody.GetComponent<BaseTankShell>();
            // A negative dot product means the shell travels against the shield's forward axis,
            // toward its face; shells coming from behind pass untouched.
            if (baseTankShell != null && Vector3.Dot(transform.forward, baseTankShell.transform.forward) < 0)
            {
                baseTankShell.ObjectCampType = CampType.independent;
                //计算发射点坐标（到达盾牌的中心线。）计算的重点是如何将坐标转换放到相对于AegisShield的坐标中
                Vector3 hitPosWorld = baseTankShell.transform.position + baseTankShell.transform.forward * baseTankShell.BoxCol.size.z;
                Vector3 hitPosLocal = transform.InverseTransformPoint(hitPosWorld);
                
                //计算碰撞点处的单位切向量（已经在盾牌的局部坐标系中）
                Vector3 inDir = -transform.InverseTransformDirection(baseTankShell.transform.forward);
                inDir.Normalize();
                float inDirY = inDir.y;
                float shieldSizeX = boxCollider.size.x;
                // h runs from 0 at the shield centre to 1 at either edge, and Lerp clamps values
                // beyond 1. The virtual pivot therefore lies 10 units behind the centre but only 1
                // unit behind the edges, so centre hits bounce out nearly straight and edge hits
                // fan outward.
                float h = 2 * Mathf.Abs(hitPosLocal.x) / shieldSizeX;
                Vector3 disAdjust = -new Vector3(0, 0, Mathf.Lerp(10, 1, h));
                hitPosLocal.y = 0;
                Vector3 pivotToHit = hitPosLocal - disAdjust;
                // Scales the flat part to length sqrt(1 - y²), so adding back the reversed
                // vertical part gives a unit vector, and a shell falling onto the shield leaves
                // rising. For a hit at local (0,0,0) with y = 0, pivotToHit is (0,0,10), adjust is 0.1
                // and the direction is (0,0,1).
                float adjust = Mathf.Sqrt((1 - inDirY * inDirY) / pivotToHit.sqrMagnitude);
                Vector3 newForwardLocal = adjust * pivotToHit + Vector3.up * inDirY;
                Vector3 newForward = transform.TransformDirection(newForwardLocal);
                baseTankShell.ChangeDirction(newForward);

                repeatSound.PlaySound();
            }
        }
    }

}
