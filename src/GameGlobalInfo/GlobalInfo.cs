/*
 * Static state shared across scenes: saved progress, the selected level, per-level kill targets,
 * timer settings and flags that the gameplay scripts read and set.
 */
using UnityEngine;



namespace GameGlobalInfo

{
	public static class GlobalInfo

	{

		public static int getMaxLevel(){

				

			// PlayerPrefs.GetInt yields 0 when "MaxLevel" was never saved.
			return PlayerPrefs.GetInt("MaxLevel");

				

		}

		public static bool hideBanner = false;

		public static bool isHeyzapFetch = false;

		public static bool isLeadbolt = true;



		public static bool soundFlag = true;



		public enum enumGameState

		{

			Ingame,

			LevelEnd,

		}

		

		public static enumGameState gameState = enumGameState.Ingame;

		

		public static int selLevelNo = 0;

		

		/// <summary>
		/// Each array has one entry per level, indexed by selLevelNo; a level is won when every
		/// count reaches its entry, and 0 means none of that group is needed.
		/// </summary>
		public static int[] swimmanKills = new int[5] {3,5,10,0,0};

		

		public static int[] boatmanKills = new int[5] {2,0,0,0,0};

		

		public static int[] yachtmanKills = new int[5] {0,0,3,8,0};

		

		public static int[] beachmanKills = new int[5] {0,3,0,0,0};

		

		public static int[] housemanKills = new int[5] {0,0,0,0,10};

		

		



		public static float timeLimit = 15.0f;



		public static int initTimeLimit = 40;



		public static float currTimes = 0.0f;




		public static bool groundFlag = false;


		public static float shake = 0.0f;

		



	}
}
