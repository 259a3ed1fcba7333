/*
 * Quit button. A press swaps to the pressed texture and plays a sound, and the release restores
 * the normal texture and then closes the application.
 */
using UnityEngine;

using Talvovik;
using Talvovik.EntitySystem;
using Talvovik.Mechanics;

/**
 *  Exit button.
 */
public class ExitButtonBehaviour : MonoBehaviour {
    // Exit button textures.
    private Texture2D botonPulsado, botonNoPulsado;
	
	/// <summary>
	/// The textures are loaded here and the normal one is shown, so the button looks unpressed
	/// until the first press.
	/// </summary>
	void Start () {
        // Exit button textures.
		botonPulsado = TextureManager.GetTexture("MainScreen/Buttons/mainButtonPlayPressed");
		botonNoPulsado = TextureManager.GetTexture("MainScreen/Buttons/mainButtonPlay");
		renderer.material.mainTexture = botonNoPulsado;
	}

    /**
     *  Enables listeners.
     */
	void OnEnable()
    {
		this.GetComponent<InputBehaviour>().onDown += this.OnDown;
		this.GetComponent<InputBehaviour>().onUp += this.OnUp;

    }

    /**
     *  Disables listeners.
     */
	void OnDisable()
    {
		this.GetComponent<InputBehaviour>().onDown -= this.OnDown;
		this.GetComponent<InputBehaviour>().onUp -= this.OnUp;

    }
	
	void Update () {
	
	}

    /**
     *  On screen touched call this function.
     */
	public void OnDown(int i){
		// The press only gives feedback; nothing quits until the matching OnUp arrives.
		this.GetComponent<SoundPlayer>().PlayOneSound();
		renderer.material.mainTexture = botonPulsado;
	}

    /**
     *  Quit the application.
     */
	public void OnUp(int i){
		renderer.material.mainTexture = botonNoPulsado;
        // Quitting happens on release rather than on press, after the normal texture has been put
        // back.
        Application.Quit();
	}
}
