/*
 * Cycles a particle system between random idle gaps and random firing bursts. Awake calls Stop,
 * which draws the first gap and burst length. Update then counts idle time until the gap passes
 * and fires, and counts firing time until the burst length passes and stops again.
 */
using UnityEngine;

public class BasementSmokeEffects : MonoBehaviour
{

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
        // Stop also sets the first gap and burst length, so it has to run before the first Update.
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

        // Both lengths are drawn again on every stop, so each cycle gets its own gap and burst
        // duration.
        CurrentGap = Random.RandomRange(MinGap,MaxGap);
        CurrentFireTime = Random.RandomRange(MinFireTime,MaxFireTime);

        Wait = 0.0f;
        bFiring = false;
    }

    void Fire()
    {
        Process = 0.0f;
        bFiring = true;
        PS.Play(true);
    }
}
