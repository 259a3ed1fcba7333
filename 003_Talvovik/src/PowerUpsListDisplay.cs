/*
 * Builds the power-up selection screen each time the component is enabled. It reads the player's
 * used-slot names into the static pwUsedList, then lays out a single grid of buttons, five per
 * row, in three groups: owned power-ups (highest evolution per base name), in-app power-ups not
 * yet owned whose level requirement is met, and other unowned power-ups listed by base name.
 * SetSelectedButton marks each button whose base name is in a used slot and rewrites that slot to
 * the shown name. That list is written back before the slot bar and locked slots are drawn, and
 * last the info panel is filled for the last selected power-up.
 */
using UnityEngine;
using System.Collections.Generic;
using Talvovik.EntitySystem;
using BrareRix.Components;
using Talvovik.Mechanics;
using BrareRix.Systems;

public class PowerUpsListDisplay : MonoBehaviour {

    public GameObject powerUpPrefab;
    public GameObject textPrefab;
    private GameObject go;
    /// <summary>
    /// Shared by OnEnable, SetSelectedButton and SetSelectedPowerUpsDisplay; SetSelectedButton
    /// reads it, so it has to be loaded before any button is set up.
    /// </summary>
    private static string[] pwUsedList;
    public Material coinMat;
    public static PowerUpsListDisplay instance;

	/// <summary>
	/// Each construction overwrites the static instance with the newest component.
	/// </summary>
	public PowerUpsListDisplay()
	{
		instance = this;
	}

	/// <summary>
	/// Highest numeric suffix looked for: lookups try suffixes 2 through this value after the
	/// unsuffixed base name.
	/// </summary>
	public static int maxPowerUpEvolutionLevel = 5;

