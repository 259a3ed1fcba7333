/*
 * Persistent scene controller. On Start it sets the frame rate, survives scene loads, loads
 * entities, starts achievements, leaderboards and plugins, applies stored sound settings and runs
 * the version update. StartScene sets music and game state through ConfigureScene, notifies
 * onSceneChanged and then loads the level. When a stage ends, EndGame moves to EndGameScene.
 * Settings are read from the "Stats" entity, so entities must load before sound or scene setup.
 */
using UnityEngine;
using BrareRix.Classes;
using BrareRix.Systems;
using BrareRix.Achievement;
using BrareRix.Leaderboard;
using Talvovik.EntitySystem;
using Talvovik.Mechanics;


public class SceneManager : MonoBehaviour
{
	public delegate void OnSceneChanged(string sceneName);

	private Stage currentStage;

	public SceneManager.OnSceneChanged onSceneChanged;


	// Use this for initialization
	void Start ()
	{
		//Setting application framerate
		Application.targetFrameRate = 60;
		// Not destroy this object on load of another scene
		DontDestroyOnLoad (this.gameObject);

		//Loading game entities
		LoadManager.LoadGameEntities();

		AchievementManager.init();
		LeaderBoardManager.init();

		AnalyticsAndPluginsManager.InitPlugins();

		ConfigureSound();

		if(VersionUpdater.UpdateVersion())
		{
			Debug.Log("UpdatedVersion");
		}
	}

	/**
	 * Start scene by name, this function configures the scene and changes it.
	 */
	public void StartScene(string sceneName)
	{
		// Below level 5 the power-up selection is skipped: its music is configured, then the game
		// scene is configured and loaded instead. For example, Level 4 gives 4 + 1 = 5 < 6, so it
		// is skipped.
		if(sceneName == "PowerUpSelectionScene" && 
	   		EntitySystem.FindEntity("Stats").FindChild("Level").Get<IStat>().Value + 1 < 6)
		{
			ConfigureScene(sceneName);
			sceneName = "GameSceneWithBrareRix";
		}

		ConfigureScene(sceneName);

		// Listeners receive the final name, so a redirected selection reports
		// GameSceneWithBrareRix.
		if (onSceneChanged != null) 
		{
			onSceneChanged (sceneName);
		}
		//loading new Scene
		Application.LoadLevel (sceneName);
	}

	private void ConfigureSound()
	{
		//Music follows its own setting, sound effects the SFX one
		GameObject.Find("PersistentObject").GetComponent<MusicManager>().EnableMusic(
			EntitySystem.FindEntity("Stats").FindChild("MusicEnabled").Get<IStat>().Value != 0);

		// An SFX setting of 0 sets the shared volume that SoundPlayer applies on each play to 0;
		// any other value restores it to 1.
		if(EntitySystem.FindEntity("Stats").FindChild("SFXEnabled").Get<IStat>().Value == 0)
		{
			//Setting audiovolume to 0, so every sound will be disabled (except music)
			SoundPlayer.AudioVolume = 0f;
		}
		else
		{
			//Setting audiovolume to 1, so every sound will be enabled
			SoundPlayer.AudioVolume = 1;
		}
	}

	public void ConfigureScene(string sceneName)
	{

		if(sceneName == "MainScreenGameScene")
		{
			this.GetComponent<MusicManager>().ChangeMusicTo("BSO 1", 1f, true);
		}
		else if(sceneName == "InformationScene")
		{
			this.GetComponent<MusicManager>().ChangeMusicTo("BSO 1", 1f, true);
		}
		else if(sceneName == "CreditsScene")
		{
			this.GetComponent<MusicManager>().ChangeMusicTo("BSO 1", 1f, true);
		}
		else if(sceneName == "PowerUpSelectionScene")
		{
			this.GetComponent<MusicManager>().ChangeMusicTo("BSO 1", 1f, true);
		}
		else if(sceneName == "GameSceneWithBrareRix")
		{
			currentStage = GameLogic.PrepareGame();
			GalviliaAchievementPublisher.Instance.Clear();
			// Removing before adding keeps EndGame subscribed only once, even if the game scene is
			// configured repeatedly.
			StagePlay.onStageEnd -= EndGame;
			StagePlay.onStageEnd += EndGame;
			this.GetComponent<MusicManager>().ChangeMusicTo("BSO 2", 1f, true);
		}
		else if(sceneName == "EndGameScene")
		{
			// The hero's coins at stage end are written back to the stored Coins stat.
			EntitySystem.FindEntity("Stats").FindChild("Coins").Get<IStat>().Value = StagePlay.GetStageManager().GetHero().GetCoins();
			GalviLiaAnalytics.RegisterCoinsUsed(StagePlay.GetStageManager());

			if(StagePlay.gameResult == StagePlay.GAME_RESULTS.WIN)
			{
				this.GetComponent<MusicManager>().ChangeMusicTo("Level completed", 1f, false);
			}
			else
			{
				this.GetComponent<MusicManager>().ChangeMusicTo("Game over", 1f, false);
			}
		}
		else if(sceneName == "PlayerDie")
		{
			this.GetComponent<MusicManager>().ChangeMusicTo("Game over", 1f, false);
		}
		else if(sceneName == "PlayerResurrect")
		{
			this.GetComponent<MusicManager>().ChangeMusicTo("BSO 2", 1f, true);
		}
	}

	private void EndGame(StagePlay.GAME_RESULTS gResults)
	{
		// Unsubscribes first, so the stage end causes a single scene change.
		StagePlay.onStageEnd -= EndGame;
		this.StartScene("EndGameScene");
	}

	public Stage GetCurrentStage()
	{
		return currentStage;
	}
}
