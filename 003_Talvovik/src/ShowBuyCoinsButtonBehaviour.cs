/*
 * Opens the buy-coins menu. While enabled, it listens to the InputBehaviour on the same object,
 * and each press plays a sound and creates a new copy of the coinsMenu prefab.
 */
using UnityEngine;
using Talvovik.EntitySystem;

public class ShowBuyCoinsButtonBehaviour : MonoBehaviour {
	
	
	private Texture2D botonPulsado;
	private Texture2D botonNoPulsado;
	public GameObject coinsMenu;
	
	void Start () {
		
	}
	
	void OnEnable () {
		GetComponent<InputBehaviour>().onDown += OnDown;
		GetComponent<InputBehaviour>().onUp += OnUp;
	}
	
	void OnDisable () {
		GetComponent<InputBehaviour>().onDown -= OnDown;
		GetComponent<InputBehaviour>().onUp -= OnUp;
	}
	
	
	
		
	// Update is called once per frame
	void Update () {
			 
	}
	
	public void OnDown(int i) {
		GetComponent<SoundPlayer>().PlayOneSound();
		Instantiate(coinsMenu);
	}
	
	/// <summary>
	/// Releasing the button has no effect; only the press acts.
	/// </summary>
	public void OnUp(int i) {
	}
	
}
