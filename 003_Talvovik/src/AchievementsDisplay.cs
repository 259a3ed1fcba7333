/*
 * Lays out up to three prefab copies, side by side, for what the player has just earned. Completed
 * achievements come first, then power-up rewards. One counter is shared by both loops, so together
 * they fill at most three slots, plus one spill-over slot on a second row. The prefab's own
 * transform is the origin for each slot. At the end the publisher's lists are emptied, so the same
 * items are not laid out again the next time this runs.
 */
using UnityEngine;
using Talvovik;
using Talvovik.Achievement.Publishers;
using Talvovik.EntitySystem;
using Talvovik.Mechanics;
using BrareRix.Achievement;
using BrareRix.Components;


public class AchievementsDisplay : MonoBehaviour
{
	public GameObject achievementPrefab;
	public GameObject go;
		
	
	public AchievementsDisplay ()
	{
		
	}
	
	// Use this for initialization
	void Start ()
	{
		// Slot index shared by both loops. It is read modulo 3 for the column and is also the stop
		// condition.
		int achievementTreeChildren = 0;
		int achievementRowOffset    = 0;

		foreach (IEntity achievement in GalviliaAchievementPublisher.Instance.CompletedAchievements)
		{
			if(achievement.Get<AchievementData>() != null)
			{	
				// Each column is 15 units to the right of the last, and a row is 11 units lower.
				// For example, slot 2 sits at prefab x + 30 in the first row.
				go = (GameObject)(Instantiate (achievementPrefab, new Vector3(achievementPrefab.transform.position.x + achievementTreeChildren%3*15,achievementPrefab.transform.position.y - achievementRowOffset*11, achievementPrefab.transform.position.z), achievementPrefab.transform.rotation));
				go.renderer.materials [1].mainTexture = TextureManager.GetTexture("Icons/AchievementsIcons/IconAch" + achievement.Name);
				go.transform.FindChild("DefaultText").GetComponent<TextMesh>().text = TextManager.WordWrap(TextManager.GetTranslatedText( achievement.Name ),17);
			}
			// The counter also advances for entries that were skipped, so a skipped entry leaves
			// an empty slot.
			achievementTreeChildren++;
			if(achievementTreeChildren >= 3)
			{
				// With three achievements the counter enters the reward loop at 3. The first
				// reward is then placed at column 0 of the second row (y - 11), and the loop stops
				// after it.
				achievementRowOffset = 1;
				break;
			}
		}
			

		foreach (RewardEventArgs rewardArgs in GalviliaAchievementPublisher.Instance.ObtainedRewards)
		{
			if(rewardArgs.Reward.Entity.Name == "PowerUpReward")
			{
				go = (GameObject)(Instantiate (achievementPrefab, new Vector3(achievementPrefab.transform.position.x + achievementTreeChildren%3*15,achievementPrefab.transform.position.y - achievementRowOffset*11, achievementPrefab.transform.position.z), achievementPrefab.transform.rotation));
				go.renderer.materials [1].mainTexture = TextureManager.GetTexture("GameScreen/Icons/" + EntitySystem.FindEntity("PowerUps").FindChild(rewardArgs.Reward.Entity.Parent.Name).Get<IPowerUp>().Icon);
				go.transform.FindChild("DefaultText").GetComponent<TextMesh>().text = TextManager.WordWrap(TextManager.GetTranslatedText( rewardArgs.Reward.Entity.Parent.Name ),17);
			}
			// If the counter already stood at 3 or more, this breaks after the first entry, so at
			// most one reward is placed in that case.
			achievementTreeChildren++;
			if(achievementTreeChildren >= 3)
			{
				break;
			}
		}
		
		// Empties the completed and reward lists but keeps the per-badge progress table.
		GalviliaAchievementPublisher.Instance.Clear();
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
}
