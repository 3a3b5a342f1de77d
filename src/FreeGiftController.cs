/*
 * Lazily created singleton that configures the base energy-like system as a single free gift
 * charge refilling every 7200 seconds, which is two hours. Awake stores the instance before
 * running base.Awake, and the base is given the name "FreeGift".
 */
using UnityEngine;

public class FreeGiftController : BaseEnergyLikeSystemController
{
    static FreeGiftController instance;
    public static FreeGiftController Instance
    {
        get
        {
            if (instance == null)
            {
                // With no instance yet, the prefab is created from resources and its component is
                // stored.
                GameObject obj = InstantiateResourceAndSetRoot(ResourcePath.freeGiftController);
                instance = obj.GetComponent<FreeGiftController>();
            }
            return instance;
        }
    }

    protected override void Awake()
    {
        instance = this;
        base.Awake();
    }

    protected override string Name()
    {
        return "FreeGift";
    }

    public override float OneEnergyCDTime
    {
        get
        {
            return 7200f;
        }
    }

    public override int TotalEnergyCount
    {
        get
        {
            return 1;
        }
    }
}
