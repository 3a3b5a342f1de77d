using UnityEngine;

/// <summary>
/// On start, turns on the turret's auto control and locks it onto lockTarget if one is set. It then
/// fires once after invokeFire seconds, unless invokeFire is negative.
/// </summary>
public class TipsTankController : BaseTankController
{
    public TankWorldLifeObject lockTarget;
    public ViewFieldTurret viewFieldTurret;
    public float invokeFire = 3.5f;
	// Use this for initialization
	void Start ()
	{
	    if (viewFieldTurret != null)
	        viewFieldTurret.enableAutoControl = true;
	    if (lockTarget != null)
	        viewFieldTurret.SetLockTarget(lockTarget);
        if (invokeFire < 0)
            return;
	    Invoke("Fire", invokeFire);
	}

    void Fire()
    {
        viewFieldTurret.Fire();
    }
}
