/*
 * Underwater bubble particles that never rise past the water surface. Update kills any particle
 * above waterY by zeroing its lifetime. Once the emitter is above water with no live particles, it
 * stops the system. StopEmitBubble only turns emission off, so bubbles already out finish their
 * rise.
 */
using UnityEngine;

public class WaterBubble : TankWorldBase
{
    float waterY;

    void Update()
    {
        if (transform.position.y > waterY
            && GetComponent<ParticleSystem>().particleCount == 0)
        {
            GetComponent<ParticleSystem>().Stop();
        }
        else
        {
            // The buffer is sized to the current count, and the write-back uses the count that
            // GetParticles actually filled.
            ParticleSystem.Particle[] particles = new ParticleSystem.Particle[GetComponent<ParticleSystem>().particleCount];
            int amount = GetComponent<ParticleSystem>().GetParticles(particles);
            for (int i = 0, length = particles.Length; i < length; i++)
            {
                if (particles[i].position.y > waterY)
                {
                    // A zero lifetime makes the system remove the particle on its next update.
                    particles[i].lifetime = 0;
                }
            }
            GetComponent<ParticleSystem>().SetParticles(particles, amount);
        }
    }

    public void InitWithWaterY(float y)
    {
        waterY = y;
    }

    public void StartEmitBubble()
    {
        if (!this.GetComponent<AudioSource>().isPlaying)
        {
            GetComponent<AudioSource>().Play();
        }
        if (GetComponent<ParticleSystem>().isStopped)
        {
            GetComponent<ParticleSystem>().Play();
        }
        GetComponent<ParticleSystem>().enableEmission = true;
    }

    public void StopEmitBubble()
    {
        GetComponent<ParticleSystem>().enableEmission = false;
    }
}
