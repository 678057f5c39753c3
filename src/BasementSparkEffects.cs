/*
 * Cycles a particle system between random idle gaps and random firing bursts, and plays an
 * optional sound at the start of each burst. Awake calls Stop, which draws the first gap and burst
 * length. Update adds frame time to whichever phase is active until that phase's length passes.
 * Fire sends the sound through the audio manager before starting the particles.
 */
using UnityEngine;

public class BasementSparkEffects : MonoBehaviour
{
    //! the sound
    public AudioSource SoundEffect;
    public float MinGap;
    public float MaxGap;
    protected float CurrentGap;

    protected float Wait;
    protected bool bFiring;

    public float MinFireTime;
    public float MaxFireTime;
    protected float CurrentFireTime;

    protected float Process;

    protected ParticleSystem PS;


    void Awake()
    {
        PS = particleSystem;
        Stop();
    }

    void Update()
    {
        if (!bFiring)
        {
            Wait += Time.deltaTime;

            if (Wait > CurrentGap)
            {
                Fire();
            }
        }
        else
        {
            Process += Time.deltaTime;

            if (Process > CurrentFireTime)
            {
                Stop();
            }
        }
    }

    void Stop()
    {
        PS.Stop(true);

        // New lengths are drawn on every stop, so no two cycles need to match.
        CurrentGap = Random.RandomRange(MinGap, MaxGap);
        CurrentFireTime = Random.RandomRange(MinFireTime, MaxFireTime);

        Wait = 0.0f;
        bFiring = false;
    }

    void Fire()
    {
        // The sound is optional; with no AudioSource assigned, the burst plays without sound.
        if (SoundEffect != null)
        {
            AudioManager.GetInstance().PlayEffect(SoundEffect, 1.0f);
        }

        // Process restarts at zero so the burst length is measured from this fire.
        Process = 0.0f;
        bFiring = true;
        PS.Play(true);
    }

}
