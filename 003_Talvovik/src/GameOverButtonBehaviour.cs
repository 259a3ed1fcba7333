/*
 * End-screen button that returns to the main menu. A press swaps the texture, asks the
 * SceneManager on "PersistentObject" to start "MainScreenGameScene" and plays a sound. The release
 * restores the normal texture.
 */
using UnityEngine;

using Talvovik;
using Talvovik.EntitySystem;
using Talvovik.Mechanics;

using BrareRix;
using BrareRix.Systems;

/**
 * Main menu button.
 */
public class GameOverButtonBehaviour : MonoBehaviour 
{
	/// <summary>
	/// These are public, so they can be set in the editor; Start replaces both only after a loss.
	/// </summary>
	public Texture2D botonPulsado, botonNoPulsado;

    void Start()
    {
        // On a loss, both textures come from translated assets. For any other result, the
        // editor-assigned textures and the current material texture stay as they are.
        if (StagePlay.gameResult == StagePlay.GAME_RESULTS.LOSE) {
            botonPulsado = TextureManager.GetTranslatedTexture("EndScreen/GameOver/Buttons/endButtonTapPressed");
            botonNoPulsado = TextureManager.GetTranslatedTexture("EndScreen/GameOver/Buttons/endButtonTap");

		    renderer.material.mainTexture = botonNoPulsado;
        }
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

    void Update(){}

    /**
     * Change texture and call main menu.
     */
	public void OnDown(int i){
		renderer.material.mainTexture = botonPulsado;
		GameObject.Find("PersistentObject").GetComponent<SceneManager>().StartScene("MainScreenGameScene");
		GetComponent<SoundPlayer>().PlayOneSound();
	}

    /**
     * Change texture.
     */
	public void OnUp(int i){
		renderer.material.mainTexture = botonNoPulsado;
	}
}
