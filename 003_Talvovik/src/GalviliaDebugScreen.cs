/*
 * Debug screen drawn with OnGUI that edits player stats in the entity system. It changes the
 * level, kills, per-power-up counts, the purchase flag and coins. Each successful Apply changes
 * the stat and then reloads "DebugScene", so Start reads the level and kills again into the text
 * fields. Rows are stacked by the lvl counter, each buttonHeight tall. "Clean" wipes player prefs
 * and rebuilds fresh data. Only "Clean" and "Back to menu" write Stats to player prefs.
 */
using UnityEngine;
using Talvovik;
using Talvovik.Achievement.Publishers;
using Talvovik.EntitySystem;
using Talvovik.Leaderboard;
using Talvovik.IO;
using Talvovik.Mechanics;
using BrareRix;
using BrareRix.Components;
using BrareRix.Achievement;

public class GalviliaDebugScreen : MonoBehaviour 
{
	public GUIStyle style;
	private string levelString = "level";
	private string killString = "kills";
	private string powerUpNameString = "powerUpName";
	private string powerUpString = "timesUsed";

	// Use this for initialization
	void Start () 
	{
		// Font scales with screen height. For example, 1920 / 25 gives 76.
		style.fontSize = (int)(Screen.height / 25.0f);

		float ratio = (float)Screen.height/(float)Screen.width;
		if(ratio > 1.6f)
		{
			Camera.mainCamera.orthographicSize = 23.5f;  
		}

		if(EntitySystem.FindEntity("Stats") != null)
		{
			// When Stats is absent, the fields keep their placeholder texts "level" and "kills".
			levelString = EntitySystem.FindEntity("Stats").FindChild("Level").Get<IStat>().Value.ToString();
			killString = EntitySystem.FindEntity("Stats").FindChild("Kills").Get<IStat>().Value.ToString();
		}
	}
	
	// Update is called once per frame
	void Update () 
	{

	}

