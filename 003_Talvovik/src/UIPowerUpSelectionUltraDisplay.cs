/*
 * Holds one power-up's display data on its own GameObject and pushes it to the shared
 * "PowerUpInformation" panel. That data is the column texts, title, evolution text, purchase state
 * and level lock. SetPowerUp resets every field, builds the texts and calls the panel's
 * SetPowerUpInfo. SetPowerUpPurchaseOption and SetLevelRequirementField each update one state and
 * call the matching panel method, which reads these public fields back from this GameObject. Both
 * read powerEntity, so SetPowerUp has to be called before either of them.
 */
using UnityEngine;
using BrareRix.Components;
using Talvovik.EntitySystem;

public class UIPowerUpSelectionUltraDisplay : MonoBehaviour 
{
	/// <summary>
	/// Set by SetPowerUp; the other setters use its Name to look up cost and level requirement.
	/// </summary>
	public IEntity powerEntity;
	
	//the text shown at the left column
	public string leftText;
	//the text shown at the right column
	public string rightText;
	//title of the power
	public string titleText;
	//text shown when the power is evolvable
	public string evolutionText;
	
	//say if a power can be purchased
	public bool isPurchaseable;
	//checks if a power is blocked by its level
	public bool isBlocked;
	//cost of the power's buy
	public int minValue;
	//level requirement for buying it
	public int requirementLevel;

	public void SetPowerUp(IEntity powerUpEntity)
	{
		this.powerEntity = powerUpEntity;
		// The reset keeps values from a previously shown power-up from carrying over. Purchase
		// state and level lock go back to false until their setters are called again.
		leftText = string.Empty;
		rightText = string.Empty;
		titleText = string.Empty;
		isPurchaseable = false;
		minValue = 0;
		evolutionText = string.Empty;
		requirementLevel = 0;
		isBlocked = false;
		
		transform.FindChild("PowerUpIcon").renderer.materials[1].mainTexture = TextureManager.GetTexture("GameScreen/Icons/" + powerUpEntity.Get<IPowerUp>().Icon);
		//poner el texto de power up

        int i = 0;
		// The title is translated text here, not a rendered texture.
		titleText = TextManager.GetTranslatedText(powerUpEntity.Name);
        foreach (IEntity powerUpCharacteristic in powerUpEntity.Childs)
        {
            if (i % 2 == 0)
            {
                leftText += GetCharacteristicText(powerUpCharacteristic);
            }
            else
            {
                rightText += GetCharacteristicText(powerUpCharacteristic);
            }
            i++;
        }
        leftText += TextManager.GetTranslatedText("Reload") + " =" + powerUpEntity.Get<IPowerUp>().Cooldown.ToString() + "\n";
        if(powerUpEntity.Get<IPowerUp>().Duration != 0.0)
            rightText += TextManager.GetTranslatedText("Duration") + " =" + powerUpEntity.Get<IPowerUp>().Duration.ToString() + "\n";
		// evolutionText was just reset to empty, so this append sets it outright.
		evolutionText += GetEvolutionText(powerUpEntity);
		
		// The panel is refreshed straight away; its SetPowerUpInfo also hides the "BuyNowText"
		// object.
		GameObject.Find("PowerUpInformation").GetComponent<UIPowerUpInformationDisplay>().SetPowerUpInfo(gameObject);		
	}
	
	public static string GetCharacteristicText(IEntity powerUpCharacteristic)
	{
		if(powerUpCharacteristic.Name == "RadiusFactor")
		{
			return TextManager.GetTranslatedText(powerUpCharacteristic.Name) + " =" + Mathf.Round(((float)powerUpCharacteristic.Get<IEffectFactor>().Factor) * 4) + "\n";
		}
        // These two children give an empty string but still take their turn in the column
        // alternation. With children A, Coins and B, A and B both land in the left column.
        if (powerUpCharacteristic.Name == "Coins" || powerUpCharacteristic.Name == "PowerUpReward")
        {
            return string.Empty;
        }
		if(powerUpCharacteristic.Get<IEffectFactor>() != null)
		{
            return TextManager.GetTranslatedText(powerUpCharacteristic.Name) + " =" + powerUpCharacteristic.Get<IEffectFactor>().Factor.ToString("###0.##") + "\n";
		}
		
		if(powerUpCharacteristic.Get<IEffectInc>().Inc > 0)
		{
            return TextManager.GetTranslatedText(powerUpCharacteristic.Name) + " +" + powerUpCharacteristic.Get<IEffectInc>().Inc + "\n";
		}
		else
		{
            return TextManager.GetTranslatedText(powerUpCharacteristic.Name) + " -" + Mathf.Abs(powerUpCharacteristic.Get<IEffectInc>().Inc) + "\n";
		}
	}
	
	public static string GetEvolutionText(IEntity powerUpToEvolve)
	{
		// A "ImprovesAtLevel" prefix is added only when some level text was found; otherwise the
		// empty string is returned as is.
		string displayText = PowerUpsListDisplay.FindPowerUpEvolutionLevels(powerUpToEvolve);
		if(displayText != string.Empty)
		{
			return TextManager.GetTranslatedText("ImprovesAtLevel") + displayText;
		}
		else
		{
			return displayText;
		}
	}
	
	public void SetPowerUpPurchaseOption(bool purchaseable)
	{
		isPurchaseable = purchaseable;
		if (isPurchaseable)
		{
			// The cost is the MinValue of the "Coins" child of the base power-up in the "PowerUps"
			// entity tree. When purchaseable is false, minValue keeps whatever value it already
			// had.
			minValue = Talvovik.EntitySystem.EntitySystem.FindEntity("PowerUps").FindChild(PowerUpsListDisplay.GetBasePowerUpName(powerEntity.Name)).FindChild("Coins").Get<Talvovik.Mechanics.IConsumable>().MinValue;
		}
		
		GameObject.Find("PowerUpInformation").GetComponent<UIPowerUpInformationDisplay>().SetPowerUpBuyButton(gameObject);
	}
	
	public void SetLevelRequirementField(bool blocked)
	{
		isBlocked = blocked;
		if (isBlocked)
		{
			// Stores the raw MinValue of the power-up's "LevelStat" requirement. The panel shows
			// it plus one, so a MinValue of 4 appears as "Level 5".
			requirementLevel = Talvovik.EntitySystem.EntitySystem.FindEntity("AchievementsHeroStats").FindChild(powerEntity.Name).FindChild("LevelStat").Get<Talvovik.Mechanics.IRequirement>().MinValue;
		}
		
		GameObject.Find("PowerUpInformation").GetComponent<UIPowerUpInformationDisplay>().SetLevelRequirementText(gameObject);
	}
}