    /// <summary>
    /// Reloads the scene that is currently loaded, so the screen is rebuilt from scratch and
    /// OnEnable runs again with fresh stats.
    /// </summary>
    public static void Refresh() {
        Application.LoadLevel(Application.loadedLevel);
    }
    void OnEnable()
    {
        // Column and row cursors shared by all three loops, so the groups continue in one grid.
        // Example: after five buttons fill columns 0 to 4 and the cursor wraps, the seventh button
        // sits at column 1, row 1, which is 7.5 units right of and 7.5 units below the prefab's
        // own position.
        int posCount = 0;
        int posYCount = 0;
        GameObject.Find("Description").GetComponent<TextMesh>().text = TextManager.GetTranslatedText("Description");
        GameObject.Find("SelectedPowerUpsDescription").GetComponent<TextMesh>().text = TextManager.GetTranslatedText("EquipedPowerUps");

        pwUsedList = EntitySystem.FindEntity("Stats").FindChild("PowerUpsUsed").Get<ISelectedPowerUps>().PowerUps;

        GameObject.Find("PlayerCoins").GetComponent<TextMesh>().text = EntitySystem.FindEntity("Stats").FindChild("Coins").Get<IStat>().Value.ToString();
        // The ad is shown only while the Purchased stat is zero.
        if ( EntitySystem.FindEntity("Stats").FindChild("Purchased").Get<IStat>().Value == 0 )
            AdManager.ShowAd( "PowerUpSelectionScreen" );

        // SET POWER UPS DISPLAYED
        var selectablePowerUpsList = SetSelectablePowerUps();

        foreach (string pw in selectablePowerUpsList)
        {
            IEntity powerUpEntity = EntitySystem.FindEntity("PowerUps").FindChild(pw);

            go = (GameObject)Instantiate(powerUpPrefab, new Vector3(powerUpPrefab.transform.position.x + posCount % 5 * 7.5f, powerUpPrefab.transform.position.y - posYCount * 7.5f, powerUpPrefab.transform.position.z), powerUpPrefab.transform.rotation);
            go.name = pw;

            go.GetComponent<UIPowerUpSelectionUltraDisplay>().SetPowerUp(powerUpEntity);
            // Owned power-ups show neither the purchase option nor the level requirement.
            go.GetComponent<UIPowerUpSelectionUltraDisplay>().SetPowerUpPurchaseOption(false);
            go.GetComponent<UIPowerUpSelectionUltraDisplay>().SetLevelRequirementField(false);

            SetSelectedButton(go, powerUpEntity);
            posCount++;

            if (posCount >= 5)
            {
                posYCount++;
                posCount = 0;
            }
        }

        // Stores the list as SetSelectedButton left it, where a slot holding another evolution of
        // a shown owned power-up now names the shown one.
        EntitySystem.FindEntity("Stats").FindChild("PowerUpsUsed").Get<ISelectedPowerUps>().PowerUps = pwUsedList;
        // SELECTED POWER UP INFO
        SetSelectedPowerUpsDisplay();
        // SetSelectedPowerUpsDisplay reloads pwUsedList from the stats, so the buttons made after
        // this point are matched against the stored list.
        SetBlockedSlotDisplay();


        // SET POWER UPS PURCHASABLE
        var purchaseablePowerList = SetPurchaseablePowerUps();

        foreach (string pw in purchaseablePowerList)
        {
            IEntity powerUpEntity = EntitySystem.FindEntity("PowerUps").FindChild(pw);

            go = (GameObject)Instantiate(powerUpPrefab, new Vector3(powerUpPrefab.transform.position.x + posCount % 5 * 7.5f, powerUpPrefab.transform.position.y - posYCount * 7.5f, powerUpPrefab.transform.position.z), powerUpPrefab.transform.rotation);
            go.name = pw;

            // Purchasable and unavailable buttons get the locked-slot texture and a gray second
            // material in place of the owned look.
            go.transform.FindChild("PowerUpIcon").renderer.materials[0].mainTexture = TextureManager.GetTexture("SelectionScreen/Icons/LockedSlot"); // Setear lock
            go.transform.FindChild("PowerUpIcon").renderer.materials[1].color = Color.gray;

            go.GetComponent<UIPowerUpSelectionUltraDisplay>().SetPowerUp(powerUpEntity);
            go.GetComponent<UIPowerUpSelectionUltraDisplay>().SetPowerUpPurchaseOption(true);
            go.GetComponent<UIPowerUpSelectionUltraDisplay>().SetLevelRequirementField(false);

            SetSelectedButton(go, powerUpEntity);
            posCount++;
            if (posCount >= 5)
            {
                posYCount++;
                posCount = 0;
            }

        }

        // SET UNAVAILABLE POWER UPS
        var unavailablePowerList = SetUnavailablePowerUps();

        foreach (string pw in unavailablePowerList)
        {
            // Unavailable entries are base names, so this looks up the base power-up entity, not
            // an evolution.
            IEntity powerUpEntity = EntitySystem.FindEntity("PowerUps").FindChild(pw);

            go = (GameObject)Instantiate(powerUpPrefab, new Vector3(powerUpPrefab.transform.position.x + posCount % 5 * 7.5f, powerUpPrefab.transform.position.y - posYCount * 7.5f, powerUpPrefab.transform.position.z), powerUpPrefab.transform.rotation);
            go.name = pw;

            go.transform.FindChild("PowerUpIcon").renderer.materials[0].mainTexture = TextureManager.GetTexture("SelectionScreen/Icons/LockedSlot"); // Setear lock
            go.transform.FindChild("PowerUpIcon").renderer.materials[1].color = Color.gray;

            go.GetComponent<UIPowerUpSelectionUltraDisplay>().SetPowerUp(powerUpEntity);
            go.GetComponent<UIPowerUpSelectionUltraDisplay>().SetPowerUpPurchaseOption(true);
            // Unlike purchasable ones, unavailable power-ups show the level requirement field.
            go.GetComponent<UIPowerUpSelectionUltraDisplay>().SetLevelRequirementField(true);

            SetSelectedButton(go, powerUpEntity);
            posCount++;
            if (posCount >= 5)
            {
                posYCount++;
                posCount = 0;
            }

        }

        // Setear Info inicial de PW
        if (PowerUpLastSelected.PowerUpName != string.Empty)
        {
            // The saved name may be an evolution; the lookup by base name finds whichever button
            // of that family was created.
            GameObject powerButton = GetBiggerPowerUpGameObjectByName(PowerUpLastSelected.PowerUpName);
            GameObject.Find("PowerUpInformation").GetComponent<UIPowerUpInformationDisplay>().SetPowerUpInfo(powerButton);
            GameObject.Find("PowerUpInformation").GetComponent<UIPowerUpInformationDisplay>().SetPowerUpBuyButton(powerButton);
            GameObject.Find("PowerUpInformation").GetComponent<UIPowerUpInformationDisplay>().SetLevelRequirementText(powerButton);
        }
    }

    #region Power Up Level

