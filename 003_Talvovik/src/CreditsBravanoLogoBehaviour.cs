using UnityEngine;

using Talvovik;
using Talvovik.EntitySystem;
using Talvovik.Mechanics;

/**
 * Bravano logo button.
 */
public class CreditsBravanoLogoBehaviour : MonoBehaviour {

	// Start is called once before the first execution of Update after the MonoBehaviour is created
	void Start () {
		
	}

	/// <summary>
	/// Only onDown is used: the page opens on the press itself, with no pressed texture or sound.
	/// </summary>
	void OnEnable()
    {
		this.GetComponent<InputBehaviour>().onDown += this.OnDown;
    }

	void OnDisable()
    {
		this.GetComponent<InputBehaviour>().onDown -= this.OnDown;
    }
	
	// Update is called once per frame
	void Update () {
	
	}

	/**
     * Opens the web site when the logo is pressed.
	 */
	public void OnDown(int i){
		
		// URL to Bravano web site.
		Application.OpenURL("http://www.studio.example");	
	}
}
