/*
 * Moves a projectile in a straight line by its rigidbody velocity. InitTankShellProperty passes
 * d.Clone() to InitProperty, records startPos, detaches the shell and calls InitMotion, and Update
 * keeps the shell pointing along its velocity.
 */
using UnityEngine;

public class BaseTankShell : ExplosionObject
{

    public float speed = 10f;

    protected Vector3 startPos;

    private BoxCollider boxCollider;
    public BoxCollider BoxCol
    {
        get
        {
            if (boxCollider == null)
            {
                boxCollider = GetComponent<BoxCollider>();
            }
            return boxCollider;
        }
    }

    protected virtual void Update()
    {
        if (rigidBody.velocity != Vector3.zero)
            transform.rotation = Quaternion.LookRotation(rigidBody.velocity);
    }

    public virtual void InitTankShellProperty(Damage d, CampType oType)
    {
        InitProperty(d.Clone(), oType);
        startPos = transform.position;
        // Detaching happens before InitMotion so the shell stops following the turret that spawned
        // it.
        transform.parent = null;
        InitMotion();
    }

    public void ChangeDirction(Vector3 dir)
    {
        transform.forward = dir;
        InitMotion();
    }

    protected virtual void InitMotion()
    {
        if (rigidBody != null)
        {
            rigidBody.velocity = transform.forward*speed;
        }
    }

    public void OnGetInWater()
    {
        if (rigidBody != null)
        {
            // From here on, gravity bends the shell's path downward.
            rigidBody.useGravity = true;
        }
    }
}
