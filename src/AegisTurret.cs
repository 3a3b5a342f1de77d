/*
 * A turret that also owns the mortar and passes its camp to it, so mortar shots side with the
 * turret that fired them.
 */
using UnityEngine;

public class AegisTurret : BaseTurret 
{
    public AegisMortarController mortarController;

    public override CampType ObjectCampType
    {
        get
        {
            return base.ObjectCampType;
        }
        set
        {
            base.ObjectCampType = value;
            mortarController.ObjectCampType = value;
        }
    }

    public void FireMortarAt(Vector3 p)
    {
        mortarController.FireMortarAt(p);
    }

}
