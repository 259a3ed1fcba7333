using UnityEngine;

/**
 *  List of functions of the fast reload button.
 */
public class FastReloadButtonBehaviour : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
	
	}

    /**
     *  Enables all listeners.
     */
	void OnEnable()
    {
		// Requires an InputBehaviour here and a PowerUpButtonBehaviour on the parent. OnUp and
		// OnDown are private but are still reached through these delegates.
		this.GetComponent<InputBehaviour>().onDown += this.OnDown;
		this.GetComponent<InputBehaviour>().onUp += this.OnUp;

    }

    /**
     *  Disables all listeners.
     */
	void OnDisable()
    {
		this.GetComponent<InputBehaviour>().onDown -= this.OnDown;
		this.GetComponent<InputBehaviour>().onUp -= this.OnUp;

    }


    /**
     *  On screen released, refill the power-up.
     */
    void OnUp(int i) {

        // Refill the power-up.
		bool canRefill = transform.parent.GetComponent<PowerUpButtonBehaviour>().TryFastReload();

        // If player can refill the power-up:.
        if (canRefill) {

            // Register the fast reload and hide this button.
            GameObject.Find("Gameplay").GetComponent<InitBrareRixScript>().manager.RegisterFastReload();
			// Hidden only after TryFastReload succeeds and the reload is registered. On failure
			// the button stays for another try.
			this.gameObject.SetActiveRecursively(false);
		}

    }

    /**
     *  Play sound.
     */
    void OnDown(int i) {
        this.GetComponent<SoundPlayer>().PlayOneSound();
    }
}
