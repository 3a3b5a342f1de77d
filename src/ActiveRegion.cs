/*
 * Keeps this object's children inactive until the player tank first comes inside a box around this
 * object. It then activates them all once and can shake the camera. If no player tank exists, the
 * region destroys itself.
 */
using UnityEngine;

public class ActiveRegion : TankWorldBase
{
    public bool shakeCamera;

    public BoxCollider boxCollider;

    bool startActive;

    Vector3 boxSize;

    Transform playerTank;

    void Start()
    {
        GameObject player = GetPlayerTank();
        // GetPlayerTank may return null, so the transform is read only when a player object
        // exists.
        playerTank = player == null ? null : player.transform;
        if (playerTank == null)
        {
            Destroy(gameObject);
        }
        // Only the collider's size is cached. The box test in Update pairs it with this
        // transform's current position.
        boxSize = boxCollider.size;
        // Children start hidden, so whatever they hold stays dormant until the player arrives.
        int childCount = transform.childCount;
        for (int i = 0; i < childCount; i++)
        {
            transform.GetChild(i).gameObject.SetActive(false);
        }
    }

    void Update()
    {
        // If the player tank is destroyed later, the region removes itself instead of waiting
        // forever.
        if (playerTank == null)
        {
            Destroy(gameObject);
            return;
        }
        // startActive makes activation one-shot: once the children are shown, later frames only
        // check that the player still exists.
        if (!startActive && InBox(playerTank.position, transform.position, boxSize))
        {
            ActiveObjects();
        }
    }

    void ActiveObjects()
    {
        startActive = true;
        if (shakeCamera)
        {
            CameraController.instance.ShakeCamera();
        }
        int childCount = transform.childCount;
        for (int i = 0; i < childCount; i++)
        {
            transform.GetChild(i).gameObject.SetActive(true);
        }
    }


}
