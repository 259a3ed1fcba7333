/*
 * Pauses the game by setting time scale to 0, showing the exit dialog and hiding this button. The
 * Escape key does the same unless a DieDialog object is present.
 */
using UnityEngine;

public class PauseButtonBehaviour : MonoBehaviour 
{
	Texture2D botonActivado;
	Texture2D botonPulsado;
	public GameObject exitDialog;

    void Awake()
	{
		// These textures are loaded in Awake because OnEnable, which runs before Start, already
		// assigns botonActivado.
		botonActivado = TextureManager.GetTexture("GameScreen/Buttons/ButtonPause");
		botonPulsado = TextureManager.GetTexture("GameScreen/Buttons/ButtonPausePressed");
	}

	void OnEnable()
	{
		renderer.material.mainTexture = botonActivado;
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
		if(Input.GetKeyUp(KeyCode.Escape)){
			if (GameObject.Find("DieDialog") == null){
				this.OnDown(0);
			}
		}
	}

	public void OnDown(int i)
	{
		renderer.material.mainTexture = botonPulsado;
		GetComponent<SoundPlayer>().PlayOneSound();
		Time.timeScale = 0f;
		exitDialog.SetActiveRecursively(true);
        // Deactivating this object triggers OnDisable, which unsubscribes the input handlers until
        // the button is shown again.
        gameObject.SetActiveRecursively(false);
	}

    public void OnUp(int i)
    {
        renderer.material.mainTexture = botonActivado;
    }
}
