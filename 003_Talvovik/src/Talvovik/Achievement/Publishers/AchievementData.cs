/*
 * Entity component for achievements that holds one string, the GameCenter id, under the key
 * "GameCenterId" through the base Get/Set.
 */
using Talvovik;
using Talvovik.EntitySystem;
namespace Talvovik.Achievement.Publishers
{
	public class AchievementData : EntityComponent
	{
		public AchievementData() 
		{
		}

		public static readonly string GAMECENTER_ID = "GameCenterId";
		public string GameCenterId 
		{ 
			get{ return Get<string>(GAMECENTER_ID); }
			set{ Set<string>(GAMECENTER_ID,value);}
		}
}
}
