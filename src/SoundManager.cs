using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Plays the sound effects that the scene gives it, by clip name.
/// </summary>
public class SoundManager : MonoSingleton<SoundManager>
{
    public List<AudioClip> m_seList = new List<AudioClip>();

    private AudioSource m_audioSource;

    void Awake()
    {
        m_audioSource = gameObject.AddComponent<AudioSource>();
    }

    public void PlaySe(string _name, float _delay)
    {
        AudioClip clip = m_seList.Find(c => c.name == _name);
        if (clip == null)
        {
            Log.Error("Can't find se: " + _name);
            return;
        }

        m_audioSource.clip = clip;
        m_audioSource.PlayDelayed(_delay);
    }
}
