/*
 * Holds a fixed, sorted table of per-level horde settings and answers lookups for any level
 * number. Each setting gives a base monster count and a list of monster names with percentage
 * shares. The static constructor fills the table once. GetLevelConfig and GetBaseLevel both walk
 * the table in ascending key order and pick the last entry whose key does not exceed the requested
 * level. Each key is therefore the starting level of a band that lasts until the next key, and
 * levels below the first key get empty defaults.
 */
using System.Collections.Generic;

namespace BrareRix.Systems
{
	public class LevelConfig
	{
		/// <summary>
		/// One monster type in a level's mix: its name and its share in percent. In every table
		/// entry the shares add up to 100.
		/// </summary>
		public struct LevelMonsterConfig
		{
			public float percent;
			public string monsterName;
		}
		/// <summary>
		/// Settings for one level band: a base monster count and the list of monster shares that
		/// apply from that band's starting level.
		/// </summary>
		public struct LevelHordesConfig
		{
			public int monstersBase;
			public List<LevelMonsterConfig> levelMonsterConfig;
		}

		/// <summary>
		/// Keyed by starting level. SortedDictionary enumerates keys in ascending order, and both
		/// lookups rely on that to stop at the first key above the requested level.
		/// </summary>
		private static SortedDictionary<int, LevelHordesConfig> levelConfiguration;

