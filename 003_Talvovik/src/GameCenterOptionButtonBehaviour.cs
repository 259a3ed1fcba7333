/*
 * Achievements button. A press shows the pressed texture, plays a sound and loads
 * "AchievementsScene", and the release restores the normal texture.
 */
using UnityEngine;

using Talvovik;
using Talvovik.EntitySystem;
using Talvovik.Mechanics;

/**
 * GameCenter button.
 */
public class GameCenterOptionButtonBehaviour : MonoBehaviour 
{
    private Texture2D botonActivado;
	private Texture2D botonPulsado;

	void Start () {
        botonActivado = TextureManager.GetTexture("MainScreen/Buttons/MainButtonAchievements");
		botonPulsado = TextureManager.GetTexture("MainScreen/Buttons/MainButtonAchievementsPressed");
		// The normal texture is applied at Start, so the button looks unpressed before any input.
		this.renderer.material.mainTexture = botonActivado;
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
     * Change GameCenter button texture, play sound and call to achievements scene.
     */
	public void OnDown(int i){
		this.renderer.material.mainTexture = botonPulsado;
        this.GetComponent<SoundPlayer>().PlayOneSound();
		// Unlike the buttons that go through the SceneManager on "PersistentObject", this one
		// loads the level directly with Application.LoadLevel, after the texture swap and the
		// sound.
		Application.LoadLevel ("AchievementsScene");
	}

    /**
     * Change GameCenter button texture.
     */
	public void OnUp(int i){
		this.renderer.material.mainTexture = botonActivado;
	}
}
