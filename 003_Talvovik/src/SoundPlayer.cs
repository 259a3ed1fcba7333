/*
 * Plays this object's audio source at the shared static AudioVolume, which SceneManager sets from
 * the SFX setting.
 */
using UnityEngine;

public class SoundPlayer : MonoBehaviour
{
    public bool firstTime = true;

    public static float AudioVolume = 1f;

    /// <summary>
    /// The first enable only applies the volume, and later enables replay the sound.
    /// </summary>
    void OnEnable()
    {
        if (!firstTime)
        {
            this.PlaySound();
        }
        else
        {
            audio.volume = AudioVolume;
            firstTime = false;
        }
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Does nothing while the clip is playing, so repeated calls don't restart it.
    /// </summary>
    public void PlayOneSound()
    {
        if (!audio.isPlaying)
        {
            audio.volume = AudioVolume;
            audio.Play();
        }
    }

    //Play custom sound
    public void PlaySound()
    {
        audio.volume = AudioVolume;
        audio.Play();
    }
}
