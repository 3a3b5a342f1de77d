/*
 * Copies the target's position, rotation and local scale every frame. LateUpdate runs after the
 * target's own Update movement.
 */
using UnityEngine;

public class FollowTransform : MonoBehaviour
{
    public Transform target;

    void LateUpdate()
    {
        transform.position = target.position;
        transform.rotation = target.rotation;
        transform.localScale = target.localScale;
    }
}
