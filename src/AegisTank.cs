/*
 * Maps the shield tank's two skill buttons: the first opens the shield toward the touched ground
 * point, and the second fires the turret's mortar at that point.
 */
using UnityEngine;

public class AegisTank : SkillTankBody
{
    public AegisShieldController aegisShieldController;
    public AegisMortarController mortarController;

    public override void ActivateFirstSkill(Vector2 touchPos)
    {
        if (!canUseFirstSkill)
        {
            return;
        }
        if (IfFirstSkillInCD())
        {
            return;
        }
        // The cooldown starts only when the screen ray hits a collider, so a touch on empty sky
        // costs nothing.
        RaycastHit rayHit = GetWorldHitByScreenPoint(touchPos);
        if (rayHit.collider != null)
        {
            aegisShieldController.OpenAegisShield(rayHit.point);
            StartFirstSkillCD();
        }
    }

    public override void ActivateSecondSkill(Vector2 touchPos)
    {
        if (!canUseSecondSkill)
        {
            return;
        }
        if (IFSecondSkillInCD())
        {
            return;
        }
        RaycastHit rayHit = GetWorldHitByScreenPoint(touchPos);
        if (rayHit.collider != null && baseTurret != null && baseTurret is AegisTurret)
        {
            (baseTurret as AegisTurret).FireMortarAt(rayHit.point);
            StartSecondSkillCD();
        }
    }

    protected override void OnDead()
    {
        base.OnDead();
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

        // While open the shield has no parent, so it would outlive the tank unless it is destroyed
        // here.
        if(aegisShieldController != null && aegisShieldController.gameObject != null)
        {
            Destroy(aegisShieldController.gameObject);
        }
    }
}
