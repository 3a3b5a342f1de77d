using UnityEngine;

/// <summary>
/// Fire damage-over-time debuff that reuses ReduceLifeDebuff and only supplies its own effect path.
/// </summary>
public class CatchFireDebuff : ReduceLifeDebuff {
    public override string FXPath
    {
        get { return ResourcePath.catchFireFX; }
    }

    public static void AddDebuffTo(Collider co, CampType ct, Damage damage, float lastTime)
    {
        TankWorldLifeObject life = BaseDebuff.TryToGetHostileLifeObject(co, ct);
        if (life == null)
        {
            return;
        }
        CatchFireDebuff cfd = life.gameObject.GetComponent<CatchFireDebuff>();
        // Each object gets one debuff: a first hit adds and initialises it with a damage clone,
        // and a later hit only calls ResetLastTime with the new duration instead of adding a
        // second component.
        if (cfd == null)
        {
            cfd = life.gameObject.AddComponent<CatchFireDebuff>();
            cfd.InitWithProperty(damage.Clone(),lastTime,life);
        }
        else
        {
            cfd.ResetLastTime(lastTime);
        }
    }
}
