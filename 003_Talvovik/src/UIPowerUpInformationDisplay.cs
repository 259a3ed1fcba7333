/// <summary>
/// Display that show a power's information, including option to buy it and level requirement
/// </summary>

using UnityEngine;

/// <summary>
/// Mirrors the state stored on a UIPowerUpSelectionUltraDisplay into the shared information panel;
/// it reads the fields only and never recomputes them.
/// </summary>
public class UIPowerUpInformationDisplay : MonoBehaviour 
{
	// The requirement label's place in the scene, for a power with no buy button beside it.
	Vector3 levelRequirementPosition;

	void Awake () {
		levelRequirementPosition = transform.FindChild("LevelRequirementText").transform.localPosition;
	}

	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start () {
		
	}
	
	/// <summary>
	/// Sets the power up information, including text of its buff
	/// </summary>
	/// <param name='go'>
	/// Power up: (Go) power up gameObject
	/// </param>
	public void SetPowerUpInfo(GameObject go)
	{
		// Both stat columns are joined into a single text block on this panel.
		transform.FindChild("TextLeft").GetComponent<TextMesh>().text = go.GetComponent<UIPowerUpSelectionUltraDisplay>().leftText + go.GetComponent<UIPowerUpSelectionUltraDisplay>().rightText;
		transform.FindChild("TextTitle").GetComponent<TextMesh>().text = go.GetComponent<UIPowerUpSelectionUltraDisplay>().titleText;
		transform.FindChild("TextDown").GetComponent<TextMesh>().text = go.GetComponent<UIPowerUpSelectionUltraDisplay>().evolutionText;
		// The back copy gets the same text, so the two layers must stay in step.
		transform.FindChild("TextDownBack").GetComponent<TextMesh>().text = go.GetComponent<UIPowerUpSelectionUltraDisplay>().evolutionText;
		transform.FindChild("CurrentPowerUp").renderer.materials[1].mainTexture = TextureManager.GetTexture("GameScreen/Icons/" + go.GetComponent<UIPowerUpSelectionUltraDisplay>().powerEntity.Get<BrareRix.Components.IPowerUp>().Icon);
		// Hidden here by default; SetLevelRequirementText shows it again only when the power is
		// both blocked and purchasable.
		transform.FindChild("BuyNowText").gameObject.SetActiveRecursively(false);
	}
	
	/// <summary>
	/// Sets the power up buy button text and behavior
	/// </summary>
	/// <param name='go'>
	/// Go: power up gameObject
	/// </param>
	public void SetPowerUpBuyButton(GameObject go)
	{
		// The price comes from minValue, which SetPowerUpPurchaseOption fills in only when
		// purchasable, so it has to run before this.
		if (go.GetComponent<UIPowerUpSelectionUltraDisplay>().isPurchaseable)
		{
			transform.FindChild("BuyButton").gameObject.SetActiveRecursively(true);
			transform.FindChild("BuyButton").GetComponent<PowerUpBuyButtonBehaviour>().powerEntity = go.GetComponent<UIPowerUpSelectionUltraDisplay>().powerEntity;
			transform.FindChild("BuyButton/BuyText").GetComponent<TextMesh>().text = go.GetComponent<UIPowerUpSelectionUltraDisplay>().minValue.ToString();
			transform.FindChild("BuyButton/BuyTextShadow").GetComponent<TextMesh>().text = go.GetComponent<UIPowerUpSelectionUltraDisplay>().minValue.ToString();
			
			if (!go.GetComponent<UIPowerUpSelectionUltraDisplay>().isBlocked)
			{
				// Full-size button layout used when no level requirement line has to share the
				// space.
				transform.FindChild("BuyButton").transform.localPosition = new Vector3(2.47f, -0.26f, -5.28f);
				transform.FindChild("BuyButton").transform.localScale = new Vector3(28f, 45f, 1f);
				transform.FindChild("BuyNowText").gameObject.SetActiveRecursively(false);
			}
		}
		else
		{
			transform.FindChild("BuyButton").gameObject.SetActiveRecursively(false);
		}
	}
	
	/// <summary>
	/// Sets the level requirement text.
	/// </summary>
	/// <param name='go'>
	/// Go: power up gameObject
	/// </param>
	public void SetLevelRequirementText(GameObject go)
	{
		// requirementLevel is shown plus one, so a stored 4 reads as Level 5.
		if (go.GetComponent<UIPowerUpSelectionUltraDisplay>().isBlocked)
		{
			transform.FindChild("LevelRequirementText").gameObject.SetActiveRecursively(true);
			if (go.GetComponent<UIPowerUpSelectionUltraDisplay>().isPurchaseable)
			{
				// When blocked but purchasable, the requirement label moves up and the buy button
				// shrinks and drops down to make room for both.
				transform.FindChild("LevelRequirementText").transform.localPosition = new Vector3(2.17f, 3.52f, 0f);
				transform.FindChild("BuyButton").transform.localPosition = new Vector3(2.47f, -2.615f, -5.28f);
				transform.FindChild("BuyButton").transform.localScale = new Vector3(21.53f, 34.6f, 1f);
				transform.FindChild("BuyNowText").gameObject.SetActiveRecursively(true);
				transform.FindChild("LevelRequirementText").GetComponent<TextMesh>().text = TextManager.GetTranslatedText("Level") + " " + (go.GetComponent<UIPowerUpSelectionUltraDisplay>().requirementLevel + 1).ToString();
			}
			else
			{
				// Without a buy button the label splits across two lines to fit the slot.
				transform.FindChild("LevelRequirementText").transform.localPosition = levelRequirementPosition;
				transform.FindChild("LevelRequirementText").GetComponent<TextMesh>().text = TextManager.GetTranslatedText("Level") + "\n" + (go.GetComponent<UIPowerUpSelectionUltraDisplay>().requirementLevel + 1).ToString();
			}
		}
		else
		{
			transform.FindChild("LevelRequirementText").gameObject.SetActiveRecursively(false);
		}
	}
}
