/*
 * Opens the power-up selection scene when pressed, with a click sound and the pressed texture.
 * Release restores the unpressed texture.
 */
using UnityEngine;

public class PlayButtonBehaviour : MonoBehaviour
{
	Texture2D botonPulsado;
	Texture2D botonNoPulsado;
									
	void Start()
	{
		botonPulsado = TextureManager.GetTexture("MainScreen/Buttons/mainButtonPlayPressed");
		botonNoPulsado = TextureManager.GetTexture("MainScreen/Buttons/mainButtonPlay");
		renderer.material.mainTexture = botonNoPulsado;
	}

	void OnEnable()
	{
		// The handlers are subscribed on enable and unsubscribed on disable, so input reaches this
		// button only while it is enabled.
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
        GetComponent<SoundPlayer>().PlayOneSound();
        GameObject.Find("PersistentObject").GetComponent<SceneManager>().StartScene("PowerUpSelectionScene");
        renderer.material.mainTexture = botonPulsado;
    }

    public void OnUp(int i)
    {
        renderer.material.mainTexture = botonNoPulsado;
    }
}
