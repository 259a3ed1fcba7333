/*
 * At start, fills the main menu from the Stats entity. It sets the logo, background and skull
 * textures. The play button shows the next stage number and translated labels, and the coin and
 * kill counters get their stats. It hides the pro button once the game is purchased, then sets the
 * sound button and the music from the SFXEnabled and MusicEnabled stats. Each value is written
 * twice, to a text and to its back or shadow copy, so that both layers match.
 */
using UnityEngine;
using Talvovik.EntitySystem;
using Talvovik.Mechanics;

public class MainStageScreen : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
		GameObject.Find("Title").renderer.material.mainTexture = 
			TextureManager.GetTexture("MainScreen/Scenario/mainlogo");
		GameObject.Find("MainStageScreen").renderer.material.mainTexture = 
			TextureManager.GetTexture("MainScreen/Scenario/mainbg");
		GameObject.Find("KillsImage").renderer.material.mainTexture = 
			TextureManager.GetTexture("MainScreen/Icons/mainIconUISkull");
		
		Transform playButton = GameObject.Find("PlayButton").transform;
		// Example: a Level stat of 4 shows stage 5 on both the front and back counters.
		playButton.FindChild("StageText").GetComponent<UICounter>().Value = 
			EntitySystem.FindEntity("Stats").FindChild("Level").Get<IStat>().Value + 1;
		playButton.FindChild("LevelText").GetComponent<TextMesh>().text = 
			TextManager.GetTranslatedText("LVL");
		playButton.FindChild("PlayText").GetComponent<TextMesh>().text = 
			TextManager.GetTranslatedText("Play");
		playButton.FindChild("StageTextBack").GetComponent<UICounter>().Value = 
			EntitySystem.FindEntity("Stats").FindChild("Level").Get<IStat>().Value + 1;
		playButton.FindChild("LevelTextBack").GetComponent<TextMesh>().text = 
			TextManager.GetTranslatedText("LVL");
		playButton.FindChild("PlayTextBack").GetComponent<TextMesh>().text = 
			TextManager.GetTranslatedText("Play");
		
		GameObject.Find("Coins").transform.FindChild("CoinsText").GetComponent<UICounter>().Value = 
			EntitySystem.FindEntity("Stats").FindChild("Coins").Get<IStat>().Value;
		GameObject.Find("Coins").transform.FindChild("CoinsTextShadow").GetComponent<UICounter>().Value = 
			EntitySystem.FindEntity("Stats").FindChild("Coins").Get<IStat>().Value;
		GameObject.Find("Kills").transform.FindChild("KillsText").GetComponent<UICounter>().Value = 
			EntitySystem.FindEntity("Stats").FindChild("Kills").Get<IStat>().Value;
		GameObject.Find("Kills").transform.FindChild("KillsTextShadow").GetComponent<UICounter>().Value = 
			EntitySystem.FindEntity("Stats").FindChild("Kills").Get<IStat>().Value;
		// The null check means a scene without a ProButton still loads. The button is hidden only
		// when Purchased equals 1.
		if(EntitySystem.FindEntity("Stats").FindChild("Purchased").Get<IStat>().Value == 1 &&
			GameObject.Find("ProButton") != null)
			GameObject.Find("ProButton").SetActiveRecursively(false);
		if(EntitySystem.FindEntity("Stats").FindChild("SFXEnabled").Get<IStat>().Value == 1)
			GameObject.Find("MusicButton").GetComponent<MusicOptionButtonBehaviour>().EnableFX(true);
		else
			GameObject.Find("MusicButton").GetComponent<MusicOptionButtonBehaviour>().EnableFX(false);
		// Only the disabled case reaches MusicManager. When the stat is 1, only the button display
		// changes and the music is left as the manager has it.
		if(EntitySystem.FindEntity("Stats").FindChild("MusicEnabled").Get<IStat>().Value == 1)
			GameObject.Find("MusicButton").GetComponent<MusicOptionButtonBehaviour>().EnableDisplay(true);
		else
		{
			GameObject.Find("PersistentObject").GetComponent<MusicManager>().EnableMusic(false);
			GameObject.Find("MusicButton").GetComponent<MusicOptionButtonBehaviour>().EnableDisplay(false);
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
