/*
 * Holds game-wide state as static fields, together with the PlayerPrefs key for each stored value
 * and helpers that act on that state. createPowerUpsDic builds the front and back power-up
 * collections, which getPrefs fills from PlayerPrefs and setPrefs writes back, so it has to run
 * before either. updateBaseHP derives ball timing, power damage and block, boss and chest HP from
 * the loaded progress and from StaticRules. The payment helpers deduct currency, stage the new
 * state, and open a shortage window through GenericWindowController.controller when funds are
 * short.
 */
using UnityEngine;
using UnityScript.Lang;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class StaticVariables : MonoBehaviour {

	/**Debug **/
	[System.NonSerialized]
	public static bool isDebug;
	/** End **/
	
	/** BallBonus **/
	[System.NonSerialized]
	public static bool isRightPowerShoot;
	
	/** Blocks stats*/
	[System.NonSerialized]
	public static int tempBlockHit;
	[System.NonSerialized]
	public static int tempBlockDestroy;
	
	/// <summary>
	/// Lifetime totals, unlike the temp counters, are never reset here; setPrefs stores them and
	/// getPrefs restores them.
	/// </summary>
	[System.NonSerialized]
	public static int blockHit;
	[System.NonSerialized]
	public static int blockDestroy;
	/** End **/
	
	/** balls stats*/
	[System.NonSerialized]
	public static int ballsShoot;
	/** End **/

	/** Star stats*/
	[System.NonSerialized]
	public static int tempStarCollected;
	[System.NonSerialized]
	public static int StarCollected;
	
	[System.NonSerialized]
	public static int StarInChest;
	
	[System.NonSerialized]
	public static int StarChestIsEnd;
	/** End **/
	
	/** Menu STUFF, Yes STATIC inside of STATIC*/
	/** chest */
	[System.NonSerialized]
	public static bool canCollectChest;
	/** end */
	
	/** End **/
	
	/** Game and Levels STUFF> **/
	[System.NonSerialized]
	public static bool shootIsCancel;
	[System.NonSerialized]
	public static bool canShoot;
	[System.NonSerialized]
	public static int totalBlockIn;
	[System.NonSerialized]
	public static Vector3 ballsLocalPosition;
	[System.NonSerialized]
	public static int fontInUse;
	[System.NonSerialized]
	public static int backinUse;
	[System.NonSerialized]
	public static Vector2 vectorShoot;
	/** End **/
	
	/** Other STAT **/
	
	[System.NonSerialized]
	public static int totalStars;
	
	/** To check **/
	[System.NonSerialized]
	public static Array BallProgressionPrice;
	[System.NonSerialized]
	public static Array GoldPerlevelArray;
	[System.NonSerialized]
	public static Array CardPerlevelArray;
	[System.NonSerialized]
	public static Array DommagePerlevelArray;
	/** End **/
	
	[System.NonSerialized]
	public static int baseLevelBlockHP;
	
	[System.NonSerialized]
	public static int TotalBallStrengh;
	
	[System.NonSerialized]
	public static int CurrentFloorHP;
	
	[System.NonSerialized]
	public static int maxFloorHP;
	
	/// <summary>
	/// Set to 1 by GenericWindowController.clickRate, which also stores it; getPrefs reads it back,
	/// but setPrefs does not write it.
	/// </summary>
	[System.NonSerialized]
	public static int rateApp;
	[System.NonSerialized]
	public static string PrefRateApp = "RateApp";
	
	[System.NonSerialized]
	public static string PrefblockHit = "PrefblockHit";
	[System.NonSerialized]
	public static string PrefblockDestroy = "PrefblockDestroy";
	[System.NonSerialized]
	public static string PrefballsShoot = "PrefballsShoot";
	
	[System.NonSerialized]
	public static int CurrentLevel_F1;
	[System.NonSerialized]
	public static string PrefCurrentLevel_F1 = ("PrefCurrentLevel_F1");
	[System.NonSerialized]
	public static int CurrentCard_F1;
	[System.NonSerialized]
	public static string PrefCurrentCard_F1 = ("PrefCurrentCards_F1");
	[System.NonSerialized]
	public static int CurrentCard_F2;
	[System.NonSerialized]
	public static string PrefCurrentCard_Ball = ("PrefCurrentCard_Ball");

	[System.NonSerialized]
	public static int LevelSinceUpdate;
	[System.NonSerialized]
	public static string PrefLevelSinceUpdate = "LevelSinceUpdate";

	[System.NonSerialized]
	public static int lastLeveltryBaseHP;
	[System.NonSerialized]
	public static string PreflastLeveltryBaseHP = "PreflastLeveltryBaseHP";
	[System.NonSerialized]
	public static int lastLevelWin;
	
	[System.NonSerialized]
	public static int OpenChestAt = 50;
	
	[System.NonSerialized]
	public static string PreflastLevelWin = "PreflastLevelWin";
	
	[System.NonSerialized]
	public static float CardScrollTo = 1f;
	[System.NonSerialized]
	public static float ShopScrollTo = 1f;
	
	[System.NonSerialized]
	public static int isFirstLaunch;
	
	/// <summary>
	/// Filled by createPowerUpsDic; the dictionary and the list of each side hold the same powerUp
	/// objects, keyed by namePower.
	/// </summary>
	[System.NonSerialized]
	public static Dictionary<string, powerUp> powerFrontDic;
	[System.NonSerialized]
	public static List<powerUp> powerFrontList;
	
	[System.NonSerialized]
	public static Dictionary<string, powerUp> powerBackDic;
	[System.NonSerialized]
	public static List<powerUp> powerBacklist;
	
	[System.NonSerialized]
	public static Array frontArraynames;
	[System.NonSerialized]
	public static Array backArraynames;

	/** Multiplyer //////**/
	[System.NonSerialized]
	public static int addFloorCollision;

	[System.NonSerialized]
	public static string PrefStarChestIsEnd = "PrefStarChestIsEnd";

	[System.NonSerialized]
	public static int maxLine = 22;


	/** Chest, Maybe stay Static... whatever it work*/
	[System.NonSerialized]
	public static Array LockChestPrefArray;
	[System.NonSerialized]
	public static Array LockChestArray;

	[System.NonSerialized]
	public static string PrefWaitingChest = "PrefWaitingChest";
	/// <summary>
	/// Stored as a string under PrefWaitingChest; first launch writes it empty.
	/// </summary>
	[System.NonSerialized]
	public static string WaitingChest = string.Empty;

	/// <summary>
	/// Shared loop cursors for getPrefs and setPrefs, both of which reset them to 0 before looping.
	/// </summary>
	[System.NonSerialized]
	private static int countFront;
	[System.NonSerialized]
	private static int countBack;
	
	
	//===============================
	/** Tutorials */
	
	[System.NonSerialized]
	public static bool tuto_powerUpPaid;
	
	[System.NonSerialized]
	public static int Tuto_powerUp;
	[System.NonSerialized]
	public static string PrefTuto_powerUp = "PrefTuto_powerUp";
	[System.NonSerialized]
	public static int FirstPowerUp;
	[System.NonSerialized]
	public static string PrefFirstPowerUp = "PrefFirstPowerUp";
	
	
	[System.NonSerialized]
	public static int Tuto_shooting;
	[System.NonSerialized]
	public static string PrefTuto_shooting = "prefTuto_shooting";
	
	[System.NonSerialized]
	public static int Tuto_blockWall;
	[System.NonSerialized]
	public static string PrefTuto_blockWall = "PrefTuto_blockWall";
	
	[System.NonSerialized]
	public static int Tuto_blockClose;
	[System.NonSerialized]
	public static string PrefTuto_blockClose = "PrefTuto_blockClose";
	
	[System.NonSerialized]
	public static int Tuto_chest;
	[System.NonSerialized]
	public static string PrefTuto_chest = "PrefTutu_chest";
	
	[System.NonSerialized]
	public static int Tuto_ballUpgrade;
	[System.NonSerialized]
	public static string PrefTuto_ballUpgrade = "PrefTuto_ballUpgrade";
	
	[System.NonSerialized]
	public static int Tuto_oneMore;
	[System.NonSerialized]
	public static string PrefTuto_oneMore = "PrefTuto_oneMore";
	
	[System.NonSerialized]
	public static int Tuto_starChest;
	[System.NonSerialized]
	public static string PrefTuto_starChest = "PrefTuto_starChest";
	
	[System.NonSerialized]
	public static int Tuto_powerUpInGame;
	[System.NonSerialized]
	public static string PrefTuto_powerUpInGame = "PrefTuto_powerUpInGame";
	
	[System.NonSerialized]
	public static int Tuto_bomb;
	[System.NonSerialized]
	public static string PrefTuto_bomb = "PrefTuto_bomb";
	
	//==================== End of tuto
	
	/** Blockstuff forever static :/*******/
	[System.NonSerialized]
	public static string CurrentChestNum;
	[System.NonSerialized]
	public static Gradient BlockcolorGradient;
	[System.NonSerialized]
	public static bool IsFirstImapct;
	[System.NonSerialized]
	public static int floorCollisionAmount;
	[System.NonSerialized]
	public static int currentLine;
	[System.NonSerialized]
	public static float blockMultiplyAmount;
	[System.NonSerialized]
	public static float maxMultiplier;
	[System.NonSerialized]
	public static int baseBlockHP;
	[System.NonSerialized]
	public static int baseBossHP;
	[System.NonSerialized]
	public static int baseChestHP;
	
	/** Balls stuff too..** /*/
	[System.NonSerialized]
	public static float ballSpeed;
	[System.NonSerialized]
	public static float ballForce;
	[System.NonSerialized]
	public static float ballDelay;
	
	/**Res and  power **/
	[System.NonSerialized]
	public static int baseBalls;
	[System.NonSerialized]
	public static int power1Dommage;
	[System.NonSerialized]
	public static int power2Dommage;
	
	
	/// <summary>
	/// Declared before ballOrigine because static initializers run in textual order; placed after
	/// it, ballOrigine would read FloorY as 0.
	/// </summary>
	[System.NonSerialized]
	public static float FloorY = -9.44f;
	
	[System.NonSerialized]
	public static int F1Dommage;
	
	
	[System.NonSerialized]
	public static string scene = "game";
	
	[System.NonSerialized]
	public static Vector3 ballOrigine = new Vector3(2.5f, FloorY, 0);
	
	[System.NonSerialized]
	public static string PrefCurrentLevel = "PrefCurrentLevel";
	[System.NonSerialized]
	public static string PrefCurrentGold = "PrefCurrentGold";
	[System.NonSerialized]
	public static string PrefCurrentGem = "PrefCurrentGem";
	[System.NonSerialized]
	public static string PrefcurrentBallAmount = "PrefcurrentBallAmount";
	[System.NonSerialized]
	public static string PrefcurrentBallStreng = "PrefcurrentBallStreng";
	[System.NonSerialized]
	public static string PreftotalStars = "PreftotalStars";
	
	/// <summary>
	/// These values stand until getPrefs loads saved ones; on first launch getPrefs writes other
	/// defaults (100 gold, 4 balls) to PlayerPrefs but leaves these fields unchanged.
	/// </summary>
	[System.NonSerialized]
	public static int currentLevel = 1;
	[System.NonSerialized]
	public static int currentGold = 500;
	[System.NonSerialized]
	public static int currentGem = 10;
	
	[System.NonSerialized]
	public static int currentBallAmount = 5;
	[System.NonSerialized]
	public static int currentBallStreng = 1;
	
	[System.NonSerialized]
	public static int MaxBallAmount = 80;
	
	[System.NonSerialized]
	public static int tempBallcount = 1;
	[System.NonSerialized]
	public static int ballCount = 1;

	[System.NonSerialized]
	public static float shootingTime = 2;
	
	[System.NonSerialized]
	public static Array PFnames = new Array(new object[] {"F1", "F2", "F3", "F4"});
	/// <summary>
	/// Four entries each, matching the four front names; amounts start at 0 and levels at 1.
	/// </summary>
	[System.NonSerialized]
	public static int[] PFcardAmount = new int[4];
	[System.NonSerialized]
	public static int[] PFcardlevel = new int[] {1, 1, 1, 1};
	
	[System.NonSerialized]
	public static Array PrefPFcardAmount = new Array(new object[] {"F1CardAmount","F2CardAmount","F3CardAmount","F4CardAmount"});
	[System.NonSerialized]
	public static Array PrefPFcardlevel = new Array(new object[] {"F1CardLevel","F2CardLevel","F3CardAmount","F4CardAmount"});
	
	[System.NonSerialized]
	public static Array PBnames = new Array(new object[] {"B1", "B2", "B3","B4"});
	[System.NonSerialized]
	public static int[] PBcardAmount = new int[4];
	[System.NonSerialized]
	public static int[] PBcardlevel = new int[] {1, 1, 1, 1};
	
	[System.NonSerialized]
	public static Array PrefPBcardAmount = new Array(new object[] {"B1CardAmount","B2CardAmount","B3CardAmount","B4CardAmount"});
	[System.NonSerialized]
	public static Array PrefPBcardlevel = new Array(new object[] {"B1CardLevel","B2CardLevel","B3CardLevel","B4CardLevel"});


	/** Setting */
	[System.NonSerialized]
	public static int MasterSound = 1;
	[System.NonSerialized]
	public static string PrefMasterSound = "PrefMasterSound";

	/** StarChestIsEnd */
	[System.NonSerialized]
	public static string PrefStarInChest = "PrefStarInChest";
	
	[System.NonSerialized]
	public static string PrefmaxFloorHP = "PrefmaxFloorHP";



	/// <summary>
	/// Clears only the per-round counters, while blockHit and blockDestroy keep accumulating.
	/// </summary>
	public static void resetBlockStats()
	{
		tempBlockHit = 0;
		tempBlockDestroy = 0;
	}
	
	/// <summary>
	/// Each hit bumps both the per-round counter and the lifetime counter.
	/// </summary>
	public static void FblockHit()
	{
		tempBlockHit ++;
		blockHit ++;
	}
	
	public static void FblockDestroy()
	{
		tempBlockDestroy ++;
		blockDestroy ++;
	}
	
	/// <summary>
	/// Rebuilds both sides from scratch, so a second call discards the earlier powerUp objects and
	/// any state on them. List order follows the names array, so index 0 is F1 or B1, and
	/// Dictionary.Add throws if two names are equal.
	/// </summary>
	public static void createPowerUpsDic ()
	{
		frontArraynames = new Array (new object[] {"F1","F2","F3","F4"});
		backArraynames = new Array (new object[] {"B1","B2","B3","B4"});
	
		powerFrontDic = new Dictionary<string, powerUp>();
		powerBackDic = new Dictionary<string, powerUp>();
		
		powerFrontList = new List<powerUp>();
		powerBacklist = new List<powerUp>();
		powerUp PU;
		
		for (int loop = 0; loop<frontArraynames.length; loop++)
		{
			PU = new powerUp((string)frontArraynames[loop],0,1,loop);
			
			PU.typeOf= "collide";

			PU.currentLevel = 1;
			PU.updateSprites();
			PU.rewardSubTitle = "Front line PowerUp!";
			
			powerFrontDic.Add(PU.namePower, PU);
			powerFrontList.Add(PU);
			
		}
		
		for (int loop = 0; loop<backArraynames.length; loop++)
		{
			PU = new powerUp((string)backArraynames[loop],0,1,loop);
			
			PU.typeOf = "collide";
			
			PU.currentLevel = 1;
			PU.updateSprites();
			PU.rewardSubTitle = "Back line PowerUp!";

			powerBackDic.Add(PU.namePower, PU);
			powerBacklist.Add(PU);
		}

	}
	
	/// <summary>
	/// Flushes staged PlayerPrefs values to storage; setPrefs, updateBaseHP and the payment helpers
	/// stage values without calling this.
	/// </summary>
	public static void savePrefs ()
	{
		PlayerPrefs.Save();
	}
	
	
	/// <summary>
	/// Needs createPowerUpsDic to have run, since it indexes powerFrontList and powerBacklist. A
	/// missing firstLaunch key reads as 0, which marks a first launch.
	/// </summary>
	public static void getPrefs()
	{
		isFirstLaunch = PlayerPrefs.GetInt ("firstLaunch");

		// First launch writes defaults to PlayerPrefs only. The power-up loops below then read
		// keys that are not yet set and get 0, replacing the level of 1 given in
		// createPowerUpsDic.
		if (isFirstLaunch == 0)
		{	
			PlayerPrefs.SetInt ("firstLaunch", 1);
				PlayerPrefs.SetInt (PrefMasterSound, MasterSound);
				PlayerPrefs.SetInt (PrefmaxFloorHP, 5);
				
				PlayerPrefs.SetInt (PrefCurrentLevel, 1);
				PlayerPrefs.SetInt (PrefCurrentGold, 100);
				PlayerPrefs.SetInt (PrefCurrentGem, 10);
				PlayerPrefs.SetInt (PrefcurrentBallAmount, 4);
				PlayerPrefs.SetInt (PrefcurrentBallStreng, 1);
			

				PlayerPrefs.SetInt (PreflastLevelWin, 0);
				PlayerPrefs.SetInt (PreflastLeveltryBaseHP, 9);
				
				PlayerPrefs.SetString (PrefWaitingChest, string.Empty);
				PlayerPrefs.SetInt (PrefTuto_starChest, 0);
		}
		else
		{
				// On later launches any key never written reads as 0, for example rateApp before
				// the player rated.
				MasterSound = PlayerPrefs.GetInt (PrefMasterSound);
				rateApp = PlayerPrefs.GetInt (PrefRateApp);
				
				blockHit = PlayerPrefs.GetInt (PrefblockHit);
				blockDestroy = PlayerPrefs.GetInt (PrefblockDestroy);
				ballsShoot = PlayerPrefs.GetInt (PrefballsShoot);
				
				Tuto_powerUp = PlayerPrefs.GetInt (PrefTuto_powerUp);
				Tuto_shooting = PlayerPrefs.GetInt (PrefTuto_shooting);
				Tuto_starChest = PlayerPrefs.GetInt (PrefTuto_starChest);
				Tuto_powerUpInGame = PlayerPrefs.GetInt (PrefTuto_powerUpInGame);
				Tuto_bomb = PlayerPrefs.GetInt (PrefTuto_bomb);
				Tuto_chest = PlayerPrefs.GetInt (PrefTuto_chest);
				Tuto_blockWall = PlayerPrefs.GetInt (PrefTuto_blockWall);
				Tuto_blockClose = PlayerPrefs.GetInt (PrefTuto_blockClose);
				Tuto_ballUpgrade = PlayerPrefs.GetInt (PrefTuto_ballUpgrade);
				Tuto_oneMore = PlayerPrefs.GetInt (PrefTuto_oneMore);
		
				lastLeveltryBaseHP = PlayerPrefs.GetInt (PreflastLeveltryBaseHP);
				lastLevelWin = PlayerPrefs.GetInt (PreflastLevelWin);
				
				totalStars = PlayerPrefs.GetInt (PreftotalStars);
				
				maxFloorHP = PlayerPrefs.GetInt (PrefmaxFloorHP);


				LevelSinceUpdate = PlayerPrefs.GetInt (PrefLevelSinceUpdate);

	
				currentLevel = PlayerPrefs.GetInt (PrefCurrentLevel);
				currentGold = PlayerPrefs.GetInt (PrefCurrentGold);
				currentGem = PlayerPrefs.GetInt (PrefCurrentGem);
				currentBallAmount = PlayerPrefs.GetInt (PrefcurrentBallAmount);
				currentBallStreng = PlayerPrefs.GetInt (PrefcurrentBallStreng);
				
				StarInChest = PlayerPrefs.GetInt (PrefStarInChest);
				StarChestIsEnd = PlayerPrefs.GetInt (PrefStarChestIsEnd);
				WaitingChest = PlayerPrefs.GetString(PrefWaitingChest);
		}
		
		countFront = 0;
		countBack = 0;
		// Loads each power-up's level, card count, in-use flag and new flag from that power-up's
		// own keys.
		for (; countFront<powerFrontList.Count;)
		{
			 powerFrontList[countFront].currentLevel = PlayerPrefs.GetInt (powerFrontList[countFront].PrefCurrentLevel);
			 powerFrontList[countFront].cardAmount =  	PlayerPrefs.GetInt (powerFrontList[countFront].PrefCardAmount);
			 powerFrontList[countFront].inUse = PlayerPrefs.GetInt(powerFrontList[countFront].PrefisInUse);
			 powerFrontList[countFront].isNew = PlayerPrefs.GetInt(powerFrontList[countFront].PrefisNew);
			
			countFront++;
		}
		
		for (; countBack<powerFrontList.Count;)
		{
			 powerBacklist[countBack].currentLevel = PlayerPrefs.GetInt (powerBacklist[countBack].PrefCurrentLevel);
			 powerBacklist[countBack].cardAmount =  PlayerPrefs.GetInt (powerBacklist[countBack].PrefCardAmount);
			 powerBacklist[countBack].inUse = PlayerPrefs.GetInt(powerBacklist[countBack].PrefisInUse);
			 powerBacklist[countBack].isNew = PlayerPrefs.GetInt(powerBacklist[countBack].PrefisNew);
			 
			countBack++;
		}
			// Debug mode replaces the loaded gem count with 10000 in memory, and the next setPrefs
			// stores it.
			if (isDebug)
			{
				currentGem = 10000;
			}
	}
	
	

	
	
	
	
	
	/// <summary>
	/// Stages the in-memory progress with SetInt and SetString but does not flush; savePrefs
	/// commits it. Tutorial flags and rateApp are not written here.
	/// </summary>
	public static void setPrefs()
	{
		Debug.Log("//////////////////// pref is set");
		countFront = 0;
		countBack = 0;
		
		isFirstLaunch = PlayerPrefs.GetInt ("firstLaunch");
	
			PlayerPrefs.SetInt (PrefMasterSound, MasterSound);
			
			PlayerPrefs.SetInt (PrefblockHit, blockHit);

			PlayerPrefs.SetInt (PrefblockDestroy, blockDestroy);
			PlayerPrefs.SetInt (PrefballsShoot, ballsShoot);
			
			PlayerPrefs.SetInt (PreflastLevelWin, lastLevelWin);
			PlayerPrefs.SetInt (PreflastLeveltryBaseHP, lastLeveltryBaseHP);
	
			PlayerPrefs.SetInt (PrefmaxFloorHP, maxFloorHP);
		
			PlayerPrefs.SetInt (PrefLevelSinceUpdate, LevelSinceUpdate);


			PlayerPrefs.SetInt (PrefCurrentLevel, currentLevel);
			PlayerPrefs.SetInt (PrefCurrentGold, currentGold);
			PlayerPrefs.SetInt (PrefCurrentGem, currentGem);
			PlayerPrefs.SetInt (PrefcurrentBallAmount, currentBallAmount);
			PlayerPrefs.SetInt (PrefcurrentBallStreng, currentBallStreng);
	
	
				PlayerPrefs.SetString (PrefWaitingChest, WaitingChest);		
							
			PlayerPrefs.SetInt (PreftotalStars, totalStars);
			
			PlayerPrefs.SetInt (PrefStarInChest, StarInChest);
			PlayerPrefs.SetInt (PrefStarChestIsEnd, StarChestIsEnd);
	
		
		for (; countFront<powerFrontList.Count;)
		{
			 PlayerPrefs.SetInt(powerFrontList[countFront].PrefCurrentLevel, powerFrontList[countFront].currentLevel);
			 PlayerPrefs.SetInt ( powerFrontList[countFront].PrefCardAmount,  powerFrontList[countFront].cardAmount);
			 PlayerPrefs.SetInt(powerFrontList[countFront].PrefisInUse, powerFrontList[countFront].inUse);
			 PlayerPrefs.SetInt(powerFrontList[countFront].PrefisNew,  powerFrontList[countFront].isNew);
			
			countFront++;
		}
		
		for (; countBack<powerFrontList.Count;)
		{
			 PlayerPrefs.SetInt( powerBacklist[countBack].PrefCurrentLevel,  powerBacklist[countBack].currentLevel);
			 PlayerPrefs.SetInt(powerBacklist[countBack].PrefCardAmount,  powerBacklist[countBack].cardAmount);
			 PlayerPrefs.SetInt( powerBacklist[countBack].PrefisInUse,  powerBacklist[countBack].inUse);
			 PlayerPrefs.SetInt(powerBacklist[countBack].PrefisNew,  powerBacklist[countBack].isNew);
			 
			countBack++;
		}
	}
	
	

	
	/// <summary>
	/// Scales 0-255 channels to Unity's 0-1 range, and the Vector4 converts implicitly to Color; 50
	/// becomes 50/255 ≈ 0.196.
	/// </summary>
	public static Color Color255(float r, float g, float b, float a)
	{
    	return new Vector4(r/255, g/255, b/255, a/255);
	}
	
	
	[System.NonSerialized]
	public static Color color1 = Color255(50, 220, 255, 255);
	[System.NonSerialized]
	public static Color color2 = Color255(50, 220, 255, 255);
	
	/// <summary>
	/// Declared after color1 and color2, so it captures their already set values.
	/// </summary>
	[System.NonSerialized]
	public static Array colorArray = new Array(new object[] {color1, color2});
	
	/// <summary>
	/// BlockcolorGradient must be assigned before this is called; time is the position along the
	/// gradient.
	/// </summary>
	public static Color getColorGradient(float time)
	{
		return BlockcolorGradient.Evaluate(time);
	}
	
	/// <summary>
	/// Integer Random.Range excludes max, so the result is true with chance 1 in max. coinFlip(3)
	/// rolls 0, 1 or 2 and is true only on 0, and max 1 is always true.
	/// </summary>
	public static bool coinFlip (int max)
	{
		bool flip = false;
		
		int randomCoin;
		
		randomCoin = Random.Range(0,max);
		if (randomCoin == 0)
		{
			flip = true;
		}	
		else
		{
			flip = false;
		}
		
	return flip;
	}
// Tell if block will be muliplied or not
	public static bool multiplyBlock ()
	{
		bool multiplied = false;
		
		// Both fields are reset on every call, so callers read blockMultiplyAmount right
		// afterwards; 1 means the block is not multiplied.
		maxMultiplier = 5;
		
		blockMultiplyAmount = 1;
		
		if(coinFlip(3))
			{
			
			// Float Random.Range includes both ends, so flooring a roll between 1.5 and 5 gives 1
			// through 4, or 5 only at the exact upper bound. A multiplied roll can therefore still
			// give 1.
			blockMultiplyAmount =  Mathf.Floor(Random.Range(1.5f,maxMultiplier));
			multiplied = true;
			}
	return multiplied;
	}
	
	/// <summary>
	/// Returns the largest dommage across both lists, starting from 0, so empty lists or only
	/// negative values give 0.
	/// </summary>
	public static float CalculateBestPUDommage()
	{
		
		int loopFront;
		int loopBack;
		float temp;
		float best;
		
		
		loopFront = 0;
		loopBack = 0;
		temp = 0;
		best = 0;
		
		for (; loopFront<powerFrontList.Count;loopFront++)
		{
			temp = powerFrontList[loopFront].dommage;
			if (temp > best)
			{
				best = temp;
			}
		}
		
		loopFront = 0;
		
		for (; loopBack<powerBacklist.Count;loopBack++)
		{
			temp = powerBacklist[loopBack].dommage;
			if (temp > best)
			{
				best = temp;
			}
		}
		
		return best;
	}
	
	
	/// <summary>
	/// Calls StaticRules.getRules first so the rule values read below are current. It relies on
	/// ball amount, ball strength, currentLevel and lastLevelWin already being loaded.
	/// </summary>
	public static void updateBaseHP()
	{
		StaticRules.getRules();
		
		int maxdiffculty = (int)StaticRules.maxDifficulty;
		float bestPowerUpDommage = CalculateBestPUDommage();
		
		// With 5 balls, the delay 2/5 = 0.4 clamps to 0.2 and the force 0.5/15 ≈ 0.033 clamps to
		// 0.07. With 80 balls, the delay 0.025 clamps to 0.07 and the force 0.53 clamps to 0.1.
		ballDelay = Mathf.Clamp (shootingTime/currentBallAmount, 0.07f,0.2f);
		ballForce = Mathf.Clamp (((currentBallAmount*0.1f)/15), 0.07f, 0.1f);
		
		maxFloorHP = StaticRules.maxFloorHP;
		CurrentFloorHP = maxFloorHP;
		
		// For 5 balls at strength 1 this gives 5 × 10 = 50, so power1Dommage = 300 and
		// power2Dommage = 10 × 7 = 70.
		baseBalls = (currentBallAmount *(currentBallStreng+9));
		
		// Caps LevelSinceUpdate at the maximum difficulty truncated to int.
		if (LevelSinceUpdate > maxdiffculty)
		{
			LevelSinceUpdate = maxdiffculty;
		}
		power1Dommage = (baseBalls*6);
		power2Dommage = ((currentBallStreng+9)*7);
		
	
	Debug.Log ("/////////// lastLevelWin =" + lastLevelWin);
	// A lost level after level 1 replays the HP of the last attempt. A stored value of 0 means no
	// attempt was saved, so a fresh value is computed instead.
	if (lastLevelWin == 0 && currentLevel != 1)
	{
		baseBlockHP = lastLeveltryBaseHP;
		if (baseBlockHP == 0)
		{
			baseBlockHP = (int)Mathf.Ceil ( (baseBalls * StaticRules.difficulty) + (bestPowerUpDommage*0.1f));
		}
	}
	else
	{
		// The fresh value is ball damage scaled by difficulty, plus a tenth of the best power-up
		// damage, rounded up.
		baseBlockHP = (int)Mathf.Ceil ( (baseBalls * StaticRules.difficulty) + (bestPowerUpDommage*0.1f));
		Debug.Log("///baseBlockHP= "+baseBlockHP);
		
		// At this level the previous baseline is replaced by the fresh value, so the ramp below
		// takes its else branch and adds 5.3 percent.
		if (currentLevel == StaticRules.LevelStartRealHP)
		{
			lastLeveltryBaseHP = baseBlockHP;
		}
		
		// This ramps from the last value toward the fresh one. With last 100 and fresh 200, 100 +
		// 50 = 150 falls short, so HP = 100 + 34 = 134. With last 100 and fresh 120, 100 + 30
		// reaches 120, so HP = 100 + 9 (integer 8 percent).
		if (lastLeveltryBaseHP < baseBlockHP)
		{
			int temp = lastLeveltryBaseHP + ((baseBlockHP *25)/100);
			if (temp >= baseBlockHP)
			{
				baseBlockHP = lastLeveltryBaseHP + ((baseBlockHP *8)/100);
			}
			else
			{
				baseBlockHP = lastLeveltryBaseHP + ((baseBlockHP *17)/100);
			}
			
				
		}
		else
		{
			// When the fresh value is not above the last one, HP grows by 5.3 percent of the fresh
			// value, rounded up; last 100 and fresh 80 give ceil(104.24) = 105.
			baseBlockHP = (int)Mathf.Ceil (lastLeveltryBaseHP + ((baseBlockHP *5.3f)/100));
		}
		// Level 1 always reaches this branch, because the lost-level branch excludes it, and it
		// fixes HP at 10.
		if(currentLevel == 1)
		{
			baseBlockHP = 10;
		}
		
		Debug.Log ("///////////////baseBlockHP =" +baseBlockHP);
	}
		// Runs after both branches. Bosses get 7.7 to 10 times and chests 1.5 to 4 times the block
		// HP, truncated, so HP 10 gives a boss of 77 to 100.
		baseBossHP = (int)(baseBlockHP * Random.Range (7.7f,10f));
		
		baseChestHP = (int)(baseBlockHP * Random.Range (1.5f,4f));
		
		Debug.Log ("///baseBlockHP ==="+baseBlockHP);	
		Debug.Log ("///lastLeveltryBaseHP ==="+lastLeveltryBaseHP);	
		
		// The result becomes the baseline for the next attempt and is staged in PlayerPrefs
		// without a flush.
		lastLeveltryBaseHP = baseBlockHP;
	
		PlayerPrefs.SetInt (PreflastLeveltryBaseHP, lastLeveltryBaseHP);
		
	}
	public static void calculatePowerUpDommage ()
	{
	}
	
	/// <summary>
	/// Coroutine that runs only when a MonoBehaviour passes it to StartCoroutine. It blocks
	/// shooting for the given seconds, and when runs overlap, the first one to finish turns
	/// shooting back on.
	/// </summary>
	public static IEnumerator yieldCanShoot(float time)
	{
		canShoot = false;
		yield return new WaitForSeconds(time);
		canShoot = true;
	}
	
	/// <summary>
	/// Any value other than "front" selects the back list. Child i is bound to list entry i and
	/// recalculates its damage, so every child needs a powerUpLogic and the container may have no
	/// more children than the list has entries.
	/// </summary>
	public static void plugPowerUp(Transform container, string frontOrBack)
	{
		int loop;
		List<powerUp> list;
		powerUpLogic logic;
		
		if (frontOrBack == "front")
		{
			list = powerFrontList;
		}
		else
		{
			list = powerBacklist;
		}
		
		for (loop = 0; loop<container.childCount; loop++)
		{
			logic = container.GetChild(loop).gameObject.GetComponent<powerUpLogic>();
			logic.powerUpRef = list[loop];
			logic.powerUpRef.calculateDommage();
		}
	}
	
		/// <summary>
		/// Float Random.Range includes both ends, so Percent(100) is always true, Percent(30) is
		/// true about 30 percent of the time, and Percent(0) is true only on a roll of exactly 0.
		/// </summary>
		public static bool Percent(float percent)
		{
			bool result = false;
			
			float rnd = Random.Range(0f,100f);
			
			
			
			if(rnd <= percent)
			{
				result = true;
			}
			return result;
		}
		
	public static void getServerTime() 
		{
		}
		
		
		
	/// <summary>
	/// Adds up all card levels. A running sum of 0 is raised to 1. The total is then divided by 3
	/// with ball strength added, or by 2 without, and rounded up.
	/// </summary>
	public static int CalculateAverageCardLevel(bool includeBalls)
		{
			int result;
			float temp = 0;
			int loopFront;
			int loopBack;
			float returnResult;
			
			loopFront = 0;
			loopBack = 0;
			

				// Eight cards at level 1 sum to 8; with ball strength 1 the result is ceil(9/3) =
				// 3, and without balls it is ceil(8/2) = 4.
				for (; loopFront<powerFrontList.Count;)
				{
					temp += powerFrontList[loopFront].currentLevel;
					if (temp == 0)
					{
						temp =1;
					}
						loopFront++;
				}
	
				for (loopBack = 0; loopBack<powerBacklist.Count;)
				{
					temp += powerBacklist[loopBack].currentLevel;
					if (temp == 0)
					{
						temp =1;
					}
						loopBack++;
				}
			
			
			if (includeBalls == true)
			{
				temp += currentBallStreng;
				returnResult = Mathf.Ceil(temp/3);
			}
			else 
			{
				returnResult = Mathf.Ceil(temp/2);
			}
			result = (int)returnResult;
			return (result);
		}
	
	/// <summary>
	/// Deducts only when the balance covers the amount, then stages the whole state with setPrefs.
	/// A shortfall opens the NoGem window through GenericWindowController.controller, which is set
	/// in that controller's Start, so calling this earlier throws a NullReferenceException.
	/// </summary>
	public static bool PayInGem(int amount)
	{
		bool result = false;
				
				if (amount<=currentGem)
				{
				result = true;
				currentGem -= amount;
					setPrefs();
				}
				else
				{	Debug.Log("missing gems");
					
					GenericWindowController.controller.showWindow("NoGem");
					result = false;
				}
			
			return result;
	}
	
	/// <summary>
	/// Follows the same flow as PayInGem, using gold and the NoGold window; an amount equal to the
	/// balance succeeds and leaves 0.
	/// </summary>
	public static bool PayInGold(int amount)
	{
		bool result = false;
		
				if (amount<=currentGold)
				{
				
				result = true;
			
				currentGold -= amount;
					setPrefs();	
				}
				else
				{	Debug.Log("missing gold");
					
					GenericWindowController.controller.showWindow("NoGold");
								result = false;
				}
			return result;
	}

	/** End **/
	
	
}
