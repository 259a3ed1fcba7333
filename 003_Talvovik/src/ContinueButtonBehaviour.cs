using UnityEngine;

using Talvovik;
using Talvovik.EntitySystem;
using Talvovik.Mechanics;

/**
 *  Continue button listeners.
 */
public class ContinueButtonBehaviour : MonoBehaviour {
    // Buttons textures.
    private Texture2D botonPulsado, botonNoPulsado;

    public GameObject popUpComprar;

	void Start () {
        // Buttons textures.
		botonPulsado = TextureManager.GetTexture("MainScreen/Buttons/mainButtonPlayPressed");
		botonNoPulsado = TextureManager.GetTexture("MainScreen/Buttons/mainButtonPlay");
		renderer.material.mainTexture = botonNoPulsado;

        Transform coinText = this.transform.FindChild("Coins").FindChild("CoinsTextShadow");
        // Requires GalviliaPurchase.Start to have filled ConsumableDict already. A missing
        // "Resurrect" key throws KeyNotFoundException.
        coinText.GetComponent<TextMesh>().text = GalviliaPurchase.ConsumableDict["Resurrect"].ToString();
    }

    /**
     *  Enables listner.
     */
	void OnEnable()
    {
		this.GetComponent<InputBehaviour>().onDown += this.OnDown;
		this.GetComponent<InputBehaviour>().onUp += this.OnUp;
        // On the first activation this runs before Start, while botonNoPulsado is still null.
        // Later activations restore the unpressed texture.
        this.renderer.material.mainTexture = botonNoPulsado;
    }

    /**
     *  Disables listner.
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

        // Continue the current game for one time.
        bool playerCanContinue = GameObject.Find("Gameplay").GetComponent<InitBrareRixScript>().ContinueGame();

        // If player uses a continue:.
        if (playerCanContinue) {

            // Disable all effects.
            for (int index = 0; index < GameObject.Find("Effects").transform.childCount; index++) {
                // WrathOfGodRestartGame is itself a child of Effects, so this loop hides it too
                // before it is activated again below.
                GameObject.Find("Effects").transform.GetChild(index).gameObject.SetActiveRecursively(false);
            }

            // Reset the hero to continue the game.
            GameObject.Find("Hero").GetComponent<HeroState>().ResetHero();

            // Show the restart animation.
            Transform wrathOfGod = GameObject.Find("Effects").transform.FindChild("WrathOfGodRestartGame");
            // Subscribed once per continue. WrathOfGodRestartGameBehaviour removes itself, so
            // handlers do not pile up across continues.
            wrathOfGod.GetComponent<KeyFrameAnimation>().onAnimationEnded += this.WrathOfGodRestartGameBehaviour;
            wrathOfGod.gameObject.SetActiveRecursively(true);

            // Hide this pop-up.
            transform.parent.parent.gameObject.SetActiveRecursively(false);
	    }
        // If player has not coins for more continues:.
        else {
            // Shown only when ContinueGame returns false.
            Instantiate(popUpComprar);
        }
        // Runs in both branches, even after the pop-up holding this button has been hidden.
        renderer.material.mainTexture = botonPulsado;
    }

    /**
     *  Change texture function.
     */
    public void OnUp(int i){
		renderer.material.mainTexture = botonNoPulsado;
    }

    /**
     *  Stop animation from the GameObject sent as parameter.
     */
    public void WrathOfGodRestartGameBehaviour(GameObject gameObject) {
        // Unsubscribe before deactivating, matching the single subscription added in OnDown.
        gameObject.GetComponent<KeyFrameAnimation>().onAnimationEnded -= this.WrathOfGodRestartGameBehaviour;
        gameObject.SetActiveRecursively(false);
    }
}
