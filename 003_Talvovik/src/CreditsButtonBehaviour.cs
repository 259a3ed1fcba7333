using UnityEngine;

using Talvovik;
using Talvovik.EntitySystem;
using Talvovik.Mechanics;

public class CreditsButtonBehaviour : MonoBehaviour {

	// Textures of the credits's button.
	Texture2D botonPulsado, botonNoPulsado;

	void Start () {

		// Set up the button textures
		botonPulsado = TextureManager.GetTexture("MainScreen/Buttons/mainButtonCreditsPressed");
		botonNoPulsado = TextureManager.GetTexture("MainScreen/Buttons/mainButtonCredits");
		renderer.material.mainTexture = botonNoPulsado;

	}

	/**
     * This method enables all GameObjects listeners of button.
     */
	void OnEnable()
    {
		// Requires an InputBehaviour on this GameObject. The same handlers are removed in
		// OnDisable.
		this.GetComponent<InputBehaviour>().onDown += this.OnDown;
		this.GetComponent<InputBehaviour>().onUp += this.OnUp;

    }

	/**
     * This method disables all GameObjects listeners of button.
     */
	void OnDisable()
    {
		this.GetComponent<InputBehaviour>().onDown -= this.OnDown;
		this.GetComponent<InputBehaviour>().onUp -= this.OnUp;

    }
	
	// Update is called once per frame
	void Update () {
	
	}

	/**
     * This method makes the button look PRESSED and calls to Credits scene.
     */
	public void OnDown(int i){
		// Requires a GameObject named PersistentObject carrying a SceneManager. The scene is
		// requested before the sound and texture change, and both still run in the frame of the
		// press.
		GameObject.Find("PersistentObject").GetComponent<SceneManager>().StartScene("CreditsScene");
		GetComponent<SoundPlayer>().PlayOneSound();
		renderer.material.mainTexture = botonPulsado;
	}

	/**
     * This method makes the button look NORMAL.
     */
	public void OnUp(int i){
		renderer.material.mainTexture = botonNoPulsado;
	}
}
