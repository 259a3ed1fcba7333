using UnityEngine;

public class UIAchievementsTitleDisplay : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // Uses the translated texture so the title follows the current language.
        renderer.material.mainTexture = TextureManager.GetTranslatedTexture("EndScreen/QuestCompleted/Icons/AchievementsText");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
