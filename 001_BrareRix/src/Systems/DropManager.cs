/*
 * Randomly decides whether a drop happens and reports its position through a static event.
 */
using System;
using UnityEngine;
using Talvovik;
using Talvovik.IO;
using Talvovik.EntitySystem;


namespace BrareRix.Systems
{
	public class DropManager
	{
		public static int GiveDropRate = 500;

		public delegate void GeneratedDrop(Vector3 position);

		public static GeneratedDrop onGeneratedDrop;

		public static void GenerateDrop(Vector3 touchPosition, int killedMonsters)
		{
			System.Random RandomNumber = new System.Random();
			// With a rate of 500, Next yields 0 to 499, so the chance is (killedMonsters+1)/500,
			// and 499 kills or more always drops.
			if (RandomNumber.Next(0,GiveDropRate) <= killedMonsters)
			{
				if (onGeneratedDrop != null)
				{	
					onGeneratedDrop(touchPosition);
				}
			}
		}
	}
}
