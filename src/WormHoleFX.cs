/*
 * Spins the effect and lowers its material's alpha by 1/lastTime per second, destroying the object
 * once alpha drops below 0; starting from alpha 1 this takes 1.5 s.
 */
using UnityEngine;

public class WormHoleFX : BaseFX {

    bool start;
    public float rotateSpeed = 30;
    float lastTime = 1.5f;
	
    void Update()
    {
        if (start)
        {
            transform.Rotate(0, rotateSpeed * Time.deltaTime, 0);
            Color color = rendererCpnt.material.color;
            color.a -= Time.deltaTime / lastTime;
            rendererCpnt.material.color = color;

            if (color.a < 0)
            {
                Destroy(gameObject);
            }
        }
    }

    public override void StartFX()
    {
        base.StartFX();
        start = true;
    }

}
