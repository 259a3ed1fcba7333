using UnityEngine;

using Talvovik;
using Talvovik.EntitySystem;
using Talvovik.Mechanics;

/**
 * Menu information button.
 */
public class InformationButtonBehaviour : MonoBehaviour 
{
	// Button texture pressed and unpressed.
    private Texture2D botonPulsado, botonNoPulsado;
	
	void Start () {
		botonPulsado = TextureManager.GetTexture("MainScreen/Buttons/mainButtonInfoPressed");
		botonNoPulsado = TextureManager.GetTexture("MainScreen/Buttons/mainButtonInfo");
		this.renderer.material.mainTexture = botonNoPulsado;
	}

	/**
	 * Add listeners.
	 */
	void OnEnable()
    {
		// Requires an InputBehaviour on this GameObject, and the handlers are removed again in
		// OnDisable.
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
	 * Call to information scene. Call sound and change button texture.
	 */
	public void OnDown(int i){
        // The scene is requested before the sound and texture change. Requires a GameObject named
        // PersistentObject carrying a SceneManager.
        GameObject.Find("PersistentObject").GetComponent<SceneManager>().StartScene("InformationScene");
		this.GetComponent<SoundPlayer>().PlayOneSound();
		renderer.material.mainTexture = botonPulsado;

	}

	/**
	 * Change button texture.
	 */
	public void OnUp(int i){
		renderer.material.mainTexture = botonNoPulsado;
	}
}
