using UnityEngine;

//! a singleton playing the level's sound effects
public class AudioManager : MonoBehaviour
{
    static AudioManager Instance;

    //! the level's effects, found by their GameObject's name
    public AudioSource[] LevelEffects;
    public AudioSource PickUpEffect;

    //! return the Instance
    public static AudioManager GetInstance()
    {
        if (Instance == null)
        {
            Instance = FindObjectOfType(typeof (AudioManager)) as AudioManager;
        }

        return Instance;
    }

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Matches by GameObject name and returns the first hit, or null if none matches.
    /// </summary>
    public AudioSource GetLevelEffect(string EffectName)
    {
        foreach (AudioSource S in LevelEffects)
        {
            if (S.gameObject.name == EffectName)
            {
                return S;
            }
        }

        return null;
    }

    public void PlayEffect(AudioSource Source, float Volume)
    {
        Source.volume = Volume;
        Source.Play();
    }

    //! a missing effect (null) is ignored
    public void StopEffect(AudioSource Source)
    {
        if (Source != null)
        {
            Source.Stop();
        }
    }

    public void PlayPickUpEffect(float Volume)
    {
        PlayEffect(PickUpEffect, Volume);
    }
}