    /// <summary>
    /// Buttons are named after their power-up, so the scene is searched by name: first the base
    /// name, then the base name with suffix 2 up to maxPowerUpEvolutionLevel, returning the first
    /// object found, or null when none exists. Example: for "Bolt4", if no "Bolt" or "Bolt2" object
    /// exists but "Bolt3" does, "Bolt3" is returned.
    /// </summary>
    private static GameObject GetBiggerPowerUpGameObjectByName(string powerUpName)
    {
        GameObject powerupGameobject = null;

        if ((powerupGameobject = GameObject.Find(GetBasePowerUpName(powerUpName))) != null)
            return powerupGameobject;

        for (int i = 2; i <= maxPowerUpEvolutionLevel; i++)
        {
            if ((powerupGameobject = GameObject.Find(GetBasePowerUpName(powerUpName)+i.ToString())) != null)
                return powerupGameobject;
        }
        return null;
    }
	
	/// <summary>
	/// Strips a single trailing digit if there is one: "Bolt3" gives "Bolt", "Bolt" is returned as
	/// it is, and "Bolt12" gives "Bolt1". The name must not be empty, because its last character is
	/// read.
	/// </summary>
	public static string GetBasePowerUpName(string powerUpName)
	{
		string basePowerUpName = powerUpName;
        int level = 0;
        if (int.TryParse(powerUpName[powerUpName.Length - 1].ToString(), out level))
        {
            basePowerUpName = powerUpName.Remove(powerUpName.Length - 1);
        }
		return basePowerUpName;
	}

    /// <summary>
    /// Retorna el PU con la evolucion mas grande
    /// </summary>
    private string GetBiggerValue(string powerUpName1, string powerUpName2)
    {
        // Compares only the last digit of each name, and a name without one counts as lower than
        // any that has one. Examples: "Bolt3" against "Bolt2" gives "Bolt3", "Bolt" against
        // "Bolt2" gives "Bolt2", and equal digits give the second name.
        int level1 = 0;
        int level2 = 0;
        if (int.TryParse(powerUpName1[powerUpName1.Length - 1].ToString(), out level1))
        {
            if (int.TryParse(powerUpName2[powerUpName2.Length - 1].ToString(), out level2))
            {
                if (level1 > level2)
                    return powerUpName1;
                else
                    return powerUpName2;
            }
            return powerUpName1;
        }
        return powerUpName2;
    }

    /// <summary>
    /// Builds a label of the levels still needed for each evolution, suffix 2 through
    /// maxPowerUpEvolutionLevel, that exists under PowerUps, is not owned and requires a level
    /// above the player's current one. Entries are joined with a comma: with requirements 4 and 6
    /// the result is " LVL 4, LVL 6", using the translated LVL text, and an empty string means
    /// nothing is pending.
    /// </summary>
    public static string FindPowerUpEvolutionLevels(IEntity powerUpBase)
    {
        string basePowerUpName = GetBasePowerUpName(powerUpBase.Name);

        string labelString = string.Empty;

        IEntity statsAchievem = EntitySystem.FindEntity("Stats").FindChild("PowerUpAchievements");

        for (int i = 2; i < maxPowerUpEvolutionLevel + 1; i++)
        {
            if (EntitySystem.FindEntity("PowerUps").FindChild(basePowerUpName + i.ToString()) != null
                && !(statsAchievem.FindChild(basePowerUpName + i.ToString()).Get<IStat>() != null))
            {
                int requiredLevel = EntitySystem.FindEntity("AchievementsHeroStats").FindChild(basePowerUpName + i.ToString()).FindChild("LevelStat").Get<IRequirement>().MinValue;
                if (EntitySystem.FindEntity("Stats").FindChild("Level").Get<IStat>().Value < requiredLevel)
                {
                    labelString += (labelString == string.Empty ? string.Empty : ",") + " " + TextManager.GetTranslatedText("LVL") + " " + requiredLevel.ToString();
                }
            }
        }
        return labelString;
    }

    #endregion
    
