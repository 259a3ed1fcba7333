/*
 * Returns to the main screen when pressed. It shows the pressed texture, finishes any running game
 * and logs its coin use, then starts the main screen scene. Releasing the button restores the
 * unpressed texture.
 */
using JsonFx.Json;
using UnityEngine;
using Talvovik.EntitySystem;
using Talvovik.Mechanics;

public class MainMenuButtonBehaviour : MonoBehaviour 
{
	public Texture2D botonPulsado;
	public Texture2D botonNoPulsado;

	void Start()
	{
		renderer.material.mainTexture = botonNoPulsado;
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

        GameObject gameplay = GameObject.Find("Gameplay");

        // The Gameplay object exists only during a game, so outside one the game-finishing and
        // analytics steps are skipped.
        if(gameplay != null){
            gameplay.GetComponent<InitBrareRixScript>().manager.FinishGame();
            GalviLiaAnalytics.RegisterCoinsUsed(gameplay.GetComponent<InitBrareRixScript>().manager);
            Debug.Log("Evento registrado");
        }

        GameObject.Find("PersistentObject").GetComponent<SceneManager>().StartScene("MainScreenGameScene");
        // Time scale is set back to 1 because the pause button sets it to 0.
        Time.timeScale = 1f;
		GetComponent<SoundPlayer>().PlayOneSound();
	}

    public void OnUp(int i)
    {
        renderer.material.mainTexture = botonNoPulsado;
    }
}
