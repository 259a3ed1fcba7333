using UnityEngine;

/// <summary>
/// Virtual class to control translated texts in-game
/// </summary>

public class UITranslatedTextDisplay : MonoBehaviour {
	
	/// <summary>
	/// Start this instance.
	/// </summary>
	
	public int numberOfLetters;

	public string TextId;
	
	void Start () {
		// A positive numberOfLetters wraps the translated text at that width; zero or a negative
		// value leaves it unwrapped.
		if(numberOfLetters > 0)
        {
			this.GetComponent<TextMesh>().text = TextManager.WordWrap(TextManager.GetTranslatedText(TextId), numberOfLetters);
		}
		else
		{
			this.GetComponent<TextMesh>().text = TextManager.GetTranslatedText(TextId);
		}		
		
	}
	
	/// <summary>
	/// Updates this instance.
	/// </summary>
	void Update () 
	{
		
	}
}
