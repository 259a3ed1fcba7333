/*
 * Shows the "selected/total" power-up count in the TextMesh. With 2 selected and 3 slots in the
 * AvailableSlots stat, it reads "2/3". Calling UpdatePowerUpCounter refreshes the text.
 */
using UnityEngine;
using BrareRix.Systems;
using Talvovik.EntitySystem;
using Talvovik.Mechanics;

public class PowerUpCounterDisplay : MonoBehaviour {

	// Use this for initialization
	void Start () {
		int totalPowerUps = EntitySystem.FindEntity("Stats").FindChild("AvailableSlots").Get<IStat>().Value;
		UpdatePowerUpCounter(PowerUpLogic.GetSelectedPowerUpNumber(), totalPowerUps);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void UpdatePowerUpCounter(int number, int totalNumber)
	{
		GetComponent<TextMesh>().text = number.ToString()+ "/" + totalNumber.ToString();
	}
}
