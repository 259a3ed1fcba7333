/*
 * Loads textures from Resources as Texture2D under the skin folder, from either the per-language
 * folder or the shared Common folder, such as "Textures/ClassicSkin/Common/".
 */
using UnityEngine;
using Talvovik.EntitySystem;
using BrareRix.Components;

public class TextureManager
{
	/// <summary>
	/// Both prefixes are computed once, when the class initialises, so a later language change
	/// doesn't reach langDataPath.
	/// </summary>
	private static string langDataPath = SetTranslatedTexturesDataPath();
	
	private static string dataPath = SetTexturesDataPath();

	/**
	 * Obtains the translated texture on path
	 */
	private static string SetTranslatedTexturesDataPath()
	{
		return "Textures/" + SkinManager.GetSkin() + "Skin/" + LocationManager.GetLang() + "/";
	}

	private static string SetTexturesDataPath()
	{
		return "Textures/" + SkinManager.GetSkin() + "Skin/" +"Common/";
	}
	

	/**
	 * Returns the language based texture
	 */
	public static Texture2D GetTranslatedTexture(string texturePath)
	{
		return Resources.Load(langDataPath + texturePath) as Texture2D;
	}

	/**
	 * Returns the language independent texture
	 */
	public static Texture2D GetTexture(string texturePath)
	{
		return Resources.Load(dataPath + texturePath) as Texture2D;
	}

}
