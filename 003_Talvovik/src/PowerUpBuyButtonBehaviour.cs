/*
 * Turns a press on a power-up buy button into a purchase attempt. The press shows the pressed
 * texture, plays a sound and calls StartPowerUpPurchase, and the release restores the normal
 * texture. The purchase takes one of two paths, chosen by whether the sibling LevelRequirementText
 * is active: a direct coin payment through BuyLevelPowerUp, or UnlockSystem.unlock against the
 * Stats entity. A success refreshes the power-up list, and some failures spawn the coins menu and
 * text prefabs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using BrareRix;
using Talvovik.EntitySystem;
using Talvovik.Mechanics;

public class PowerUpBuyButtonBehaviour : MonoBehaviour {
    public GameObject coinsMenu;
	public GameObject coinsText;

    /// <summary>
    /// Must be set before a press, because both purchase paths read this entity's children and
    /// name.
    /// </summary>
    public IEntity powerEntity;

    public Texture2D botonPulsado;
    public Texture2D botonNoPulsado;

    private GalviliaPurchase galviliaPurchase;

    // Use this for initialization

    void OnEnable () {
        GetComponent<SoundPlayer>().firstTime = true;

        GetComponent<InputBehaviour>().onDown += OnDown;
        GetComponent<InputBehaviour>().onUp += OnUp;
    }
    void OnDisable() {
        GetComponent<InputBehaviour>().onDown -= OnDown;
        GetComponent<InputBehaviour>().onUp -= OnUp;
    }
    void Start () {
    }

    public void OnDown(int i) {
        renderer.material.mainTexture = botonPulsado;
        GetComponent<SoundPlayer>().PlayOneSound();
        StartPowerUpPurchase();
    }
    public void OnUp(int i) {
        renderer.material.mainTexture = botonNoPulsado;
    }
	// Update is called once per frame
	void Update () {
	}

    public void StartPowerUpPurchase() {
        Debug.Log("Parent is " + transform.parent.gameObject.transform.FindChild("LevelRequirementText").name);
        bool unlocked = false;
        bool notEnoughCoins = false;
        ICollection<IConsumable> shortage = null;
        // On the level path, notEnoughCoins is set whatever the outcome, but it is read only after
        // a failure, so any failed level buy opens the coins menu.
        if (transform.parent.FindChild("LevelRequirementText").gameObject.active == true) {
            unlocked = BuyLevelPowerUp();
            notEnoughCoins = true;
        } else {
            IEntity statsEntity = EntitySystem.FindEntity("Stats");
            unlocked = UnlockSystem.unlock(powerEntity, statsEntity, out shortage);
        }
        if (unlocked)
        {
            PowerUpsListDisplay.Refresh();
        }
        else
        {
			// On the unlock path, the menu opens only when unlock reported a shortage collection.
			if (notEnoughCoins || shortage != null) {
					Instantiate(coinsMenu);
	        		Instantiate(coinsText);
				}
        }
    }

    private bool BuyLevelPowerUp()
    {
        // The price is the MinValue of the power-up's Coins consumable. With 10 coins and a price
        // of 8, 8 are taken and 2 remain; with 7 coins the balance is untouched and false is
        // returned.
        int requiredlevelupcoins = powerEntity.FindChild("Coins").Get<IConsumable>().MinValue;
	    int levelupcoins = EntitySystem.FindEntity("Stats").FindChild("Coins").Get<IStat>().Value;
	    if (levelupcoins >= requiredlevelupcoins) 
        {
		    EntitySystem.FindEntity("Stats").FindChild("Coins").Get<IStat>().Value -= requiredlevelupcoins;

            // The reward is the power-up's PowerUpReward, found under AchievementsHeroStats by the
            // power-up's name, and it is applied to Stats.
            RewardSystem.applyReward(EntitySystem.FindEntity("AchievementsHeroStats").FindChild(powerEntity.Name).FindChild("PowerUpReward").Get<IReward>(), EntitySystem.FindEntity("Stats"));
            return true;
	    }
        return false;
    }

   
	
}