		/// <summary>
		/// Runs once, before the class is first used. The order of the Add calls does not matter
		/// because the dictionary sorts by key, but a repeated key would make Add throw and fail
		/// type initialization.
		/// </summary>
		static LevelConfig()
		{
			levelConfiguration = new SortedDictionary<int, LevelHordesConfig>();

			// Applies to level 1 only, since the next key is 2; its single entry takes the whole
			// 100 percent.
			levelConfiguration.Add(1, new LevelHordesConfig { monstersBase = 500, levelMonsterConfig = new List<LevelMonsterConfig>{
				new LevelMonsterConfig { percent = 100, monsterName = "ML1-Green" },
			}});

			// Covers levels 2 to 5 and doubles the base count to 1000. It is the first entry with
			// three monster names, split 95/4/1.
			levelConfiguration.Add(2, new LevelHordesConfig { monstersBase = 1000, levelMonsterConfig = new List<LevelMonsterConfig>{
				new LevelMonsterConfig { percent = 95, monsterName = "ML2-Green" },
				new LevelMonsterConfig { percent = 4, monsterName = "ML2-Yellow" },
				new LevelMonsterConfig { percent = 1, monsterName = "ML2-Red" },
			}});

			// Levels 6 to 19 use a base of 3000.
			levelConfiguration.Add(6, new LevelHordesConfig { monstersBase = 3000, levelMonsterConfig = new List<LevelMonsterConfig>{
				new LevelMonsterConfig { percent = 95, monsterName = "ML6-Green" },
				new LevelMonsterConfig { percent = 4, monsterName = "ML6-Yellow" },
				new LevelMonsterConfig { percent = 1, monsterName = "ML6-Red" },
			}});

			// From level 20 onward every entry keeps monstersBase at 5000; only the percent split
			// changes in later bands.
			levelConfiguration.Add(20, new LevelHordesConfig { monstersBase = 5000, levelMonsterConfig = new List<LevelMonsterConfig>{
				new LevelMonsterConfig { percent = 95, monsterName = "ML20-Green" },
				new LevelMonsterConfig { percent = 4, monsterName = "ML20-Yellow" },
				new LevelMonsterConfig { percent = 1, monsterName = "ML20-Red" },
			}});

			// Levels 40 to 59 repeat the level 20 values under their own names.
			levelConfiguration.Add(40, new LevelHordesConfig { monstersBase = 5000, levelMonsterConfig = new List<LevelMonsterConfig>{
				new LevelMonsterConfig { percent = 95, monsterName = "ML40-Green" },
				new LevelMonsterConfig { percent = 4, monsterName = "ML40-Yellow" },
				new LevelMonsterConfig { percent = 1, monsterName = "ML40-Red" },
			}});

			// From 60 the split moves to 90/8/2, shifting shares from the first name to the other
			// two.
			levelConfiguration.Add(60, new LevelHordesConfig { monstersBase = 5000, levelMonsterConfig = new List<LevelMonsterConfig>{
				new LevelMonsterConfig { percent = 90, monsterName = "ML60-Green" },
				new LevelMonsterConfig { percent = 8, monsterName = "ML60-Yellow" },
				new LevelMonsterConfig { percent = 2, monsterName = "ML60-Red" },
			}});

			levelConfiguration.Add(80, new LevelHordesConfig { monstersBase = 5000, levelMonsterConfig = new List<LevelMonsterConfig>{
				new LevelMonsterConfig { percent = 90, monsterName = "ML80-Green" },
				new LevelMonsterConfig { percent = 8, monsterName = "ML80-Yellow" },
				new LevelMonsterConfig { percent = 2, monsterName = "ML80-Red" },
			}});
			// From 100 the split is 88/9/3.
			levelConfiguration.Add(100, new LevelHordesConfig { monstersBase = 5000, levelMonsterConfig = new List<LevelMonsterConfig>{
				new LevelMonsterConfig { percent = 88, monsterName = "ML100-Green" },
				new LevelMonsterConfig { percent = 9, monsterName = "ML100-Yellow" },
				new LevelMonsterConfig { percent = 3, monsterName = "ML100-Red" },
			}});
			levelConfiguration.Add(120, new LevelHordesConfig { monstersBase = 5000, levelMonsterConfig = new List<LevelMonsterConfig>{
				new LevelMonsterConfig { percent = 88, monsterName = "ML120-Green" },
				new LevelMonsterConfig { percent = 9, monsterName = "ML120-Yellow" },
				new LevelMonsterConfig { percent = 3, monsterName = "ML120-Red" },
			}});
			levelConfiguration.Add(140, new LevelHordesConfig { monstersBase = 5000, levelMonsterConfig = new List<LevelMonsterConfig>{
				new LevelMonsterConfig { percent = 88, monsterName = "ML140-Green" },
				new LevelMonsterConfig { percent = 9, monsterName = "ML140-Yellow" },
				new LevelMonsterConfig { percent = 3, monsterName = "ML140-Red" },
			}});
			levelConfiguration.Add(160, new LevelHordesConfig { monstersBase = 5000, levelMonsterConfig = new List<LevelMonsterConfig>{
				new LevelMonsterConfig { percent = 88, monsterName = "ML160-Green" },
				new LevelMonsterConfig { percent = 9, monsterName = "ML160-Yellow" },
				new LevelMonsterConfig { percent = 3, monsterName = "ML160-Red" },
			}});
			levelConfiguration.Add(180, new LevelHordesConfig { monstersBase = 5000, levelMonsterConfig = new List<LevelMonsterConfig>{
				new LevelMonsterConfig { percent = 88, monsterName = "ML180-Green" },
				new LevelMonsterConfig { percent = 9, monsterName = "ML180-Yellow" },
				new LevelMonsterConfig { percent = 3, monsterName = "ML180-Red" },
			}});
			// From 200 up to 665 every band uses 87/9/4.
			levelConfiguration.Add(200, new LevelHordesConfig { monstersBase = 5000, levelMonsterConfig = new List<LevelMonsterConfig>{
				new LevelMonsterConfig { percent = 87, monsterName = "ML200-Green" },
				new LevelMonsterConfig { percent = 9, monsterName = "ML200-Yellow" },
				new LevelMonsterConfig { percent = 4, monsterName = "ML200-Red" },
			}});
			levelConfiguration.Add(220, new LevelHordesConfig { monstersBase = 5000, levelMonsterConfig = new List<LevelMonsterConfig>{
				new LevelMonsterConfig { percent = 87, monsterName = "ML220-Green" },
				new LevelMonsterConfig { percent = 9, monsterName = "ML220-Yellow" },
				new LevelMonsterConfig { percent = 4, monsterName = "ML220-Red" },
			}});
			levelConfiguration.Add(240, new LevelHordesConfig { monstersBase = 5000, levelMonsterConfig = new List<LevelMonsterConfig>{
				new LevelMonsterConfig { percent = 87, monsterName = "ML240-Green" },
				new LevelMonsterConfig { percent = 9, monsterName = "ML240-Yellow" },
				new LevelMonsterConfig { percent = 4, monsterName = "ML240-Red" },
			}});
			levelConfiguration.Add(260, new LevelHordesConfig { monstersBase = 5000, levelMonsterConfig = new List<LevelMonsterConfig>{
				new LevelMonsterConfig { percent = 87, monsterName = "ML260-Green" },
				new LevelMonsterConfig { percent = 9, monsterName = "ML260-Yellow" },
				new LevelMonsterConfig { percent = 4, monsterName = "ML260-Red" },
			}});
			levelConfiguration.Add(280, new LevelHordesConfig { monstersBase = 5000, levelMonsterConfig = new List<LevelMonsterConfig>{
				new LevelMonsterConfig { percent = 87, monsterName = "ML280-Green" },
				new LevelMonsterConfig { percent = 9, monsterName = "ML280-Yellow" },
				new LevelMonsterConfig { percent = 4, monsterName = "ML280-Red" },
			}});
			levelConfiguration.Add(300, new LevelHordesConfig { monstersBase = 5000, levelMonsterConfig = new List<LevelMonsterConfig>{
				new LevelMonsterConfig { percent = 87, monsterName = "ML300-Green" },
				new LevelMonsterConfig { percent = 9, monsterName = "ML300-Yellow" },
				new LevelMonsterConfig { percent = 4, monsterName = "ML300-Red" },
			}});
			levelConfiguration.Add(320, new LevelHordesConfig { monstersBase = 5000, levelMonsterConfig = new List<LevelMonsterConfig>{
				new LevelMonsterConfig { percent = 87, monsterName = "ML320-Green" },
				new LevelMonsterConfig { percent = 9, monsterName = "ML320-Yellow" },
				new LevelMonsterConfig { percent = 4, monsterName = "ML320-Red" },
			}});
			levelConfiguration.Add(340, new LevelHordesConfig { monstersBase = 5000, levelMonsterConfig = new List<LevelMonsterConfig>{
				new LevelMonsterConfig { percent = 87, monsterName = "ML340-Green" },
				new LevelMonsterConfig { percent = 9, monsterName = "ML340-Yellow" },
				new LevelMonsterConfig { percent = 4, monsterName = "ML340-Red" },
			}});
			levelConfiguration.Add(360, new LevelHordesConfig { monstersBase = 5000, levelMonsterConfig = new List<LevelMonsterConfig>{
				new LevelMonsterConfig { percent = 87, monsterName = "ML360-Green" },
				new LevelMonsterConfig { percent = 9, monsterName = "ML360-Yellow" },
				new LevelMonsterConfig { percent = 4, monsterName = "ML360-Red" },
			}});
			levelConfiguration.Add(380, new LevelHordesConfig { monstersBase = 5000, levelMonsterConfig = new List<LevelMonsterConfig>{
				new LevelMonsterConfig { percent = 87, monsterName = "ML380-Green" },
				new LevelMonsterConfig { percent = 9, monsterName = "ML380-Yellow" },
				new LevelMonsterConfig { percent = 4, monsterName = "ML380-Red" },
			}});
			levelConfiguration.Add(400, new LevelHordesConfig { monstersBase = 5000, levelMonsterConfig = new List<LevelMonsterConfig>{
				new LevelMonsterConfig { percent = 87, monsterName = "ML400-Green" },
				new LevelMonsterConfig { percent = 9, monsterName = "ML400-Yellow" },
				new LevelMonsterConfig { percent = 4, monsterName = "ML400-Red" },
			}});
			levelConfiguration.Add(420, new LevelHordesConfig { monstersBase = 5000, levelMonsterConfig = new List<LevelMonsterConfig>{
				new LevelMonsterConfig { percent = 87, monsterName = "ML420-Green" },
				new LevelMonsterConfig { percent = 9, monsterName = "ML420-Yellow" },
				new LevelMonsterConfig { percent = 4, monsterName = "ML420-Red" },
			}});
			levelConfiguration.Add(440, new LevelHordesConfig { monstersBase = 5000, levelMonsterConfig = new List<LevelMonsterConfig>{
				new LevelMonsterConfig { percent = 87, monsterName = "ML440-Green" },
				new LevelMonsterConfig { percent = 9, monsterName = "ML440-Yellow" },
				new LevelMonsterConfig { percent = 4, monsterName = "ML440-Red" },
			}});
			levelConfiguration.Add(460, new LevelHordesConfig { monstersBase = 5000, levelMonsterConfig = new List<LevelMonsterConfig>{
				new LevelMonsterConfig { percent = 87, monsterName = "ML460-Green" },
				new LevelMonsterConfig { percent = 9, monsterName = "ML460-Yellow" },
				new LevelMonsterConfig { percent = 4, monsterName = "ML460-Red" },
			}});
			levelConfiguration.Add(480, new LevelHordesConfig { monstersBase = 5000, levelMonsterConfig = new List<LevelMonsterConfig>{
				new LevelMonsterConfig { percent = 87, monsterName = "ML480-Green" },
				new LevelMonsterConfig { percent = 9, monsterName = "ML480-Yellow" },
				new LevelMonsterConfig { percent = 4, monsterName = "ML480-Red" },
			}});
			// Covers levels 500 to 665 and ends the regular 20-level spacing.
			levelConfiguration.Add(500, new LevelHordesConfig { monstersBase = 5000, levelMonsterConfig = new List<LevelMonsterConfig>{
				new LevelMonsterConfig { percent = 87, monsterName = "ML500-Green" },
				new LevelMonsterConfig { percent = 9, monsterName = "ML500-Yellow" },
				new LevelMonsterConfig { percent = 4, monsterName = "ML500-Red" },
			}});
			// Covers level 666 and every level above it. It uses only the name "ML500-Red" at 100
			// percent, the same name as in the 500 band.
			levelConfiguration.Add(666, new LevelHordesConfig { monstersBase = 5000, levelMonsterConfig = new List<LevelMonsterConfig>{
				new LevelMonsterConfig { percent = 100, monsterName = "ML500-Red" },
			}});
		}

