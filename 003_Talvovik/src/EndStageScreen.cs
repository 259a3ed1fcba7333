/*
 * At start, reads the stage result stored on StagePlay and builds the end-of-stage screen. On a
 * win it layers three textures (the current stage's background, its front map or an empty
 * fallback, and the quest-completed overlay), shows the win button, fills the level, kill and coin
 * texts and registers an analytics event. On a loss it shows the lose button. Any other result
 * leaves the screen as it is.
 */
using UnityEngine;
using BrareRix.Systems;

public class EndStageScreen : MonoBehaviour {
	
	public GameObject winButton, loseButton;
	
	void Start () {
		if(StagePlay.gameResult == StagePlay.GAME_RESULTS.WIN)
		{
			renderer.materials[0].mainTexture = TextureManager.GetTexture("GameScreen/Scenario/"+GameObject.Find("PersistentObject").GetComponent<SceneManager>().GetCurrentStage().backgroundMap);
			// The front map texture is looked up twice; when the texture manager returns null for
			// that name, the playbg-empty texture fills the second material slot instead.
			if(TextureManager.GetTexture("GameScreen/Scenario/"+StagePlay.GetStageManager().GetFrontMap()) != null)
			{
				renderer.materials[1].mainTexture = TextureManager.GetTexture("GameScreen/Scenario/"+StagePlay.GetStageManager().GetFrontMap());
			}
			else
			{
				renderer.materials[1].mainTexture = TextureManager.GetTexture("GameScreen/Scenario/playbg-empty");
			}
			renderer.materials[2].mainTexture = TextureManager.GetTexture("EndScreen/QuestCompleted/Scenario/questCompletedbg");
			winButton.SetActiveRecursively(true);
			
			// The same text goes to the label and to its shadow copy so that both layers match.
			GameObject.Find ("LevelCompleted").GetComponent<TextMesh>().text = TextManager.GetTranslatedText("Level") + " "+
				StateLogic.stats.lastLeveL.ToString()+TextManager.GetTranslatedText("LevelCompleted");
			GameObject.Find ("LevelCompletedShadow").GetComponent<TextMesh>().text = TextManager.GetTranslatedText("Level")+ " "+
				StateLogic.stats.lastLeveL.ToString()+TextManager.GetTranslatedText("LevelCompleted");
			GameObject.Find ("KillsText").GetComponent<TextMesh>().text = StagePlay.GetStageManager().GetHero().GetKills().ToString();
			GameObject.Find ("CoinsText").GetComponent<TextMesh>().text = StagePlay.GetStageManager().GetHero().GetStageEarnedCoins().ToString();
			AnalyticsManager.RegisterEvent("WinLevel"+StateLogic.stats.lastLeveL.ToString());
		}
		else if(StagePlay.gameResult == StagePlay.GAME_RESULTS.LOSE)
		{
			loseButton.SetActiveRecursively(true);
			// An ad is shown on a loss only when the Purchased stat equals 0.
			if(Talvovik.EntitySystem.EntitySystem.FindEntity("Stats").FindChild("Purchased").Get<Talvovik.Mechanics.IStat>().Value == 0)
				AdManager.ShowAd("LoseScreen");
		}	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
