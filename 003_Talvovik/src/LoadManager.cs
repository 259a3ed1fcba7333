/*
 * Builds the entity tree at startup and keeps the stats saved. Stats load from the StatsJson
 * resource and then from any saved "GameStats" PlayerPrefs string. Monster types, virtual goods,
 * texts and power-ups load from JSON resources through one shared loader. That shared loader also
 * turns the stats entity back into JSON whenever StateLogic reports a change. Each AddType must
 * come before the file that uses it, because components are created by interface name.
 */
using UnityEngine;
using System.IO;
using Talvovik.IO;
using Talvovik.EntitySystem;
using Talvovik.Mechanics;
using BrareRix.Components;
using BrareRix.Systems;

public class LoadManager {
	private static LoaderSystem loader = new LoaderSystem();

	
	public static void LoadGameEntities () {
		
		// Loading merges into existing entities by id, so clearing first makes each load start
		// empty.
		EntitySystem.Clear();
		LoaderSystem ls = new LoaderSystem();
		ls.AddType(typeof(IStat), typeof(BaseStat));
		ls.AddType(typeof(ISelectedPowerUps), typeof(SelectedPowerUps));
		ls.AddType(typeof(IDescription), typeof(Description));
		
		LoadFromPlayerPrefs(ls);
		
		// Another instance of the LoaderSystem, because it adds the entities to the Entity System
		loader.AddType(typeof(IMonsterTypeChars), typeof(MonsterTypeChars));
		LoadFromResources("monsterTypesJson", loader);
		
		loader.AddType(typeof(IConsumable), typeof(BaseConsumable));
		loader.AddType(typeof(IReward), typeof(BaseReward));
		LoadFromResources("VirtualGoodsJson", loader);
		
		// onStatsChange += la entidad del sistema se guarda en Json en las PlayerPrefs
		StateLogic.onStatsChange += SaveToPlayerPrefs;
		
		loader.AddType(typeof(IDescription), typeof(Description));
		LoadFromResources("TextsJson", loader);

		loader.AddType(typeof(IPowerUp), typeof(PowerUp));
		loader.AddType(typeof(IEffectInc), typeof(EffectInc));
		loader.AddType(typeof(IEffectFactor), typeof(EffectFactor));
		LoadFromResources("PowerUpsJson", loader);
		
	}
	
	public static void LoadFromResources(string fileName, LoaderSystem ls) {
		// Resources.Load returns null for a missing asset, so a missing file is skipped without
		// error.
		TextAsset data = (TextAsset)Resources.Load("Json/" + fileName);
		if (data != null) {
			StringReader reader = null;
			reader = new StringReader(data.text);
	        string inputLine = string.Empty;
			string jsonLoaded=string.Empty;
	        // Lines are joined with no separator, so line breaks are dropped before parsing.
	        while ((inputLine = reader.ReadLine()) != null) {
	            jsonLoaded += inputLine;
	        }
		
			ls.Load(jsonLoaded);
			reader.Close();

		}
	}

	public static void LoadFromPlayerPrefs(LoaderSystem ls) {
		LoadFromResources("StatsJson", ls);

		// Hay stats guardardas?
		if (PlayerPrefs.HasKey("GameStats")) {
			// The saved JSON is loaded over the defaults. Existing entities are reused by id and
			// only saved properties are overwritten, so stats missing from the save keep their
			// resource values.
			ls.Load(PlayerPrefs.GetString("GameStats"));
		}
	}
	
	public static void SaveToPlayerPrefs(IEntity statsEntity) {
		PlayerPrefs.SetString("GameStats", loader.GetJson(statsEntity));
		
	}
	
}
