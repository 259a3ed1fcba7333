using System;
using Talvovik.EntitySystem;
using Talvovik.Mechanics;
using BrareRix.Components;

public class VersionUpdater
{
	/**
	 * Obtains the current version on storage and check if it's equals to the max current version, 
	 * and this means that the storage is empty (Mechanics didn't include the version).
	 * If it's not equals then it calls to a specific updater.
	 * 
	 * @returns True if there was an update or false if there wasn't an update
	 */
	public static bool UpdateVersion()
	{
		/**
		 * From version 1.1.* to 1.2.*
		 */
		IEntity currentVersion = EntitySystem.FindEntity("Stats").FindChild("Version");
		// A save without Stats/Version is treated as older than 1.2.
		if(currentVersion == null)
		{
			UpdateToV1p2();
			return true;
		}
		else if(EntitySystem.FindEntity("Version").Get<IStat>().Value < 120)
		{
			UpdateToV1p2();
			return true;
		}

		return false;
	}

	/// <summary>
	/// Coins reset to 50 plus 10 per level: Level 3 gives 80. Reads four existing power-up entries,
	/// so the stored array needs at least four; the new array adds two empty slots.
	/// </summary>
	private static void UpdateToV1p2()
	{
		// Define the starting coins on every level
		EntitySystem.FindEntity("Stats").FindChild("Coins").Get<IStat>().Value =
			50 + (EntitySystem.FindEntity("Stats").FindChild("Level").Get<IStat>().Value * 10);

		// Set version to 120
		if(EntitySystem.FindEntity("Stats").FindChild("Version") == null)
		{
			IStat version;
			StatSystem.Add(EntitySystem.FindEntity("Stats"), out version, "Version", 120);
		}
		// Assigned again for saves where Version already existed with an older value.
		EntitySystem.FindEntity("Stats").FindChild("Version").Get<IStat>().Value = 120;

		if(EntitySystem.FindEntity("Stats").FindChild("PowerUpsUsed") == null)
		{
			EntitySystem.FindEntity("Stats").Atach(EntitySystem.CreateEntity("PowerUpsUsed"));
			EntitySystem.FindEntity("Stats").FindChild("PowerUpsUsed").Add<ISelectedPowerUps>(new SelectedPowerUps());
		}

		string[] powerUps = new string[6];
		for(int i = 0; i < 4; i++)
		{
			powerUps[i] = EntitySystem.FindEntity("Stats").FindChild("PowerUpsUsed").Get<ISelectedPowerUps>().PowerUps[i];
		}
		powerUps[4] = string.Empty;
		powerUps[5] = string.Empty;
		EntitySystem.FindEntity("Stats").FindChild("PowerUpsUsed").Get<ISelectedPowerUps>().PowerUps = powerUps;
	}
}
