/*
 * Pairs the power-up button objects with the gameplay manager's power-ups and keeps their cooldown
 * graphics current. Init gives button i power-up i. It also builds name-to-number and
 * number-to-name maps, in which the power-ups take 1 to n and "Base" takes 0, and passes them to
 * the "Effects" display. Update hands each power-up's cooldown to its button.
 */
using UnityEngine;
using BrareRix.Classes;

public class UIPowerUpManager
{
	private GameObject[] powerUpObjects;
	private GameObject gameplay;
	public int powerUpsNumber;
    private PowerUp[] powerUps;
    private int powerUpSlots;

	public void Init(GameObject[] gameObject)
	{		
        gameplay = GameObject.Find("Gameplay");
        powerUpObjects = gameObject;
        powerUpsNumber = powerUpObjects.GetLength(0);

        // Indexed in the same order as powerUpObjects, so this array needs at least powerUpsNumber
        // entries.
        powerUps = gameplay.GetComponent<InitBrareRixScript>().manager.GetPowerUpManager().GetPowerUps();
        System.Collections.Generic.Dictionary<string, int> nametoNumber = new System.Collections.Generic.Dictionary<string, int>();
        System.Collections.Generic.Dictionary<int, string> numbertoName = new System.Collections.Generic.Dictionary<int, string>();
		for (int i = 0; i < powerUpsNumber; i++)
		{
            powerUpObjects[i].GetComponent<PowerUpButtonBehaviour>().SetPowerUp(powerUps[i]);
            nametoNumber[powerUps[i].name] = i + 1;
            numbertoName[i + 1] = powerUps[i].name;
		}
        // Number 0 is reserved for "Base", which is why the power-ups above are numbered from i +
        // 1.
        nametoNumber["Base"] = 0;
        numbertoName[0] = "Base";
        GameObject.Find("Effects").GetComponent<UIEffectsDisplay>().Init(powerUpsNumber, 3, nametoNumber, numbertoName);
	}
	
	public void Update()
	{
		for (int i = 0; i < powerUpsNumber; i++)
		{
            powerUpObjects[i].GetComponent<PowerUpButtonBehaviour>().SetPowerUpButtonGraphics(powerUps[i].cooldown);
		}
	}
}
