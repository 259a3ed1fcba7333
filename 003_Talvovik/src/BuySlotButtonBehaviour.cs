/*
 * Tries to unlock the "Slot" child of the "Upgrades" entity against the "Stats" entity when the
 * button is pressed. On success the power-up list is refreshed. Otherwise the coins menu and coins
 * text prefabs are spawned.
 */
using System.Collections.Generic;

using UnityEngine;

using Talvovik;
using Talvovik.EntitySystem;
using Talvovik.Mechanics;

using BrareRix;
using BrareRix.Systems;

public class BuySlotButtonBehaviour : MonoBehaviour {

    /// <summary>
    /// Prefabs that PurchaseSlot instantiates when the unlock fails and consumables are reported.
    /// </summary>
    public GameObject coinsMenu, coinsText;

	void Start () {
		
	}

	void OnEnable()
    {
		this.GetComponent<InputBehaviour>().onDown += this.OnDown;
		this.GetComponent<InputBehaviour>().onUp += this.OnUp;

    }

	void OnDisable()
    {
		this.GetComponent<InputBehaviour>().onDown -= this.OnDown;
		this.GetComponent<InputBehaviour>().onUp -= this.OnUp;

    }
	
	void Update () {
	
	}

	public void OnDown(int i){
		// The purchase runs on press. OnUp is subscribed but does nothing.
		PurchaseSlot();
        this.GetComponent<SoundPlayer>().PlayOneSound();
	}

	public void OnUp(int i){

    }

    public void PurchaseSlot() {
        IEntity slot = EntitySystem.FindEntity("Upgrades").FindChild("Slot");
        IEntity stats = EntitySystem.FindEntity("Stats");

        ICollection<IConsumable> consumables;
        bool result = UnlockSystem.unlock(slot, stats, out consumables);

        if (result) {
            PowerUpsListDisplay.Refresh();
        }
        else if (consumables != null) {
            Instantiate(coinsMenu);
            Instantiate(coinsText);
        }
    }


}
