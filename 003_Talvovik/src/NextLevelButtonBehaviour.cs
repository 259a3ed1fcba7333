/*
 * Starts the power-up selection scene when pressed, playing a click sound and showing the pressed
 * texture; release shows the unpressed one. It uses the play-button textures, which are loaded
 * only after a won stage.
 */
using UnityEngine;
using Talvovik.EntitySystem;
using Talvovik.Mechanics;
using BrareRix.Systems;

public class NextLevelButtonBehaviour : MonoBehaviour 
{
	Texture2D botonPulsado;
	Texture2D botonNoPulsado;
	
	void Start()
	{
        // Textures are loaded only when the stage result is WIN; for any other result the
        // material keeps its current texture until pressed.
        if (StagePlay.gameResult == StagePlay.GAME_RESULTS.WIN)
        {
            botonPulsado = TextureManager.GetTexture("MainScreen/Buttons/MainButtonPlayPressed");
            botonNoPulsado = TextureManager.GetTexture("MainScreen/Buttons/MainButtonPlay");
            renderer.material.mainTexture = botonNoPulsado;
        }
	}

	/// <summary>
	/// Handlers are added on enable and removed on disable, so InputBehaviour events reach this
	/// button only while it is enabled.
	/// </summary>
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
		GetComponent<SoundPlayer>().PlayOneSound();
        // This is the same target scene as the play button, so the next stage is also entered
        // through power-up selection.
        GameObject.Find("PersistentObject").GetComponent<SceneManager>().StartScene("PowerUpSelectionScene");
    }

    public void OnUp(int i)
    {
        renderer.material.mainTexture = botonNoPulsado;
    }
}
