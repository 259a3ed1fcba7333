using UnityEngine;

using Talvovik;
using Talvovik.EntitySystem;
using Talvovik.Mechanics;

/**
 *  Destroy pop-ups listeners.
 */
public class DestroyPopUpButtonBehaviour : MonoBehaviour {
    // Exit pop-up's button textures.
	private Texture2D botonPulsado, botonNoPulsado;

	void Start () {
        // Only an object named ExitButton gets textures. Other close buttons using this behaviour
        // never touch their renderer.
        if (gameObject.name == "ExitButton") {
		    botonPulsado = TextureManager.GetTexture("Extras/ButtonCoinXPressed");
		    botonNoPulsado = TextureManager.GetTexture("Extras/ButtonCoinX");
		    renderer.material.mainTexture = botonNoPulsado;
        }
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

        // Plays sound to this GameObject.
		this.GetComponent<SoundPlayer>().PlayOneSound();

        // Change exit pop-up's button texture.
        if (gameObject.name == "ExitButton") {
		    renderer.material.mainTexture = botonPulsado;
        }

	}

    /**
     *  Change exit pop-up's button texture and Destroy the pop-up.
     */
	public void OnUp(int i){
		if (gameObject.name == "ExitButton") {
		    renderer.material.mainTexture = botonNoPulsado;
		}

        // Destroy the pop-up.
        if (GameObject.Find("BuyCoinsHeaderText(Clone)") != null) {
            // The header is found by name rather than through this hierarchy. Instantiate appends
            // (Clone) to the prefab name.
            Destroy (GameObject.Find("BuyCoinsHeaderText(Clone)"));
        }
        // Requires this button to be a direct child of the pop-up root.
        Destroy(transform.parent.gameObject);
    }
}
