/*
 * Drops bombs for the space tank. SetBomb hides this object's renderer and spawns a bomb here
 * carrying bombDamage and the camp, and onCDFinish shows the renderer again.
 */
using UnityEngine;

public class SpaceTankSpaceBombController : SkillController
{
    public SpaceBomb spaceBomb;
    public Damage bombDamage;

    public override CampType ObjectCampType
    {
        get
        {
            return base.ObjectCampType;
        }
        set
        {
            base.ObjectCampType = value;
            // The camp is copied into bombDamage as well, so the bomb's damage carries the owner's
            // side.
            bombDamage.campType = value;
        }
    }
    public void SetBomb ()
    {
        rendererCpnt.enabled = false;
        SpaceBomb sb = Instantiate<SpaceBomb>(spaceBomb);
        sb.InitProperty(bombDamage,ObjectCampType);
        sb.transform.position = transform.position;
        
    }

    public void onCDFinish ()
    {
        rendererCpnt.enabled = true;
    }

    protected override void OnDead()
    {
    }
}
