/*
 * Toggles music when pressed by flipping the enabled flag of the MusicManager on PersistentObject.
 * A pressed texture shows while the button is held, and on release the on or off texture matches
 * the new state. EnableFX separately sets the sound-effect volume and the SFXEnabled stat, then
 * saves the stats.
 */
using UnityEngine;
using JsonFx.Json;

using Talvovik.Mechanics;

public class MusicOptionButtonBehaviour : MonoBehaviour 
{
    Texture2D botonActivado;
    Texture2D botonDesactivado;
    Texture2D botonPulsado;

    void Start()
    {
        botonActivado = TextureManager.GetTexture("MainScreen/Buttons/MainButtonSound");
        botonDesactivado = TextureManager.GetTexture("MainScreen/Buttons/MainButtonSoundOff");
        botonPulsado = TextureManager.GetTexture("MainScreen/Buttons/MainButtonSoundPressed");
    }

	void OnEnable()
	{
		GetComponent<InputBehaviour>().onDown += OnDown;
        GetComponent<InputBehaviour>().onUp += OnUp;
	}
	
	void OnDisable()
	{
		GetComponent<InputBehaviour>().onDown -= OnDown;
        GetComponent<InputBehaviour>().onUp -= OnUp;
	}
	
	void Update () 
	{
	}

	public void OnDown(int i)
	{
        renderer.material.mainTexture = botonPulsado;

        // The click sound plays only when music is being turned off; turning music on is silent
        // here.
        if (GameObject.Find("PersistentObject").GetComponent<MusicManager>().enabledMusic)
        {
            GetComponent<SoundPlayer>().PlayOneSound();
            GameObject.Find("PersistentObject").GetComponent<MusicManager>().EnableMusic(false);
        }
        else
        {
            GameObject.Find("PersistentObject").GetComponent<MusicManager>().EnableMusic(true);
        }
	}

    public void OnUp(int i)
    {
        // The flag is read again after OnDown changed it, so the texture shown on release reflects
        // the new state.
        EnableDisplay(GameObject.Find("PersistentObject").GetComponent<MusicManager>().enabledMusic);
    }

    public void EnableDisplay(bool enabled)
    {
        if (enabled)
        {
            renderer.material.mainTexture = TextureManager.GetTexture("MainScreen/Buttons/MainButtonSound");
        }
        else
        {
            renderer.material.mainTexture = TextureManager.GetTexture("MainScreen/Buttons/MainButtonSoundOff");
        }
    }

    /// <summary>
    /// Volume and the stored stat are kept in step, with false giving 0 and true giving 1. The
    /// Stats entity is then saved to PlayerPrefs so the choice persists.
    /// </summary>
    public void EnableFX(bool enable)
    {
        if (!enable)
        {
            Talvovik.EntitySystem.EntitySystem.FindEntity("Stats").FindChild("SFXEnabled").Get<IStat>().Value = 0;
            SoundPlayer.AudioVolume = 0;
        }
        else
        {
            SoundPlayer.AudioVolume = 1;
            Talvovik.EntitySystem.EntitySystem.FindEntity("Stats").FindChild("SFXEnabled").Get<IStat>().Value = 1;
        }
        LoadManager.SaveToPlayerPrefs(Talvovik.EntitySystem.EntitySystem.FindEntity("Stats"));
    }
}
