/*
 * Gives a tank two skills: flying to the world point under a touch, and turning on the flame
 * system of a fire turret.
 */
using UnityEngine;

public class FireTank : SkillTankBody {
    public FireTankFlySystemController flySystemController;

    public override void ActivateFirstSkill(Vector2 touchPos) {
        //can't use first skill
        if (!canUseFirstSkill) {
            return;
        }

        //first skill is in cooldown
        if (IfFirstSkillInCD()) {
            return;
        }

        // A touch that hits nothing is ignored and does not start the cooldown.
        RaycastHit hitInfo = TankWorldBase.GetWorldHitByScreenPoint(touchPos);
        if(hitInfo.collider == null){
            return;
        }
        flySystemController.FlyTo(hitInfo.point);
        StartFirstSkillCD();
    }

    public override void ActivateSecondSkill(Vector2 touchPos) {
        if (!canUseSecondSkill || inWater) {
            return;
        }
        
        if (IFSecondSkillInCD()) {
            return;
        }

        FireTankTurret fTurret;
        // The exact type is compared, so a subclass of FireTankTurret does not qualify.
        if (baseTurret != null && baseTurret.GetType() == typeof(FireTankTurret)) {
            fTurret = (baseTurret as FireTankTurret);
        } else {
            return;
        }

        fTurret.ActivateFlameSystem();

        StartSecondSkillCD();
    }
}
