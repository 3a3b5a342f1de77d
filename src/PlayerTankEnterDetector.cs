/*
 * The base class for trigger regions that react to the player tank. It passes the player's
 * SkillTankBody to overridable enter and exit hooks.
 */
using UnityEngine;

public abstract class PlayerTankEnterDetector : TankWorldBase
{
    void OnTriggerEnter(Collider other)
    {
        // Only a non-trigger collider whose attached rigidbody is tagged Player counts. Its
        // rigidbody must also carry a SkillTankBody before the hook is called.
        if (!other.isTrigger && other.attachedRigidbody.tag == "Player")
        {
            SkillTankBody stb = other.attachedRigidbody.GetComponent<SkillTankBody>();
            if (stb != null)
            {
                OnPlayerTankEnter(stb);
            }
        }
    }
    void OnTriggerExit(Collider other)
    {
        if (!other.isTrigger && other.attachedRigidbody.tag == "Player")
        {
            SkillTankBody stb = other.attachedRigidbody.GetComponent<SkillTankBody>();
            if (stb != null)
            {
                OnPlayerTankExit(stb);
            }
        }
    }

    /// <summary>
    /// The default hooks do nothing, so subclasses override only the events they need.
    /// </summary>
    protected virtual void OnPlayerTankEnter(SkillTankBody playerTankBody)
    {

    }

    protected virtual void OnPlayerTankExit(SkillTankBody playerTankBody)
    {

    }
}
