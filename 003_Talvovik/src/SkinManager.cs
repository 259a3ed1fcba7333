/*
 * Supplies the fixed skin name "Classic" used in texture folder paths.
 */
using UnityEngine;

public class SkinManager 
{
	public static string GetSkin()
	{
		return "Classic";
	}
}
