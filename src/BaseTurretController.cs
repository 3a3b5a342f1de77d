/*
 * Finds the turret on the same object at Start when none is assigned.
 */
using UnityEngine;

public class BaseTurretController : TankWorldBase {

	virtual protected void Start () {
        if (baseTurret == null) {
            baseTurret = GetComponent<BaseTurret>();
        }
	}

    public BaseTurret baseTurret;
}
