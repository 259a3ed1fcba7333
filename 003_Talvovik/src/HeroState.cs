/*
 * Picks the hero's sprite texture from the direction it faces and whether it was recently hit.
 * ChangeHeroPerspective turns the direction to a target point into one of eight texture names, and
 * OnHeroTakesDamage switches to that name's "Damaged" variant and starts a countdown. Update runs
 * the countdown down and then restores the normal texture. heroPosition is shared, so both
 * textures follow the current direction.
 */
using UnityEngine;

public class HeroState : MonoBehaviour {
	
	public string heroPosition = "heroeFront";
	public float maxCountDown = 1.5f;
	
	private bool damaged;
	private float countDown;
	
	// Use this for initialization
	void Start () {
		countDown = maxCountDown;
	}
	
	// Update is called once per frame
	void Update () {
		if(damaged)
		{
			countDown -= Time.deltaTime;
			if(countDown <= 0)
			{
				renderer.material.mainTexture = TextureManager.GetTexture("GameScreen/Characters/Heroe/"+heroPosition);
				damaged = false;
				countDown = maxCountDown;
			}
		}
	}
	
	public void ChangeHeroPerspective(Vector3 position)
	{
		Vector3 vectordif = position - transform.position;
		vectordif.z = 0.0f; //el vector que nos importa solo es hasta el eje XY
		// Vector3.Angle returns 0 to 180 degrees from +X and has no sign, so vectordif.y decides
		// back (above) versus front (below). For example, a target straight above gives 90
		// degrees, which selects heroeBack.
		float angle = Vector3.Angle(new Vector3(10.0f,0.0f,0.0f),vectordif); //Positive values
		
		if( angle <= 30.0f){
			
			heroPosition = "heroeRight";
			
		}else if( angle > 150.0f){
			
			heroPosition = "heroeLeft";
			
		}else if( vectordif.y > 0.0f) //Back
		{
			if(angle <= 60.0f){
				
				heroPosition = "heroeDBackRight";
				
			}else if( angle >= 120.0f){
				
				heroPosition = "heroeDBackLeft";
				
			}else {
				
				heroPosition = "heroeBack";
				
			}
			
		}else{ //Front
			
			if( angle <= 60.0f){
				
				heroPosition = "heroeDFrontRight";
				
			}else if(angle >= 120.0f){
				
				heroPosition = "heroeDFrontLeft";
				
			}else{
				
				heroPosition = "heroeFront";
				
			}
			
		}
		
		if(damaged){
			renderer.material.mainTexture = TextureManager.GetTexture("GameScreen/Characters/Heroe/"+heroPosition+"Damaged");
		} 
		else{
			renderer.material.mainTexture = TextureManager.GetTexture("GameScreen/Characters/Heroe/"+heroPosition);
		}
	}
	
	public void ResetHero()
	{
		damaged = false;
		renderer.material.mainTexture = TextureManager.GetTexture("GameScreen/Characters/Heroe/heroeFront");
	}
	
	public void OnHeroTakesDamage(int damage)
	{
		GetComponent<SoundPlayer>().PlaySound();
		damaged = true;
		// Each hit restarts the full countdown, so repeated hits extend the damaged look.
		countDown = maxCountDown;
		renderer.material.mainTexture = TextureManager.GetTexture("GameScreen/Characters/Heroe/"+heroPosition+"Damaged");
	}
}
