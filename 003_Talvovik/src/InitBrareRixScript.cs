/*
 * Launches the current stage from the scene manager, binds a UI manager to it and updates both
 * each frame. When the player dies, it pauses time and shows the die dialog. ContinueGame spends
 * coins to resurrect and resumes play.
 */
using UnityEngine;
using BrareRix.Systems;

public class InitBrareRixScript : MonoBehaviour {
    public StageManager manager;
    public UIStageManager uiManager;
	public GameObject DieDialog;
	
    // Use this for initialization
    void Start () {
		
		manager = BrareRix.Systems.GameLogic.LaunchGame(
			GameObject.Find("PersistentObject").GetComponent<SceneManager>().GetCurrentStage()
			);
		
        uiManager = new UIStageManager();
        uiManager.Init(manager);
		
		manager.onPlayerDie += ShowDieDialog;
		
    }

    // Update is called once per frame
    void Update () {
        
        manager.Update(Time.deltaTime);
        uiManager.Update();
    }
	

	private void ShowDieDialog() {
		GameObject.Find("PersistentObject").GetComponent<SceneManager>().ConfigureScene("PlayerDie");
		Time.timeScale = 0;
		// Removing the handler here and adding it back in ContinueGame keeps exactly one attached,
		// so each later death shows the dialog once.
		manager.onPlayerDie -= ShowDieDialog;
		DieDialog.SetActiveRecursively(true);
	}
	
	public bool ContinueGame() {
		BrareRix.Classes.Hero hero = manager.GetHero();
		
		// If the Resurrect price is 100, a player with 120 coins pays 100 and play resumes at
		// timeScale 1. A player with 90 coins keeps everything paused and false is returned.
		if (hero.GetCoins() >= GalviliaPurchase.ConsumableDict["Resurrect"]) {
			hero.ChangeCoins(-1 * GalviliaPurchase.ConsumableDict["Resurrect"]);
			GameObject.Find("PersistentObject").GetComponent<SceneManager>().ConfigureScene("PlayerResurrect");
			manager.ContinueGame();
			
			manager.onPlayerDie += ShowDieDialog;
			Time.timeScale = 1;
			return true;
		} else {
			return false;
		}
	}
}
