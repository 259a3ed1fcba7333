/*
 * Turns a press into a hero attack. The last input position, with z forced to 0, is passed to the
 * power-up manager's DoHeroAttack and then used to turn the hero toward it.
 */
using UnityEngine;

public class PositionDetectionBehaviour : MonoBehaviour
{
	Vector3 clickedPosition;
	
	GameObject gameManagerObject;
	GameObject effectsObject;

    HeroState heroPos;
	
	void Start()
	{
        gameManagerObject = GameObject.Find("Gameplay");
        effectsObject = GameObject.Find("Effects");
        // Gameplay and Hero are looked up once here and reused on every press.
        heroPos = GameObject.Find("Hero").GetComponent<HeroState>();
	}
	
	void OnEnable()
	{
		GetComponent<InputBehaviour>().onDown += OnDown;
	}
	
	void OnDisable()
	{
		GetComponent<InputBehaviour>().onDown -= OnDown;
	}
	
	void OnDown(int i)
	{
		clickedPosition = Camera.mainCamera.GetComponent<InputManager>().GetLastPosition();

		clickedPosition = new Vector3(clickedPosition.x, clickedPosition.y, 0);

        gameManagerObject.GetComponent<InitBrareRixScript>().manager.GetPowerUpManager().DoHeroAttack(clickedPosition);

        heroPos.ChangeHeroPerspective(clickedPosition);
	}
	
	void Update () 
	{

	}
}
