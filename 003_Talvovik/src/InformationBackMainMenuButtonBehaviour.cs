/*
 * Back button that returns to the main menu. A press shows the pressed texture, starts
 * "MainScreenGameScene" through the SceneManager on "PersistentObject" and plays a sound. The
 * release restores the normal texture.
 */
using UnityEngine;

/**
 * Information button.
 */
public class InformationBackMainMenuButtonBehaviour : MonoBehaviour {

	// Information button tetures.
	public Texture2D botonPulsado, botonNoPulsado;
	
	void Start () {
		// Both textures are replaced and applied only after a win. Otherwise the public fields
		// keep whatever was assigned in the editor, and OnDown and OnUp use those.
		if (BrareRix.Systems.StagePlay.gameResult == BrareRix.Systems.StagePlay.GAME_RESULTS.WIN) {
			botonPulsado = TextureManager.GetTexture("MainScreen/Buttons/InfoButtonBackPress");
			botonNoPulsado = TextureManager.GetTexture("MainScreen/Buttons/InfoButtonBack");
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
	
	void Update () {}

	/**
	 * Change texture and call main menu scene.
	 */
	public void OnDown(int i){
		renderer.material.mainTexture = botonPulsado;
		GameObject.Find("PersistentObject").GetComponent<SceneManager>().StartScene("MainScreenGameScene");
		this.GetComponent<SoundPlayer>().PlayOneSound();
	}

	/**
	 * Change texture.
	 */
	public void OnUp(int i){
		renderer.material.mainTexture = botonNoPulsado;
	}
}
