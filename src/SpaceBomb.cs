/*
 * A timed bomb that starts counting when InitProperty is called, spins its model ever slower and
 * explodes once after explosionTime seconds.
 */
using UnityEngine;

public class SpaceBomb : ExplosionObject
{
    public Transform model;
    public float explosionTime = 5f;
    bool start;
    float startTime;

    void Update()
    {
        if (start)
        {
            float time = Time.time - startTime;
            // The spin speed falls linearly from 1000°/s to 0; with explosionTime 5 it is 500°/s
            // at 2.5 s.
            model.Rotate(new Vector3(1000 * Time.deltaTime * (1 - time / explosionTime), 0, 0));

            if(time > explosionTime)
            {
                TriggerExplosion();
                start = false;
            }
        }
    }

    public override void InitProperty(Damage d, CampType oType)
    {
        base.InitProperty(d, oType);

        start = true;
        startTime = Time.time;
    }

    protected override void DestroyAfterExplosion()
    {
        base.DestroyAfterExplosion();
        model.GetComponent<Renderer>().enabled = false;
    }
}
