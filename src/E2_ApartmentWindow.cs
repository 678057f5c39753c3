/*
 * Bangs on the window on a timer while the blinds are closed and two other episode flags are
 * clear. While the blinds are not being opened, the idle monitor is counting and the sound is
 * silent, a timer builds up. Every 20 s it plays the sound and the first particle effect. Two more
 * effects follow 0.25 s and 0.5 s later, tracked by flags that start true so nothing fires before
 * the first bang.
 */
using UnityEngine;

//! things that hit my window
public class E2_ApartmentWindow : MonoBehaviour
{
    public ParticleSystem BangEffect;
    public ParticleSystem BangEffect2;
    public ParticleSystem BangEffect3;

    public AudioSource Sound;

    protected float LoopTime;
    protected float LoopDuration;
    protected float EffectLoopTime;

    protected bool bSecondEffectPlayed = true;
    protected bool bThirdEffectPlayed = true;

    void Awake()
    {
        LoopDuration = 20.0f;
        LoopTime = 0.0f;
        EffectLoopTime = 0.0f;
    }

    void Update()
    {
        SaveGameData data = SaveGameManager.GetInstance().GetCurrentData();
        bool blinds = data.GetFlag(PublicConstants.EpisodeFlag.E2_BlindsAreOpen);

		if (blinds == false)
		{
			bool nurse_julie = data.GetFlag(PublicConstants.EpisodeFlag.E2_NurseJulieInApartment);

			if (nurse_julie == false)
			{
				bool mel_opening_blinds = data.GetFlag(PublicConstants.EpisodeFlag.E2_MelOpeningBlinds);

				// The loop timer pauses while the sound plays, so each 20 s gap counts from the
				// end of the previous sound.
				if (mel_opening_blinds == false && Sound.isPlaying == false && IdleMonitor.GetInstance().IsCounting())
				{
					LoopTime += Time.deltaTime;

					if (LoopTime > LoopDuration)
					{
						LoopTime = 0.0f;
						EffectLoopTime = 0.0f;
						Sound.Play();
						BangEffect.Play(true);
						bSecondEffectPlayed = false;
						bThirdEffectPlayed = false;
					}
				}

				// This timer runs even while the loop timer is paused, so the follow-up effects
				// keep their 0.25 s and 0.5 s schedule.
				EffectLoopTime += Time.deltaTime;

				if (bSecondEffectPlayed == false)
				{
					if (EffectLoopTime > 0.25f)
					{
						bSecondEffectPlayed = true;
						BangEffect2.Play(true);
					}
				}
				else if (bThirdEffectPlayed == false)
				{
					if (EffectLoopTime > 0.5f)
					{
						bThirdEffectPlayed = true;
						BangEffect3.Play(true);
					}
				}
			}
		}
    }
}
