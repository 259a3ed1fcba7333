using UnityEngine;
using BrareRix;
using Talvovik.EntitySystem;
using Talvovik.Mechanics;
using BrareRix.Systems;

/// <summary>
/// Selection toggle that acts only on unlocked power-ups and, on every press, shows this power-up's
/// details in the information panel.
/// </summary>
public class PowerUpSelectionButtonBehaviourUltra : MonoBehaviour
{
    //button needs to have a power up achievement stat to display it's
    //sprites (locked, unlocked no level,...) and to act accordingly
    private IEntity pwAchievements;

    public IEntity powerEntity;
    public bool powerUpEnabled;

    void OnEnable ()
    {
        GetComponent<InputBehaviour>().onDown += OnDown;
    }
    void OnDisable() {
        GetComponent<InputBehaviour>().onDown -= OnDown;
    }
    void Start ()
    {
        // Looked up in Start, so a press arriving before Start would find this field null.
        pwAchievements = EntitySystem.FindEntity("Stats").FindChild("PowerUpAchievements");
    }
	
	public void OnDown(int i)
	{
        //we check is pwUpAchievement exists, which is a suficient condition to imply that
        //the powerup is unlocked(since we won't delete it)
        if ( pwAchievements.FindChild(powerEntity.Name).Get<IStat>() != null)
        {
		    GetComponent<SoundPlayer>().PlayOneSound();

            if (powerUpEnabled)
            {
                PowerUpLogic.RemovePowerUpFromSelected(powerEntity);
                powerUpEnabled = false;
                // Material slot 2 is used as a highlight overlay: alpha 0 hides it, 0.6 shows the
                // selection.
                renderer.materials[2].color = new Color(1,1,1,0.0f);
            }
            else if (PowerUpLogic.isAnySlotFree())
            {
                PowerUpLogic.AddPowerUpToSelected(powerEntity);
                powerUpEnabled = true;
                renderer.materials[2].color = new Color(1,1,1,0.6f);
            }
        }

        // These updates run even when the power-up is locked, so a locked entry still shows its
        // details and buy button.
        GameObject.Find("PowerUpWindowManager").GetComponent<PowerUpsListDisplay>().SetSelectedPowerUpsDisplay();

        GameObject.Find("PowerUpInformation").GetComponent<UIPowerUpInformationDisplay>().SetPowerUpInfo(transform.parent.gameObject);
        GameObject.Find("PowerUpInformation").GetComponent<UIPowerUpInformationDisplay>().SetPowerUpBuyButton(transform.parent.gameObject);
        GameObject.Find("PowerUpInformation").GetComponent<UIPowerUpInformationDisplay>().SetLevelRequirementText(transform.parent.gameObject);
        // Remembers the row that was pressed last by its object name.
        PowerUpLastSelected.PowerUpName = transform.parent.gameObject.name;

	}
	
	public void OnUp(int i){

	}
	// Update is called once per frame
	void Update ()
	{
	}
    
}
