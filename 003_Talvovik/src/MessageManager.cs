/*
 * On start, shows one wrapped message for the current stage. The stage is counted from 1, so stage
 * 0 reads "MessageLevel1"; if that text is empty, "MessageLevelDefault" is used instead.
 */
using UnityEngine;
using BrareRix.Systems;

public class MessageManager : MonoBehaviour {

	// Use this for initialization
	void Start () {
		string textToShow = "MessageLevel" + (StateLogic.GetStage() + 1);
		string text = TextManager.GetTranslatedText(textToShow);
		
		if (text == string.Empty) {
			text = TextManager.GetTranslatedText("MessageLevelDefault");
		}
		
		text = TextManager.WordWrap(text, 31);
		
		GameObject messageToShow = GetComponent<UIMessageManager>().CreateMessage("Message", text, 20, false);
		
		GetComponent<UIMessageManager>().AddMessage(messageToShow);
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
