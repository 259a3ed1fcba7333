using System;
using UnityEngine;
using BrareRix.Components;
using Talvovik.EntitySystem;

public class TextManager : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	/**
	 * Return the translated text on the current language is finded, else returns an empty string
	 */
	public static string GetTranslatedText(string textId)
	{
		IEntity textCategory = EntitySystem.FindEntity ("Texts").FindChild (textId);

		// A missing text id or a missing translation for the current language both give an empty
		// string.
		if(textCategory != null && textCategory.FindChild (LocationManager.GetLang ()) != null)
		{
			return textCategory.FindChild (LocationManager.GetLang ()).Get<IDescription> ().Text;
		}
		else
		{
			return string.Empty;
		}
	}

	public static string WordWrap(string s, int maxSize)
	{

		// Replacing a space with a newline keeps the length, so indices stay valid; ("aaaa bbbbb",
		// 6) returns "aaaa\nbbbbb". A string with no space before i ends the loop unbroken.
		for (int i = maxSize; i < s.Length; i++)
		{
			int wordEnd = s.LastIndexOf(" ", i); // Find previous space..
			if (wordEnd >= 0)
			{
				string nextLineStart = wordEnd + 1 >= s.Length ? string.Empty : s.Substring(wordEnd + 1);

				// Check if s.Substring(i - maxSize + 1, maxSize) contains a newline character (IndexOf("\n") >= 0)?
				int newlinePosition = s.Substring(i - maxSize + 1, maxSize).IndexOf("\n"); // <- "999...999\nabc" returns 9

				if (newlinePosition >= 0)
				{
					// The newline's index plus maxSize, as a break at wordEnd gives below.
					i = (i - maxSize + newlinePosition + 1) + maxSize;
				}
				else
				{
					// "9999 56789"; // 9 = any character except space
					s = s.Substring(0, wordEnd) + "\n" + nextLineStart;
					i = wordEnd + maxSize;
				}
			}
			else
			{
				i = s.Length;
			}
		}
		return s;
	}
}
