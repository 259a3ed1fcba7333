/*
 * Shares the player's kill count. A press shows the pressed texture, plays a sound and opens a
 * Facebook feed dialog URL built from fixed values and translated texts. The release restores the
 * normal texture.
 */
using UnityEngine;

using Talvovik;
using Talvovik.EntitySystem;
using Talvovik.Mechanics;

/**
 * Share Facebook button.
 */
public class FacebookButtonBehaviour : MonoBehaviour 
{
    /// <summary>
    /// botonActivado is the normal look that OnUp restores; Start sets no initial texture.
    /// </summary>
    private Texture2D botonActivado, botonPulsado;

	void Start () {
        botonActivado = TextureManager.GetTexture("MainScreen/Buttons/MainButtonFacebook");
		botonPulsado = TextureManager.GetTexture("MainScreen/Buttons/MainButtonFacebookPressed");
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
     * Remove this button listeners.
     */
	void OnDisable()
    {
		this.GetComponent<InputBehaviour>().onDown -= this.OnDown;
		this.GetComponent<InputBehaviour>().onUp -= this.OnUp;
    }
	
	void Update () {}

    /**
     * Apply pressed button and share game result on Facebook.
     */
	public void OnDown(int i){
		this.renderer.material.mainTexture = botonPulsado;
		this.GetComponent<SoundPlayer>().PlayOneSound();

        // Facebook API info.
        string appId = "YOUR_FACEBOOK_APP_ID"; 
        string link = "http://www.studio.example/games/galvilia/"; 
        string picture = "http://www.studio.example/images/logo.90px.png"; 
        // The Kills stat value is formatted with ToString, using the translated "FacebookTitle"
        // text as the format string, so that text decides where and how the number appears.
        string name = EntitySystem.FindEntity("Stats").FindChild("Kills").Get<IStat>().Value.ToString(TextManager.GetTranslatedText("FacebookTitle"));
        string description = TextManager.GetTranslatedText("FacebookContent");
        string redirectUri = "http://www.studio.example/games/galvilia/";
        
        // Open Facebook app or web browser on the Facebook page.
		Application.OpenURL(
            "https://www.facebook.com/dialog/feed?" +
            "app_id=" + appId + "&" + 
            "link=" + link + "&" + 
            "picture=" + picture + "&" + 
            "name=" + WWW.EscapeURL(name) + "&" + 
            "caption=%20&" +
            "description=" + WWW.EscapeURL(description) + "&" +
            "redirect_uri=" + redirectUri
        );
	}

    /**
     * Remove pressed button.
     */
	public void OnUp(int i){
		this.renderer.material.mainTexture = botonActivado;
	}
}
