/*
 * A tappable pickup that destroys itself after maxTime seconds and starts blinking once
 * dissapearTime has passed. Pressing it calls PickDrop, which adds coinValue coins to the hero,
 * but only if the object's name contains "Coin". It also plays a sound. Releasing it destroys the
 * object. Input handlers are attached in OnEnable and removed in OnDisable.
 */
using UnityEngine;
using BrareRix.Classes;

public class PickDropBehaviour : MonoBehaviour {
	
	public int coinValue = 1;
	public float timer;
	public float winkTimer;
	public bool wink;
	public float maxTime = 6f;
	public float dissapearTime = 4f;
	
	private Hero hero;
	
	// Use this for initialization
	void Start () {
		winkTimer =	timer = 0;
		wink = false;
		Destroy(gameObject, maxTime);
		
	}
	
	void OnEnable()
	{
		GetComponent<InputBehaviour>().onDown += OnDown;
		GetComponent<InputBehaviour>().onUp += OnUp;
	}
	
	void OnDisable()
	{
		GetComponent<InputBehaviour>().onDown -= OnDown;
		GetComponent<InputBehaviour>().onUp -= OnUp;
	}
	
	
	// Update is called once per frame
	void Update () {
		// this makes the rewards blink before they disappear
		if (wink) {
			if(gameObject.GetComponent<MeshRenderer>().enabled)
			{
				winkTimer += Time.deltaTime;
			}
			else
			{
				winkTimer -= Time.deltaTime;
			}
				
			// Blink cycle: while visible, winkTimer rises past 0.15 s and the mesh hides. While
			// hidden, the timer falls below 0 and the mesh shows again, so each phase lasts about
			// 0.15 s.
			if(winkTimer > 0.15f)
			{
				gameObject.GetComponent<MeshRenderer>().enabled = false;
			}
			
			if(winkTimer < 0f)
			{
				gameObject.GetComponent<MeshRenderer>().enabled = true;
			}
		}
		
		if (timer < dissapearTime) 
		{
			timer += Time.deltaTime;
		}
		else
		{
			wink = true;
		}
	}
	
	public void OnDown(int i)
	{
		PickDrop();
		GetComponent<SoundPlayer>().PlayOneSound();
	}
	
	public void OnUp(int i)
	{
		Destroy(gameObject);
	}
	
	public void PickDrop() 
	{
		hero = GameObject.Find("Gameplay").GetComponent<InitBrareRixScript>().manager.GetHero();
		
		if(gameObject.name.Contains("Coin"))
		{
			hero.ChangeCoins(coinValue);
		}
	}
}
