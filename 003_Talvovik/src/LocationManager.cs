/*
 * Maps Unity's system language to a two-letter code. Spanish, English and Catalan are recognised;
 * every other language gets "EN".
 */
using UnityEngine;
using System.Collections.Generic;

public class LocationManager {

    private static string defaultLang = "EN"; 
    private static Dictionary<string, string> availableLangs = localizationConfig();
    
    private static Dictionary<string, string> localizationConfig() {
        	Dictionary<string,string> LocalizationConfig= new Dictionary<string,string>();
			LocalizationConfig.Add("Spanish","ES");
			LocalizationConfig.Add("English","EN");
			LocalizationConfig.Add("Catalan","CA");
     		return LocalizationConfig;
	}	
    
    public static string GetLang() {
        string sysLanguage = Application.systemLanguage.ToString();

        string finalLang;
        try{
            // A missing key makes the indexer throw KeyNotFoundException, and the catch turns that
            // into the default. For example, French gives "EN" and Catalan gives "CA".
            if(availableLangs[sysLanguage]!=null)finalLang = availableLangs[sysLanguage];
            else finalLang = defaultLang;
        }catch(System.Exception){
            finalLang = defaultLang;
        }
        return finalLang;
    }
}
