/*
 * Toggles one power-up in or out of the selection on each click, and after every click redraws the
 * selected-count display. powerUpEnabled mirrors whether the power-up is selected, so it must
 * start in step with PowerUpLogic.
 */
using UnityEngine;
using BrareRix;
using Talvovik.EntitySystem;
using Talvovik.Mechanics;
using BrareRix.Systems;

public class PowerUpSelectionButtonBehaviour : MonoBehaviour
{
    public IEntity powerEntity;
    public bool powerUpEnabled;

    void OnEnable ()
    {
        GetComponent<InputBehaviour>().onClick += OnClick;
    }
    void OnDisable() {
        GetComponent<InputBehaviour>().onClick -= OnClick;
    }
    void Start ()
    {
    }
	
	public void OnClick(int i)
	{
		GetComponent<SoundPlayer>().PlayOneSound();

        // A selected power-up is always removed, but an unselected one is added only when
        // PowerUpLogic reports a free slot. Otherwise the click changes nothing except the sound.
        if (powerUpEnabled)
        {
            PowerUpLogic.RemovePowerUpFromSelected(powerEntity);
            powerUpEnabled = false;
            renderer.material.mainTexture = TextureManager.GetTexture("SelectionScreen/Buttons/PowerupIconUntick");
        }
        else if (PowerUpLogic.isAnySlotFree())
        {
            PowerUpLogic.AddPowerUpToSelected(powerEntity);
            powerUpEnabled = true;
            renderer.material.mainTexture = TextureManager.GetTexture("SelectionScreen/Buttons/PowerupIconTick");
        }

        // Both the counter and its shadow get the same selected count and AvailableSlots value,
        // even when nothing changed.
        int availableSlots = EntitySystem.FindEntity("Stats").FindChild("AvailableSlots").Get<IStat>().Value;
        GameObject.Find("PowerUpCounter").GetComponent<PowerUpCounterDisplay>().UpdatePowerUpCounter(PowerUpLogic.GetSelectedPowerUpNumber(), availableSlots);
        GameObject.Find("PowerUpCounterShadow").GetComponent<PowerUpCounterDisplay>().UpdatePowerUpCounter(PowerUpLogic.GetSelectedPowerUpNumber(), availableSlots);
	}
	
	public void OnUp(int i){
	}
	// Update is called once per frame
	void Update ()
	{
	}
    
}