    /// <summary>
    /// Lists owned power-ups, those with an IStat under the PowerUpAchievements stat, keeping one
    /// entry per base name: when a second evolution of the same family appears, GetBiggerValue
    /// keeps the higher one, so owning "Bolt" and "Bolt2" yields only "Bolt2".
    /// </summary>
    private List<string> SetSelectablePowerUps()
    {
        var powerUpList = new List<string>();

        IEntity statsAchievem = EntitySystem.FindEntity("Stats").FindChild("PowerUpAchievements");

        foreach (IEntity pw in EntitySystem.FindEntity("PowerUps").Childs)
        {
            if (statsAchievem.FindChild(pw.Name).Get<IStat>() != null)
            {
                bool listContainsItem = false;

                for (int i = 0; i < powerUpList.Count; i++)
                {
                    if (GetBasePowerUpName(powerUpList[i]) == GetBasePowerUpName(pw.Name))
                    {
                        powerUpList[i] = this.GetBiggerValue(powerUpList[i], pw.Name);
                        listContainsItem = true;
                    }
                }
                if (!listContainsItem)
                    powerUpList.Add(pw.Name);
            }
        }

        return powerUpList;
    }
    /// <summary>
    /// Lists in-app power-ups not yet owned whose level requirement is met, one per base name, with
    /// the highest evolution kept.
    /// </summary>
    private List<string> SetPurchaseablePowerUps()
    {

        var powerUpList = new List<string>();

        IEntity statsPurc = EntitySystem.FindEntity("Stats").FindChild("Purchased");
        IEntity statsAchievem = EntitySystem.FindEntity("Stats").FindChild("PowerUpAchievements");

        foreach (IEntity pw in EntitySystem.FindEntity("PowerUps").Childs)
        {
            if (pw.Get<IPowerUp>().InApp && statsAchievem.FindChild(pw.Name).Get<IStat>() == null) 
            {
                IEntity achievementPowerUps = EntitySystem.FindEntity("AchievementsHeroStats");

                var playerLevel = EntitySystem.FindEntity("Stats").FindChild("Level").Get<IStat>().Value;
                var powerUpReqLevel = achievementPowerUps.FindChild(pw.Name);

                bool achievementReqPassed = false;

                // A power-up with no entry under AchievementsHeroStats is left out; one with an
                // entry but no LevelStat child always passes; otherwise the player's level must be
                // at least MinValue.
                if (powerUpReqLevel != null)
                {
                    if (powerUpReqLevel.FindChild("LevelStat") == null)
                    {
                        achievementReqPassed = true;
                    }
                    else
                    {
                        achievementReqPassed = (powerUpReqLevel.FindChild("LevelStat").Get<IRequirement>().MinValue <= playerLevel);
                    }
                }

                if (achievementReqPassed)
                {
                    bool listContainsItem = false;

                    for (int i = 0; i < powerUpList.Count; i++)
                    {
                        if (GetBasePowerUpName(powerUpList[i]) == GetBasePowerUpName(pw.Name))
                        {
                            powerUpList[i] = this.GetBiggerValue(powerUpList[i], pw.Name);
                            listContainsItem = true;
                        }
                    }
                    if (!listContainsItem)
                        powerUpList.Add(pw.Name);
                }
            }
        }
        return powerUpList;

    }



    /// <summary>
    /// Lists non-in-app power-ups whose own name and base name are both unowned, adding only the
    /// base name and only once per family.
    /// </summary>
    public List<string> SetUnavailablePowerUps()
    {

        var powerUpList = new List<string>();

        IEntity statsAchievem = EntitySystem.FindEntity("Stats").FindChild("PowerUpAchievements");

        foreach (IEntity pw in EntitySystem.FindEntity("PowerUps").Childs)
        {
            if (!pw.Get<IPowerUp>().InApp && statsAchievem.FindChild(pw.Name).Get<IStat>() == null && statsAchievem.FindChild(GetBasePowerUpName(pw.Name)).Get<IStat>() == null) 
            {
                bool listContainsItem = false;

                for (int i = 0; i < powerUpList.Count; i++)
                {
                    if (GetBasePowerUpName(powerUpList[i]) == GetBasePowerUpName(pw.Name))
                    {
                        listContainsItem = true;
                        break;
                    }
                }
                if (!listContainsItem)
                    powerUpList.Add(GetBasePowerUpName(pw.Name));
            }
        }
        return powerUpList;
    }

    /// <summary>
    /// Marks the button of an owned power-up selected if any used slot holds the same base
    /// power-up, and stops at the first such slot.
    /// </summary>
    public void SetSelectedButton(GameObject go, IEntity powerUpEntity)
    {
        GameObject iconGo = go.transform.FindChild("PowerUpIcon").gameObject;

        // Each slot checked before a match resets the button to disabled with a hidden highlight,
        // and a match then sets it, so the outcome depends only on whether any slot matches. With
        // an empty pwUsedList neither branch runs and the icon keeps its prefab state.
        for (int i = 0; i < pwUsedList.Length; i++)
        {
            if ((pwUsedList[i] != string.Empty) && ( GetBasePowerUpName(pwUsedList[i]) == GetBasePowerUpName(powerUpEntity.Name) )
                && EntitySystem.FindEntity("Stats").FindChild("PowerUpAchievements").FindChild(powerUpEntity.Name).Get<IStat>() != null)
            {
                iconGo.renderer.materials[2].color = new Color(1, 1, 1, 0.6f); // ATRIBUTO DE INSPECTOR "Selected"
                iconGo.GetComponent<PowerUpSelectionButtonBehaviourUltra>().powerUpEnabled = true;
                // Rewrites the slot to the exact evolution shown: a slot holding "Bolt" becomes
                // "Bolt2" when the owned button is "Bolt2".
                pwUsedList[i] = powerUpEntity.Name;
                break;
            }
            else
            {
                iconGo.GetComponent<PowerUpSelectionButtonBehaviourUltra>().powerUpEnabled = false;
                iconGo.renderer.materials[2].color = new Color(1, 1, 1, 0); // ATRIBUTO DE INSPECTOR "Selected"
            }
        }
        // The entity is attached to every button, selected or not.
        iconGo.GetComponent<PowerUpSelectionButtonBehaviourUltra>().powerEntity = powerUpEntity;
    }

