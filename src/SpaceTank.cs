/*
 * Runs the space tank's skills. The first swaps places with the touched rigidbody through the
 * exchange controller, and the second drops a bomb at once with no target needed. Camp changes are
 * passed to both controllers, and the bomb controller is hooked to the second cooldown so it shows
 * itself again when that cooldown ends.
 */
using UnityEngine;

public class SpaceTank : SkillTankBody
{
    public SpaceTankExchangeController spaceTankExchangeController;
    public SpaceTankSpaceBombController spaceTankSpaceBombController;

    public override CampType ObjectCampType
    {
        set
        {
            base.ObjectCampType = value;

            spaceTankExchangeController.ObjectCampType = value;
            spaceTankSpaceBombController.ObjectCampType = value;
        }
    }

    void OnEnable()
    {
        secondSkillTimeCD.onCDFinish += spaceTankSpaceBombController.onCDFinish;
    }

    void OnDisable()
    {
        // Unhooking on disable keeps a re-enabled tank from subscribing twice.
        secondSkillTimeCD.onCDFinish -= spaceTankSpaceBombController.onCDFinish;
    }

    public override void ActivateFirstSkill(Vector2 touchPos)
    {
        ActiveExchange(touchPos);
    }

    public override void ActivateSecondSkill(Vector2 touchPos)
    {
        ActiveBomb();
    }

    void ActiveExchange(Vector2 touchPos)
    {
        if (!canUseFirstSkill)
        {
            return;
        }
        if (IfFirstSkillInCD())
        {
            return;
        }
        if (IfHitUI(touchPos))
            return;
        RaycastHit rayHit = GetWorldHitByScreenPoint(touchPos);
        Rigidbody target = rayHit.rigidbody;
        // When no rigidbody is under the touch, cachedRigidbody is used instead.
        if(target == null)
        {
            target = cachedRigidbody;
        }
        // Kinematic bodies and shells are refused, and the cooldown is not started.
        if(target == null || target.isKinematic)
        {
            return;
        }
        if(target.GetComponent<BaseTankShell>() != null)
        {
            return;
        }
        spaceTankExchangeController.ActiveExchange(target.transform,transform);
        StartFirstSkillCD();
    }

    void ActiveBomb()
    {
        if (!canUseSecondSkill)
        {
            return;
        }
        if (IFSecondSkillInCD())
        {
            return;
        }
        spaceTankSpaceBombController.SetBomb();
        StartSecondSkillCD();
    }

}