		/// <summary>
		/// Returns the settings of the highest key not above level. Example: level 45 passes keys
		/// 1, 2, 6, 20 and 40, stops at 60, and returns the 40 entry; level 1000 returns the 666
		/// entry.
		/// </summary>
		public static LevelHordesConfig GetLevelConfig(int level)
		{
			// Returned unchanged for levels below 1, such as 0 or negative values, giving
			// monstersBase 0 and a null levelMonsterConfig list.
			LevelHordesConfig levelConfig = new LevelHordesConfig();

			foreach(KeyValuePair<int, LevelHordesConfig> el in levelConfiguration)
			{
				if (el.Key <= level)
				{
					levelConfig = el.Value;
				}
				else
				{
					// Keys only grow from here, so no later entry can match.
					break;
				}
			}

			// The struct is copied on return, but levelMonsterConfig still refers to the same List
			// stored in the table, so changing that list alters the shared configuration.
			return levelConfig;
		}

		/// <summary>
		/// Returns the key of the band that level falls into, using the same walk as
		/// GetLevelConfig. Example: level 45 gives 40, level 5 gives 2, level 700 gives 666.
		/// </summary>
		public static int GetBaseLevel(int level)
		{
			// Stays 0 when level is below the first key, so 0 means no band matched.
			int baseLevel = 0;
			
			foreach(KeyValuePair<int, LevelHordesConfig> el in levelConfiguration)
			{
				if (el.Key <= level)
				{
					baseLevel = el.Key;
				}
				else
				{
					break;
				}
			}
			
			return baseLevel;
		}
	}
}