    /// <summary>
    /// Reloads pwUsedList and shows the first AvailableSlots entries in the objects named
    /// SelectedPowerUp1 onward, so the stored list must hold at least that many entries. A filled
    /// slot gets the power-up icon at full alpha, and an empty string hides the icon with zero
    /// alpha.
    /// </summary>
    public void SetSelectedPowerUpsDisplay() 
    {
        pwUsedList = EntitySystem.FindEntity("Stats").FindChild("PowerUpsUsed").Get<ISelectedPowerUps>().PowerUps;
        int availableSlots = EntitySystem.FindEntity("Stats").FindChild("AvailableSlots").Get<IStat>().Value;

        // Both the counter and its shadow get the same count of selected power-ups against the
        // number of open slots.
        GameObject.Find("PowerUpCounter").GetComponent<PowerUpCounterDisplay>().UpdatePowerUpCounter(PowerUpLogic.GetSelectedPowerUpNumber(), availableSlots);
        GameObject.Find("PowerUpCounterShadow").GetComponent<PowerUpCounterDisplay>().UpdatePowerUpCounter(PowerUpLogic.GetSelectedPowerUpNumber(), availableSlots);

        for (int i = 0; i < availableSlots; i++)
        {
            GameObject go = GameObject.Find("SelectedPowerUp" + (i + 1).ToString());
            if (pwUsedList[i] != string.Empty)
            {
                IEntity powerUpEntity = EntitySystem.FindEntity("PowerUps").FindChild(pwUsedList[i]);
                go.renderer.materials[1].color = new Color(1, 1, 1, 1);
                go.renderer.materials[1].mainTexture = TextureManager.GetTexture("GameScreen/Icons/" + powerUpEntity.Get<IPowerUp>().Icon);
            }
            else
            {
                go.renderer.materials[1].color = new Color(1, 1, 1, 0);
            }

            // Open slots have any buy-slot behaviour switched off.
            if (go.GetComponent<BuySlotButtonBehaviour>() != null)
            {
                go.GetComponent<BuySlotButtonBehaviour>().enabled = false;
            }
        }
    }

    /// <summary>
    /// Marks each slot past the open ones as locked, counting slots from the children of the Slots
    /// object. Example: with 3 open slots and 5 children, SelectedPowerUp4 and SelectedPowerUp5 are
    /// locked.
    /// </summary>
    public void SetBlockedSlotDisplay()
    {
        int availableSlots = EntitySystem.FindEntity("Stats").FindChild("AvailableSlots").Get<IStat>().Value;

        for (int i = availableSlots; i < GameObject.Find("Slots").transform.GetChildCount(); i++)
        {
            GameObject go = GameObject.Find("SelectedPowerUp" + (i + 1).ToString());
            go.renderer.materials[0].mainTexture = TextureManager.GetTexture("SelectionScreen/Icons/LockedSlot"); // Setear lock

            // The renderer's materials are replaced by a two-entry array: the existing first
            // material, now showing the lock, and the slot price material loaded from Resources.
            var mats = new Material[2];

            mats[0] = go.renderer.materials[0];
            mats[1] = (Material)Resources.Load("Textures/ClassicSkin/Common/SelectionScreen/Icons/Materials/SlotPrice");
            go.renderer.materials = mats;

            // The price label is spawned 0.8 units right of the slot, at the text prefab's own
            // depth, and shows the MinValue of the Coins consumable under Upgrades/Slot.
            GameObject txtSlotPrice = (GameObject)Instantiate(textPrefab, new Vector3(go.transform.position.x + 0.8f, go.transform.position.y, textPrefab.transform.position.z), go.transform.rotation);
            txtSlotPrice.GetComponent<TextMesh>().text = EntitySystem.FindEntity("Upgrades").FindChild("Slot").FindChild("Coins").Get<IConsumable>().MinValue.ToString();
        }

    }
}
