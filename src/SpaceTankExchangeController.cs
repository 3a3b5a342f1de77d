/*
 * Swaps the positions of a target and the space tank. Each lands on the spot the other held and
 * tilts to the ground there, and a fading wormhole effect is left at both old spots.
 */
using UnityEngine;
//这个类是为了处理交换技能飞船的
public class SpaceTankExchangeController : SkillController
{
    public AudioSource exchangeSound;
    public AudioSource wormHoleCreateSound;
    public WormHoleFX wormHoleFX;

    public void ActiveExchange(Transform target, Transform spaceTank)
    {
        Vector3 pos;
        Rigidbody ridgibody = target.GetComponent<Rigidbody>();
        if(ridgibody != null)
        {
            pos = ridgibody.worldCenterOfMass;
        }
        else
        {
            pos = target.position;
        }
        // This is the ground normal under the target's centre, found by a straight-down ray; it
        // stays up when the ray hits nothing.
        Vector3 normal = Vector3.up;
        Ray ray = new Ray(pos, -Vector3.up);
        RaycastHit rayHit = new RaycastHit();
        if(Physics.Raycast(ray,out rayHit))
        {
            normal = rayHit.normal;
        }
        pos.y = GetMinHeightOfTransform(target);
        
        Vector3 posSpaceTank = spaceTank.GetComponent<Rigidbody>().worldCenterOfMass;
        Vector3 normalSpaceTank = Vector3.up;
        Ray raySpaceTank = new Ray(posSpaceTank, -Vector3.up);
        RaycastHit rayHitSpaceTank = new RaycastHit();
        if (Physics.Raycast(raySpaceTank, out rayHitSpaceTank))
        {
            normalSpaceTank = rayHitSpaceTank.normal;
        }
        posSpaceTank.y = GetMinHeightOfTransform(spaceTank);
        //交换座位置
        Vector3 subPos = pos - posSpaceTank;
        // One offset moves both bodies. With the target at (10,0,0) and the tank at (0,0,0),
        // subPos is (10,0,0), so the target goes to the origin and the tank goes to (10,0,0).
        target.position -= subPos;
        // Each body takes the normal under the other's old spot. Differences under 0.01 in squared
        // length are ignored, so a swap on nearly level ground keeps the current rotation.
        if ((target.up - normalSpaceTank).sqrMagnitude > 0.01f)
        {
            target.up = normalSpaceTank;
        }
        spaceTank.position += subPos;
        if ((spaceTank.up - normal).sqrMagnitude > 0.01f)
        {
            spaceTank.up = normal;
        }
        target.SendMessage("ResetPosition", SendMessageOptions.DontRequireReceiver);
        ViewFieldTurret viewFieldTurret = target.GetComponentInChildren<ViewFieldTurret>();
        if(viewFieldTurret != null)
        {
            viewFieldTurret.lockTarget = null;
            // The target's turret drops its lock and moves its aim point along with the target, so
            // the offset from the target to the aim point stays the same.
            viewFieldTurret.lockPoint -= subPos;
        }
        exchangeSound.Play();  //负责音效
        wormHoleCreateSound.Play();

        WormHoleFX wh1 = Instantiate<WormHoleFX>(wormHoleFX);
        WormHoleFX wh2 = Instantiate<WormHoleFX>(wormHoleFX);

        // Both effects sit 0.02 above the height given by GetMinHeightOfTransform at each old
        // spot.
        wh1.transform.position = pos + new Vector3(0, 0.02f, 0);
        wh2.transform.position = posSpaceTank + new Vector3(0, 0.02f, 0);

        wh1.StartFX();
        wh2.StartFX();
    }

    protected override void OnDead()
    {

    }
}
