/*
 * Fills a power-up card on the selection screen from a power-up entity. SetPowerUp sets the icon,
 * swaps in a rendered title texture when a translated one exists, and splits the child
 * characteristics across two text columns. It then appends a reload line and, for a nonzero
 * duration, a duration line. GetCharacteristicText turns one child entity into a translated name
 * and value line.
 */
using BrareRix.Components;
using UnityEngine;

public class UIPowerUpSelectionDisplay : MonoBehaviour 
{

    // Use this for initialization
    void Start () 
    {
    }
	
	void Update () 
    {
        
	}
	
	public void SetPowerUp(Talvovik.EntitySystem.IEntity powerUpEntity)
	{
		TextMesh textLeft = transform.FindChild("TextLeft").GetComponent<TextMesh>();
		TextMesh textRight = transform.FindChild("TextRight").GetComponent<TextMesh>();
		// Both columns are cleared first, because everything below appends with +=.
		textLeft.text = string.Empty;
		textRight.text = string.Empty;
        transform.FindChild("PowerUpIcon").renderer.materials[1].mainTexture = TextureManager.GetTexture("GameScreen/Icons/" + powerUpEntity.Get<IPowerUp>().Icon);
		//poner el texto de power up

        if (TextureManager.GetTranslatedTexture("SelectionScreen/RenderedTexts/PowerupScreen" + powerUpEntity.Get<IPowerUp>().Name) != null)
		{					
			// Runs only when a translated title texture is found; otherwise the title keeps the
			// texture it already had.
			transform.FindChild("PowerUpTitle").renderer.material.mainTexture = TextureManager.GetTranslatedTexture("SelectionScreen/RenderedTexts/PowerupScreen" + powerUpEntity.Get<IPowerUp>().Name);
		}

        int i = 0;
        foreach (Talvovik.EntitySystem.IEntity powerUpCharacteristic in powerUpEntity.Childs)
        {
            // Children alternate between the columns. With five children, numbers 0, 2 and 4 go
            // left and 1 and 3 go right.
            if (i % 2 == 0)
            {
                textLeft.text += GetCharacteristicText(powerUpCharacteristic);
            }
            else
            {
                textRight.text += GetCharacteristicText(powerUpCharacteristic);
            }
            i++;
        }
        textLeft.text += TextManager.GetTranslatedText("Reload") + " =" + powerUpEntity.Get<IPowerUp>().Cooldown.ToString() + "\n";
        // The duration line is left out when Duration is exactly 0.
        if(powerUpEntity.Get<IPowerUp>().Duration != 0.0)
            textRight.text += TextManager.GetTranslatedText("Duration") + " =" + powerUpEntity.Get<IPowerUp>().Duration.ToString() + "\n";
	}
	
	/// <summary>
	/// Checks run in a fixed order: the name "RadiusFactor" first, then any IEffectFactor, and
	/// otherwise IEffectInc.
	/// </summary>
	public static string GetCharacteristicText(Talvovik.EntitySystem.IEntity powerUpCharacteristic)
	{
        if (powerUpCharacteristic.Name == "RadiusFactor")
        {
            // The factor is multiplied by 4 and rounded. A factor of 1.3 gives 5.2, which shows as
            // "=5".
            return TextManager.GetTranslatedText(powerUpCharacteristic.Name) + " =" + Mathf.Round(((float)powerUpCharacteristic.Get<IEffectFactor>().Factor) * 4) + "\n";
        }

        if (powerUpCharacteristic.Get<IEffectFactor>() != null)
        {
            // Format "###0.##" keeps at most two decimals and drops trailing zeros: 1.256 shows as
            // "1.26" and 2.0 as "2".
            return TextManager.GetTranslatedText(powerUpCharacteristic.Name) + " =" + powerUpCharacteristic.Get<IEffectFactor>().Factor.ToString("###0.##") + "\n";
        }
		
		// Only a strictly positive Inc gets "+". Any other value is shown as "-" followed by its
		// absolute value, so -3 shows as " -3" and 0 as " -0".
		if (powerUpCharacteristic.Get<IEffectInc>().Inc > 0)
        {
            return TextManager.GetTranslatedText(powerUpCharacteristic.Name) + " +" + powerUpCharacteristic.Get<IEffectInc>().Inc + "\n";
        }
		else
		{
            return TextManager.GetTranslatedText(powerUpCharacteristic.Name) + " -" + Mathf.Abs(powerUpCharacteristic.Get<IEffectInc>().Inc) + "\n";
		}
	}
}