	void OnGUI()
	{
		// Screen.height / 20 is integer division before the float conversion. For example, 1920
		// gives 96. The final button sits at rows 17–18, about 1824 pixels down.
		float buttonHeight = Screen.height / 20;
		float screenWidth = Screen.width;
		int lvl = 0;

		GUI.Label (new Rect(0, 0, screenWidth, buttonHeight), "Actual level ", style);
		// The returned text is stored back each frame, which is what keeps typed input between GUI
		// calls.
		levelString = GUI.TextArea (new Rect(0, buttonHeight, screenWidth/2, buttonHeight), levelString, 200); 
		if (GUI.Button(new Rect(screenWidth/2, buttonHeight, screenWidth/4, buttonHeight), "Apply"))
		{
			int lvlToSet = 0;
			// Text that is not a whole number is ignored, and no reload happens.
			if(int.TryParse(levelString, out lvlToSet))
			{
				EntitySystem.FindEntity("Stats").FindChild("Level").Get<IStat>().Value = lvlToSet;
				ApplyChanges();
			}
		}
		// Moves down two rows: one for the label and one for the field and button.
		lvl+=2;

		GUI.Label (new Rect(0, lvl * buttonHeight, screenWidth/2, buttonHeight), "Clean Prefs", style);
		if (GUI.Button(new Rect(0, (lvl+1) * buttonHeight, screenWidth/2, buttonHeight), "Clean"))
		{
			// Wipes saved prefs and entities, then reloads the game data with fresh stats and saves
			// them before returning to the menu.
			PlayerPrefs.DeleteAll();
			// After the prefs are wiped, entities and both managers are reloaded. Fresh Stats are
			// saved before going to the main scene.
			LoadManager.LoadGameEntities();
			AchievementManager.init();
			BrareRix.Leaderboard.LeaderBoardManager.init();

			LoadManager.SaveToPlayerPrefs(EntitySystem.FindEntity("Stats"));
			Application.LoadLevel("MainScreenGameScene");
		}
		
		GUI.Label (new Rect(screenWidth/2, lvl * buttonHeight, screenWidth/2, buttonHeight), "Clean Ach...", style);
		if (GUI.Button(new Rect(screenWidth/2, (lvl+1) * buttonHeight, screenWidth/2, buttonHeight), "Clean"))
		{
			// This button only reloads the scene. No data is changed here.
			ApplyChanges();
		}
		lvl+=2;

		GUI.Label (new Rect(0, lvl * buttonHeight, screenWidth, buttonHeight), "Actual kills ", style);
		killString = GUI.TextArea (new Rect(0, (lvl+1) * buttonHeight, screenWidth/2, buttonHeight), killString, 200); 
		if (GUI.Button(new Rect(screenWidth/2, (lvl+1) * buttonHeight, screenWidth/4, buttonHeight), "Apply"))
		{
			int killsToSet = 0;
			if(int.TryParse(killString, out killsToSet))
			{
				EntitySystem.FindEntity("Stats").FindChild("Kills").Get<IStat>().Value = killsToSet;
				ApplyChanges();
			}
		}
		lvl+=2;

		GUI.Label (new Rect(0, lvl * buttonHeight, screenWidth, buttonHeight), "PowerUp times used ", style);
		// This section and "Enemies killed" bind the same two string fields, so text typed in one
		// shows in the other.
		powerUpNameString= GUI.TextArea (new Rect(0, (lvl+1) * buttonHeight, screenWidth/2, buttonHeight), powerUpNameString, 200); 
		powerUpString = GUI.TextArea (new Rect(0, (lvl+2) * buttonHeight, screenWidth/2, buttonHeight), powerUpString, 200); 
		if (GUI.Button(new Rect(screenWidth/2, (lvl+1) * buttonHeight, screenWidth/4, buttonHeight * 2), "Apply"))
		{
			int timesUsedToSet = 0;
			if(int.TryParse(powerUpString, out timesUsedToSet))
			{
				bool valueWritten = false;
				// The power-up name leads to its IPowerUp Element. That element names the child of
				// Stats/PowerUpAchievements that holds TimesUsed.
				if(EntitySystem.FindEntity("PowerUps").FindChild(powerUpNameString) != null &&
				   EntitySystem.FindEntity("PowerUps").FindChild(powerUpNameString).Get<IPowerUp>() != null )
				{
					string pwrUpElement = EntitySystem.FindEntity("PowerUps").FindChild(powerUpNameString).Get<IPowerUp>().Element;
					if(EntitySystem.FindEntity("Stats").FindChild("PowerUpAchievements") != null &&
					   EntitySystem.FindEntity("Stats").FindChild("PowerUpAchievements").FindChild(pwrUpElement) != null)
					{
						//At this point is correct
						EntitySystem.FindEntity("Stats").FindChild("PowerUpAchievements").FindChild(pwrUpElement).FindChild("TimesUsed").Get<IStat>().Value = timesUsedToSet;
						valueWritten = true;
					}
				}

				if(!valueWritten)
				{
					// "ERROR" replaces the number field. It will fail int.TryParse until the field
					// is edited again.
					powerUpString = "ERROR";
				}
				else
				{
					ApplyChanges();
				}
			}
		}
		// Three rows: label, name field and number field. The Apply button spans the last two.
		lvl+=3;

		GUI.Label (new Rect(0, lvl * buttonHeight, screenWidth, buttonHeight), "Enemies killed ", style);
		powerUpNameString= GUI.TextArea (new Rect(0, (lvl+1) * buttonHeight, screenWidth/2, buttonHeight), powerUpNameString, 200); 
		powerUpString = GUI.TextArea (new Rect(0, (lvl+2) * buttonHeight, screenWidth/2, buttonHeight), powerUpString, 200); 
		if (GUI.Button(new Rect(screenWidth/2, (lvl+1) * buttonHeight, screenWidth/4, buttonHeight * 2), "Apply"))
		{
			int timesUsedToSet = 0;
			if(int.TryParse(powerUpString, out timesUsedToSet))
			{
				bool valueWritten = false;
				if(EntitySystem.FindEntity("PowerUps").FindChild(powerUpNameString) != null &&
				   EntitySystem.FindEntity("PowerUps").FindChild(powerUpNameString).Get<IPowerUp>() != null )
				{
					string pwrUpElement = EntitySystem.FindEntity("PowerUps").FindChild(powerUpNameString).Get<IPowerUp>().Element;
					if(EntitySystem.FindEntity("Stats").FindChild("PowerUpAchievements") != null &&
					   EntitySystem.FindEntity("Stats").FindChild("PowerUpAchievements").FindChild(pwrUpElement) != null)
					{
						//At this point is correct
						EntitySystem.FindEntity("Stats").FindChild("PowerUpAchievements").FindChild(pwrUpElement).FindChild("EnemiesKilled").Get<IStat>().Value = timesUsedToSet;
						valueWritten = true;
					}
				}
				
				if(!valueWritten)
				{
					powerUpString = "ERROR";
				}
				else
				{
					ApplyChanges();
				}
			}
		}
		lvl+=3;

		if (GUI.Button(new Rect(0, (lvl+1) * buttonHeight, screenWidth, buttonHeight), "Buy power ups"))
		{
			if(EntitySystem.FindEntity("Stats").FindChild("Purchased") != null)
			{
				// The flag is set only if Purchased exists, but the scene reloads either way.
				EntitySystem.FindEntity("Stats").FindChild("Purchased").Get<IStat>().Value = 1;
			}
			ApplyChanges();
		}
		lvl+=2;

		if (GUI.Button(new Rect(0, (lvl+1) * buttonHeight, screenWidth, buttonHeight), "Buy 5000 coins"))
		{
			// Adds 5000 to the current coin stat.
			EntitySystem.FindEntity("Stats").FindChild("Coins").Get<IStat>().Value = EntitySystem.FindEntity("Stats").FindChild("Coins").Get<IStat>().Value + 5000;
			ApplyChanges();
		}
		lvl+=2;

		if (GUI.Button(new Rect(0, (lvl+1) * buttonHeight, screenWidth, buttonHeight * 2), "Back to menu"))
		{
			// Saves Stats to player prefs, the only way edits made here are stored when returning
			// to the menu.
			LoadManager.SaveToPlayerPrefs(EntitySystem.FindEntity("Stats"));
			Application.LoadLevel("MainScreenGameScene");
		}
	}

	private void ApplyChanges()
	{
		Application.LoadLevel("DebugScene");
	}
}
