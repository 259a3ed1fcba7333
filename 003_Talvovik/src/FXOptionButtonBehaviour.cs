/*
 * Sound-effects toggle. A press shows the pressed texture and plays a sound. The release flips the
 * global audio volume between 1 and 0, stores it in the "SFXEnabled" stat as 1 or 0, shows the
 * matching texture and saves the Stats entity to PlayerPrefs.
 */
using UnityEngine;

using Talvovik;
using Talvovik.EntitySystem;
using Talvovik.Mechanics;

/**
 * FX button.
 */
public class FXOptionButtonBehaviour : MonoBehaviour 
{
    private Texture2D botonActivado, botonDesactivado, botonPulsado;

	/// <summary>
	/// Start only loads the textures and assigns none, so the button keeps its current material
	/// texture until its first release.
	/// </summary>
	void Start () {
        botonActivado = TextureManager.GetTexture("MainScreen/Buttons/MainButtonFX");
		botonDesactivado = TextureManager.GetTexture("MainScreen/Buttons/MainButtonFXoff");
		botonPulsado = TextureManager.GetTexture("MainScreen/Buttons/MainButtonFXPressed");
	}
    /**
     * Add listeners.
     */
	void OnEnable()
    {
		this.GetComponent<InputBehaviour>().onDown += this.OnDown;
		this.GetComponent<InputBehaviour>().onUp += this.OnUp;
    }

    /**
     * Remove listeners.
     */
	void OnDisable()
    {
		this.GetComponent<InputBehaviour>().onDown -= this.OnDown;
		this.GetComponent<InputBehaviour>().onUp -= this.OnUp;
    }

	void Update () {}

	/**
     * Pressed button and play sound.
	 */
	public void OnDown(int i){
		this.GetComponent<SoundPlayer>().PlayOneSound();
		renderer.material.mainTexture = botonPulsado;
	}

	/**
     * Change FX button texture.
	 */
	public void OnUp(int i){
		// Only a volume of exactly 1 counts as on. Any other value, such as 0.5, is treated as
		// off, so the release turns sound fully on.
		if (SoundPlayer.AudioVolume == 1f) {
            EnableFX(false);
		}else{
            EnableFX(true);
		}
	}

    /**
     * Set the sound on or off.
     *
     * @param enable : flag to stablish if is enable or not.
     */
	public void EnableFX(bool enable){
		if(!enable){
		    EntitySystem.FindEntity("Stats").FindChild("SFXEnabled").Get<IStat>().Value = 0;
		    SoundPlayer.AudioVolume = 0f;
		    renderer.material.mainTexture = TextureManager.GetTexture("MainScreen/Buttons/MainButtonFXoff");
		}else{
		    SoundPlayer.AudioVolume = 1f;
		    EntitySystem.FindEntity("Stats").FindChild("SFXEnabled").Get<IStat>().Value = 1;
		    renderer.material.mainTexture = TextureManager.GetTexture("MainScreen/Buttons/MainButtonFX");
	    }

	    // Saving runs on both branches, so either choice persists.
	    LoadManager.SaveToPlayerPrefs(EntitySystem.FindEntity("Stats"));
	}
}
