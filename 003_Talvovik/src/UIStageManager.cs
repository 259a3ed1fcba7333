/*
 * Sets up the in-stage HUD from a StageManager and keeps it in step with play. Init loads the
 * counter icons and finds the counters, places the hero object, and shifts and fills the power-up
 * slot bar for the selected power-ups. It also creates the power-up and monster drawers, sets the
 * scenario textures, seeds the counters and subscribes to hero and wave events. Update draws the
 * monsters and refreshes cooldowns, and does nothing before Init. The event handlers write
 * incoming values into the counters.
 */
using UnityEngine;
using BrareRix.Systems;
using BrareRix.Classes;

public class UIStageManager
{
	/// <summary>
	/// Slot pool size per monster type handed to UIMonsterDraw; more monsters of one type than this
	/// in a single draw would exceed it.
	/// </summary>
	private const int MaxSameMonsterNumber = 2000;
	
	public UICounter killsDisplay;
	public UICounter lifeDisplay;
	public UICounter orcsRemainingDisplay;
	public UICounter coinsDisplay;
	
	public Texture2D killsIcon;
	public Texture2D lifeIcon;
	public Texture2D enemiesLeftIcon;
	public Texture2D coinsIcon;
	
	private GameObject heroObject;
	private StageManager stageManager;
	
	private UIMonsterDraw uiMonsterDraw;
	private UIPowerUpManager powerUpManagerDisplay;
	
	// Update is called once per frame
	public void Update()
	{
		// stageManager is assigned only in Init, so this check skips drawing until Init has run.
		if (stageManager != null)
		{
			uiMonsterDraw.Draw(stageManager.GetMonsterList());
		}
		
        if (powerUpManagerDisplay != null)
        {		
            powerUpManagerDisplay.Update();
        }

	}
	
