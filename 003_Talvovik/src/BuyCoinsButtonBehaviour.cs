using UnityEngine;

using BrareRix;

using Talvovik;
using Talvovik.EntitySystem;
using Talvovik.Mechanics;

/**
 * Buy coins button behavior.
 */
public class BuyCoinsButtonBehaviour : MonoBehaviour 
{
	// Coins button texture.
	private Texture2D botonPulsado, botonNoPulsado;

	// Product SKU for this button.
	public string sku;
	
	/// <summary>
	/// Start runs after the first OnEnable, so both textures are still null until this point.
	/// </summary>
	void Start () {
		// Assign button textures.
		botonPulsado = TextureManager.GetTexture("MainScreen/Buttons/MainButtonPlayPressed");
		botonNoPulsado = TextureManager.GetTexture("MainScreen/Buttons/MainButtonPlay");
		renderer.material.mainTexture = botonNoPulsado;
	}

	/**
	 * Add listeners.
	 */
	void OnEnable()
    {
		// Requires an InputBehaviour on this GameObject. Removing the handlers in OnDisable keeps
		// a hidden button from reacting and avoids a second subscription when it is enabled again.
		GetComponent<InputBehaviour>().onDown += OnDown;
		GetComponent<InputBehaviour>().onUp += OnUp;
    }

	/**
	 * Remove this button listeners.
	 */
	void OnDisable()
    {
		GetComponent<InputBehaviour>().onDown -= OnDown;
		GetComponent<InputBehaviour>().onUp -= OnUp;
    }
	
	void Update () {
	
	}

	/**
	 * Buy coins.
	 */
	public void OnDown(int i){
		// Every press starts a new purchase of sku. GalviliaPurchase.purchaseFinished credits it
		// later and only reacts to the product ids registered there.
		renderer.material.mainTexture = botonPulsado;

		// Buy product.
		PurchaseManager.Purchase(sku);

		// Sounds.
		GetComponent<SoundPlayer>().PlayOneSound();
	}

	/** 
	 * Unpressed button.
	 */
	public void OnUp(int i){
		renderer.material.mainTexture = botonNoPulsado;
	}


}
