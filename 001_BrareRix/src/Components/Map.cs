/*
 * Stores a stage's background and front map names and the hero's starting x and y as keyed values
 * in an entity component. Each property reads and writes through Get and Set under its static key.
 * StageLogic.ConvertStageFromEntityToClass reads these through IMap to build a Stage.
 */
using Talvovik.EntitySystem;
using BrareRix.Components;

namespace BrareRix.Components
{
	public class Map : EntityComponent, IMap
	{
		public static readonly string BACKGROUNDMAP = "BackgroundMap";
		public static readonly string FRONTMAP = "FrontMap";
		public static readonly string HEROINITIALPOSITIONX = "HeroInitialPositionX";
		public static readonly string HEROINITIALPOSITIONY = "HeroInitialPositionY";

		public string BackgroundMap
		{
			get { return Get<string>(BACKGROUNDMAP); }
			set { Set<string>(BACKGROUNDMAP, value); }
		}
		
		public string FrontMap 
		{
			get { return Get<string>(FRONTMAP); }
			set { Set<string>(FRONTMAP, value); }
		}
		
		public float HeroInitialPositionX 
		{
			get { return Get<float>(HEROINITIALPOSITIONX); }
			set { Set<float>(HEROINITIALPOSITIONX, value); }
		}

		public float HeroInitialPositionY 
		{
			get { return Get<float>(HEROINITIALPOSITIONY); }
			set { Set<float>(HEROINITIALPOSITIONY, value); }
		}

		public Map () : this (string.Empty, string.Empty, 0f, 0f) {}
		/// <summary>
		/// All four properties are set here, so the parameterless form stores empty names and a
		/// position of 0, 0.
		/// </summary>
		public Map (string background, string front = "", float heroX = 0f, float heroY = 0f)
		{
			BackgroundMap = background;
			FrontMap = front;
            HeroInitialPositionX = heroX;
            HeroInitialPositionY = heroY;
		}
	}
}