	public void Init(StageManager manager)
	{
		killsIcon = TextureManager.GetTexture("GameScreen/Icons/gameIconUISkull");
		lifeIcon = TextureManager.GetTexture("GameScreen/Icons/gameIconUILife");
		enemiesLeftIcon = TextureManager.GetTexture("GameScreen/Icons/gameIconUIEnemiesLeft");
		coinsIcon = TextureManager.GetTexture("GameScreen/Icons/GameIconUICoin");
		
		lifeDisplay = GameObject.Find("LifeText").GetComponent<UICounter>();
		killsDisplay = GameObject.Find("KillsText").GetComponent<UICounter>();
		orcsRemainingDisplay = GameObject.Find("EnemiesLeftText").GetComponent<UICounter>();
		coinsDisplay = GameObject.Find("CoinsText").GetComponent<UICounter>();
		
		heroObject = GameObject.Find("Hero");
		
		//Init scenario
		GameObject backgroundGameObject = GameObject.Find("Background");
		GameObject frontGameObject = GameObject.Find("FrontImage");
		
		//powerup display init
		GameObject powerUpsGameObject = GameObject.Find("PowerUps");
		
		stageManager = manager;
        BrareRix.Classes.Hero hero = manager.GetHero();
        WaveManager waveManager = manager.GetWaveManager();
		
		// Takes x and y from the hero data but keeps the object's own z.
		heroObject.transform.position = new Vector3(hero.position.x, hero.position.y, heroObject.transform.position.z);
		GameObject powerUpObject;
        int powerUpSlotsToUse = 0;
        // Selected power-ups can be null, so only the filled slots are counted.
        for (int i = 0; i < manager.GetSelectedPowerUps().Length; i++)
        {
            if (manager.GetSelectedPowerUpByIndex(i) != null)
            {
                powerUpSlotsToUse++;
            }
        }
        // The bar is shifted right by less for each extra slot: 9.4, 7.5, 5.6, 3.75 and 1.9 for
        // one to five slots. With 0 slots or more than five it is not moved.
        if (powerUpSlotsToUse == 1)
        {
            powerUpsGameObject.transform.localPosition = new Vector3(powerUpsGameObject.transform.localPosition.x + 9.4f, powerUpsGameObject.transform.localPosition.y, powerUpsGameObject.transform.localPosition.z);
        }
        else if (powerUpSlotsToUse == 2)
        {
            powerUpsGameObject.transform.localPosition = new Vector3(powerUpsGameObject.transform.localPosition.x + 7.5f, powerUpsGameObject.transform.localPosition.y, powerUpsGameObject.transform.localPosition.z);
        }
        else if (powerUpSlotsToUse == 3)
        {
            powerUpsGameObject.transform.localPosition = new Vector3(powerUpsGameObject.transform.localPosition.x + 5.6f, powerUpsGameObject.transform.localPosition.y, powerUpsGameObject.transform.localPosition.z);
        }
        else if (powerUpSlotsToUse == 4)
        {
            powerUpsGameObject.transform.localPosition = new Vector3(powerUpsGameObject.transform.localPosition.x + 3.75f, powerUpsGameObject.transform.localPosition.y, powerUpsGameObject.transform.localPosition.z);
        }
        else if (powerUpSlotsToUse == 5)
        {
            powerUpsGameObject.transform.localPosition = new Vector3(powerUpsGameObject.transform.localPosition.x + 1.9f, powerUpsGameObject.transform.localPosition.y, powerUpsGameObject.transform.localPosition.z);
        }
        GameObject[] powerUpObjects = new GameObject[powerUpSlotsToUse];
        // Slot i lines up with selected power-up i; powerUpObjects packs the filled slots in
        // order, as the power-up manager packs its power-ups.
        int filledSlot = 0;
        // Expects the children to be named "Slot0" to "SlotN-1", and uses the same i for the child
        // name and the selected power-up index. Unused slots are deactivated.
        for (int i = 0; i < powerUpsGameObject.transform.childCount; i++)
		{
			powerUpObject = powerUpsGameObject.transform.FindChild("Slot" + i).gameObject;
            if (manager.GetSelectedPowerUpByIndex(i) != null)
            {
                powerUpObject.renderer.materials[1].mainTexture = TextureManager.GetTexture("GameScreen/Icons/" + manager.GetSelectedPowerUpByIndex(i).icon);
                powerUpObject.GetComponent<PowerUpButtonBehaviour>().PowerUpName = manager.GetSelectedPowerUpByIndex(i).name;
                powerUpObjects[filledSlot++] = powerUpObject;
            }
            else
            {
                powerUpObject.SetActiveRecursively(false);
            }
		}
        //Init power up mediator and behaviours
		powerUpManagerDisplay = new UIPowerUpManager();
		powerUpManagerDisplay.Init(powerUpObjects);
		
		uiMonsterDraw = new UIMonsterDraw();
		// uiMonsterDraw is created here, after stageManager is set, but Init runs in one call, so
		// Update never sees one without the other.
		uiMonsterDraw.Init(MaxSameMonsterNumber, waveManager);
		
		//Init UI Textures
		//Init UI Kills icon
		GameObject.Find("Kills").renderer.material.mainTexture = killsIcon;
		//Init UI life icon
		GameObject.Find("Life").renderer.material.mainTexture = lifeIcon;
		//Init UI coins icon
		GameObject.Find("Coins").renderer.material.mainTexture = coinsIcon;
		//Init UI enemies left icon
		GameObject.Find("EnemiesLeft").renderer.material.mainTexture = enemiesLeftIcon;
		
		//Init UI scenario texture
		backgroundGameObject.renderer.material.mainTexture = TextureManager.GetTexture("GameScreen/Scenario/" + manager.GetBackgroundMap());
		// A missing front map falls back to the "playbg-empty" texture.
		if(TextureManager.GetTexture("GameScreen/Scenario/" + manager.GetFrontMap()) != null)
		{
			frontGameObject.renderer.materials[0].mainTexture = TextureManager.GetTexture("GameScreen/Scenario/" + manager.GetFrontMap());
		}
		else
		{
			frontGameObject.renderer.materials[0].mainTexture = TextureManager.GetTexture("GameScreen/Scenario/playbg-empty");
		}
		
		// The effect layer is animated only when its texture exists; otherwise MovingTextures is
		// left as it was.
		if(TextureManager.GetTexture("GameScreen/Scenario/" + manager.GetEffectFrontMap()) != null)
		{
			frontGameObject.renderer.materials[1].mainTexture = TextureManager.GetTexture("GameScreen/Scenario/" + manager.GetEffectFrontMap());
			frontGameObject.GetComponent<MovingTextures>().enabled = true;
		}
		else
		{			
			frontGameObject.renderer.materials[1].mainTexture = TextureManager.GetTexture("GameScreen/Scenario/playbg-empty");
		}
		
		//Init starting values of displays
		OnMonsterKill(0);
		OnHeroHPChange(hero.GetHealth());
		OnHeroCoinsChange(hero.GetCoins());
		//Set to 0 the earned coins in a stage
		stageManager.GetHero().stageEarnedCoins = 0;
		OnMonstersRemainingChange(waveManager.GetRemainingMonsters());

		//Subscribe to displays' events
		hero.onMonsterKill += OnMonsterKill;
		hero.onHeroHPChange += OnHeroHPChange;
        hero.onHeroTakesDamage += OnHeroTakesDamage;
		hero.onHeroCoinsChange += OnHeroCoinsChange;
		waveManager.onMonstersRemianingChange += OnMonstersRemainingChange;
	}
	
	public void OnMonsterKill(int monsters)
	{
		killsDisplay.Value = monsters;
	}
	
	public void OnHeroHPChange(int life)
	{
		lifeDisplay.Value = life;
	}
	public void OnHeroCoinsChange(int coins)
	{
		coinsDisplay.Value = coins;
	}
	public void OnHeroTakesDamage(int damage)
	{
		// Damage is forwarded to the HeroState component on the "Hero" object found in Init.
		heroObject.GetComponent<HeroState>().OnHeroTakesDamage(damage);
	}
	
	public void OnMonstersRemainingChange(int remaining)
	{
		// When the animation component is present, it is set to run from the counter's old value
		// to the new one. For example, Value 20 and remaining 18 give ScaleMin 20 and ScaleMax 18.
		// ScaleMin has to be read before the assignment below, which overwrites Value in either
		// case.
		CountDownUpDisplacement count = orcsRemainingDisplay.gameObject.GetComponent<CountDownUpDisplacement>();
		if (count != null)
		{
			count.objectCountDown = orcsRemainingDisplay.gameObject;
			count.ScaleMin = orcsRemainingDisplay.Value;
			count.ScaleMax = remaining;
			count.setIniState();
		}
		else
		{
			orcsRemainingDisplay.Value = remaining;
		}
		orcsRemainingDisplay.Value = remaining;
	}
}
