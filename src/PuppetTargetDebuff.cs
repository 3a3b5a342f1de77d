/*
 * Control debuff placed on a captured tank. InitWithProperty disables the tank's own tank and
 * turret controllers, switches its camp to independent, and subscribes to the puppet tank's move
 * and fire events. Each move and shot of the puppet tank is then replayed on the target.
 * RemoveDebuff reverses those steps, sends ResetPosition to the target, then calls the base
 * removal.
 */
using UnityEngine;

public class PuppetTargetDebuff : ControlDebuff
{
    [HideInInspector]
    public BaseTankBody puppetTarget;
    [HideInInspector]
    public BaseTurret puppetTargetTurret;
    CampType cacheCampType;
    PuppetTank puppetTank;
    PuppetTankTurret puppetTankTurret;
    BaseTankController targetController;
    BaseTurretController targetTurretController;

    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="thePuppetTank">控制者</param>
    public void InitWithProperty(BaseTankBody thePuppetTarget, PuppetTank thePuppetTank)
    {
        puppetTarget = thePuppetTarget;
        // Either controller may be absent, so each is null-checked before it is disabled and again
        // before it is re-enabled.
        puppetTargetTurret = puppetTarget.GetComponentInChildren<BaseTurret>();
        targetController = puppetTarget.GetComponent<BaseTankController>();
        targetTurretController = puppetTarget.GetComponentInChildren<BaseTurretController>();
        if (targetController != null)
        {
            targetController.enabled = false;
        }
        if (targetTurretController != null)
        {
            targetTurretController.enabled = false;
        }
        // The original camp is kept so RemoveDebuff can restore it.
        cacheCampType = puppetTarget.ObjectCampType;
        puppetTarget.ObjectCampType = CampType.independent;

        puppetTank = thePuppetTank;
        puppetTank.onPuppetTankMove += OnPuppetTankMove;
        puppetTankTurret = puppetTank.GetPuppetTankTurret();
        puppetTankTurret.onPuppetTankFire += OnPuppetTurretFire;
    }

    public override void RemoveDebuff()
    {
        if (targetController != null)
        {
            targetController.enabled = true;
        }
        if (targetTurretController != null)
        {
            targetTurretController.enabled = true;
        }
        puppetTarget.ObjectCampType = cacheCampType;
        if (puppetTank != null)
        {
            puppetTank.onPuppetTankMove -= OnPuppetTankMove;
        }
        if (puppetTankTurret != null)
        {
            puppetTankTurret.onPuppetTankFire -= OnPuppetTurretFire;
        }
        // DontRequireReceiver avoids an error when nothing on the target handles ResetPosition.
        puppetTarget.SendMessage("ResetPosition", SendMessageOptions.DontRequireReceiver);
        base.RemoveDebuff();
    }

    public override string FXPath
    {
        get { return null; }
    }

    void OnPuppetTankMove(Vector2 dir)
    {
        if (puppetTarget != null)
        {
            puppetTarget.MoveTowards(dir);
        }
    }
    void OnPuppetTurretFire(Vector3 relativePos)
    {
        if (puppetTargetTurret != null)
        {
            // The target fires at its own turret position plus the puppet turret's offset; for
            // example, an offset of (0,0,10) aims 10 units along z from the target's turret.
            Vector3 point = puppetTargetTurret.transform.position + relativePos;
            puppetTargetTurret.FireAt(point);
        }
    }

    public static PuppetTargetDebuff AddDebuffTo(BaseTankBody baseTankBody)
    {
        // Returns null when the tank already has any ControlDebuff, this type included, so callers
        // must check the result.
        if (baseTankBody.GetComponent<ControlDebuff>() == null)
        {
            return baseTankBody.gameObject.AddComponent<PuppetTargetDebuff>();
        }
        return null;
    }
}
