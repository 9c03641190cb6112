/*
 * Tests the game's static state against the engine stubs: the popups, saving and loading through
 * PlayerPrefs, the power-up catalogue and cards, the block HP rules, payments, stats, chance,
 * colours and the shooting pause. xUnit builds a new instance for each test, so the constructor
 * clears PlayerPrefs, turns debug off and rebuilds the catalogue every time. Other static fields
 * carry over from test to test, which is why each test sets the fields it reads. The helpers build
 * the popup tree and the card containers the way the scene holds them, capture console output and
 * set up a level before updateBaseHP. One test runs the example program twice as a separate
 * process.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using UnityEngine;
using Xunit;

// The game state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests
{
	public JobTests()
	{
		PlayerPrefs.DeleteAll();
		// With isDebug on, getPrefs ends with 10000 gems (see the later-launch test), which would
		// upset every test that reads gems.
		StaticVariables.isDebug = false;
		StaticVariables.createPowerUpsDic();
	}

	// The popups as the scene holds them: a root whose children are NoGold, NoGem and Rate.
	private static GenericWindowController Popups()
	{
		GameObject root = new GameObject("Popups");
		GenericWindowController windows = root.AddComponent<GenericWindowController>();
		windows.rootTransform = root.transform;
		windows.GO_NoGold = Child(root.transform, "NoGold");
		windows.GO_NoGem = Child(root.transform, "NoGem");
		windows.GO_Rate = Child(root.transform, "Rate");
		// The stub never calls Start, so it is called here. Afterwards no popup shows and the
		// static controller field points at this instance.
		windows.Start();
		return windows;
	}

	private static GameObject Child(Transform parent, string name)
	{
		GameObject child = new GameObject(name);
		child.transform.SetParent(parent);
		return child;
	}

	/// <summary>
	/// Joins the names of the active popups in child order, so "" means none shows and "NoGold"
	/// means only NoGold shows; NoGold and Rate together would read "NoGoldRate".
	/// </summary>
	private static string Shown(GenericWindowController windows)
	{
		string shown = "";
		for (int i = 0; i < windows.rootTransform.childCount; i++)
		{
			GameObject popup = windows.rootTransform.GetChild(i).gameObject;
			shown += popup.activeSelf ? popup.name : "";
		}
		return shown;
	}

	/// <summary>
	/// Replaces Console.Out with a StringWriter while the action runs, so the lines printed by the
	/// analytics and URL stubs can be asserted. The finally block puts the real writer back even if
	/// the action throws, so later tests still write to the console.
	/// </summary>
	private static string Output(Action action)
	{
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try
		{
			action();
		}
		finally
		{
			Console.SetOut(console);
		}
		return output.ToString();
	}

	/// <summary>
	/// Four cards match the four power-ups in each list, because plugPowerUp binds card i to entry
	/// i.
	/// </summary>
	private static Transform Cards()
	{
		Transform container = new GameObject("Cards").transform;
		for (int i = 0; i < 4; i++)
		{
			Child(container, "Card" + i).AddComponent<powerUpLogic>();
		}
		return container;
	}

	/// <summary>
	/// Sets every input the block HP test relies on: five balls of strength 1 give the target of 50
	/// named there, and lastWin and lastTry pick the retry or step case.
	/// </summary>
	private static void Level(int level, int lastWin, int lastTry)
	{
		StaticVariables.currentLevel = level;
		StaticVariables.lastLevelWin = lastWin;
		StaticVariables.lastLeveltryBaseHP = lastTry;
		StaticVariables.currentBallAmount = 5;
		StaticVariables.currentBallStreng = 1;
		StaticVariables.LevelSinceUpdate = 0;
		StaticVariables.updateBaseHP();
	}

	[Fact]
	public void Popups_start_hidden_show_by_name_report_the_screen_and_close()
	{
		GenericWindowController windows = Popups();
		Assert.Same(windows, GenericWindowController.controller);
		Assert.Equal("", Shown(windows));

		// showWindow reports the screen to the analytics stub, whose printed name is matched here.
		// The key "RateApp" opens the child named Rate.
		Assert.Contains("NoGoldWindow", Output(() => windows.showWindow("NoGold")));
		Assert.Equal("NoGold", Shown(windows));
		windows.clickClose();
		Assert.Contains("NoGemWindow", Output(() => windows.showWindow("NoGem")));
		Assert.Equal("NoGem", Shown(windows));
		windows.clickClose();
		Assert.Contains("RateApp", Output(() => windows.showWindow("RateApp")));
		Assert.Equal("Rate", Shown(windows));
		// An unknown name leaves the popup that already shows as it is.
		windows.showWindow("Shop");
		Assert.Equal("Rate", Shown(windows));
		windows.clickClose();
		Assert.Equal("", Shown(windows));
	}

	[Fact]
	public void Rating_stores_the_flag_opens_the_store_and_hides_the_popups()
	{
		GenericWindowController windows = Popups();
		// Reset because static state survives from earlier tests; clicking Rate must raise it to
		// 1.
		StaticVariables.rateApp = 0;
		windows.showWindow("RateApp");

		// The printed address comes from the OpenURL stub.
		Assert.Contains("market://details?id=com.example.brickgame", Output(windows.clickRate));
		Assert.Equal(1, StaticVariables.rateApp);
		Assert.Equal(1, PlayerPrefs.GetInt(StaticVariables.PrefRateApp));
		Assert.Equal("", Shown(windows));
	}

	[Fact]
	public void A_first_launch_writes_the_defaults_and_keeps_the_fields()
	{
		// Set before a first launch to show that the defaults go only into PlayerPrefs: 100 gold
		// is written there while the field stays at 500.
		StaticVariables.currentGold = 500;
		StaticVariables.getPrefs();

		// 0 marks a first launch; the firstLaunch key is then 1, so the next getPrefs loads the
		// saved values instead.
		Assert.Equal(0, StaticVariables.isFirstLaunch);
		Assert.Equal(1, PlayerPrefs.GetInt("firstLaunch"));
		Assert.Equal(100, PlayerPrefs.GetInt(StaticVariables.PrefCurrentGold));
		Assert.Equal(5, PlayerPrefs.GetInt(StaticVariables.PrefmaxFloorHP));
		Assert.Equal(9, PlayerPrefs.GetInt(StaticVariables.PreflastLeveltryBaseHP));
		Assert.Equal(500, StaticVariables.currentGold);
	}

	[Fact]
	public void A_later_launch_loads_every_saved_value_and_each_power_up()
	{
		PlayerPrefs.SetInt("firstLaunch", 1);
		PlayerPrefs.SetInt(StaticVariables.PrefCurrentLevel, 7);
		PlayerPrefs.SetInt(StaticVariables.PrefCurrentGold, 321);
		PlayerPrefs.SetInt(StaticVariables.PrefCurrentGem, 12);
		PlayerPrefs.SetInt(StaticVariables.PreflastLevelWin, 1);
		PlayerPrefs.SetInt(StaticVariables.PrefRateApp, 1);
		PlayerPrefs.SetString(StaticVariables.PrefWaitingChest, "Chest3");
		PlayerPrefs.SetInt("F2CardLevel", 3);
		PlayerPrefs.SetInt("F2CardAmount", 8);
		PlayerPrefs.SetInt("B4IsInUse", 1);
		PlayerPrefs.SetInt("B4IsNew", 1);
		// Set so the test can see the load overwrite lastLevelWin and the debug override replace
		// the saved gems.
		StaticVariables.isDebug = true;
		StaticVariables.lastLevelWin = 0;

		StaticVariables.getPrefs();

		Assert.Equal(7, StaticVariables.currentLevel);
		Assert.Equal(321, StaticVariables.currentGold);
		Assert.Equal(1, StaticVariables.lastLevelWin);
		Assert.Equal(1, StaticVariables.rateApp);
		Assert.Equal("Chest3", StaticVariables.WaitingChest);
		Assert.Equal(3, StaticVariables.powerFrontDic["F2"].currentLevel);
		Assert.Equal(8, StaticVariables.powerFrontDic["F2"].cardAmount);
		Assert.Equal(1, StaticVariables.powerBackDic["B4"].inUse);
		Assert.Equal(1, StaticVariables.powerBackDic["B4"].isNew);
		// B3 had no keys, so the missing IsNew key reads as 0.
		Assert.Equal(0, StaticVariables.powerBackDic["B3"].isNew);
		// With isDebug on the gems end at 10000, not at the saved 12.
		Assert.Equal(10000, StaticVariables.currentGem);
	}

	[Fact]
	public void setPrefs_writes_the_state_and_each_power_up_under_its_own_keys()
	{
		StaticVariables.currentGold = 42;
		StaticVariables.LevelSinceUpdate = 4;
		StaticVariables.WaitingChest = "Chest1";
		// Index 2 is F3 and index 3 is B4, as the catalogue test shows, which matches the keys
		// checked below.
		StaticVariables.powerFrontList[2].currentLevel = 5;
		StaticVariables.powerBacklist[3].cardAmount = 6;

		StaticVariables.setPrefs();

		Assert.Equal(42, PlayerPrefs.GetInt(StaticVariables.PrefCurrentGold));
		Assert.Equal(4, PlayerPrefs.GetInt(StaticVariables.PrefLevelSinceUpdate));
		Assert.Equal("Chest1", PlayerPrefs.GetString(StaticVariables.PrefWaitingChest));
		Assert.Equal(5, PlayerPrefs.GetInt("F3CardLevel"));
		Assert.Equal(0, PlayerPrefs.GetInt("F3CardAmount"));
		Assert.Equal(6, PlayerPrefs.GetInt("B4CardAmount"));
	}

	// The start, run twice from one folder: the second launch loads what the first saved.
	[Fact]
	public void savePrefs_keeps_the_progress_for_the_next_launch()
	{
		// Both launches run in this folder, so the PlayerPrefs.txt written by the first one is
		// read by the second.
		string folder = Directory.CreateTempSubdirectory().FullName;
		string first = Launch(folder);
		string second = Launch(folder);

		Assert.Contains("First launch: True", first);
		// The first launch keeps the field's 500 gold, and paying 50 leaves 450.
		Assert.Contains("gold left 450", first);
		Assert.Contains("First launch: False", second);
		// The second launch loads the 450 that savePrefs stored, and 50 more brings it to 400.
		Assert.Contains("Level 1, gold 450", second);
		Assert.Contains("gold left 400", second);
		Directory.Delete(folder, true);
	}

	private static string Launch(string folder)
	{
		// Runs the built example through the dotnet host, with the path quoted so that spaces
		// survive; Example.dll has to sit next to the test assembly.
		ProcessStartInfo start = new ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, "Example.dll") + "\"");
		start.WorkingDirectory = folder;
		start.RedirectStandardOutput = true;
		using (Process process = Process.Start(start))
		{
			// The output is read to the end before WaitForExit, so the child cannot stall on a
			// full output pipe.
			string output = process.StandardOutput.ReadToEnd();
			process.WaitForExit();
			Assert.Equal(0, process.ExitCode);
			return output;
		}
	}

	[Fact]
	public void The_catalogue_holds_front_and_back_power_ups_by_name_and_position()
	{
		Assert.Equal(new[] { "F1", "F2", "F3", "F4" }, StaticVariables.powerFrontList.ConvertAll(p => p.namePower));
		Assert.Equal(new[] { "B1", "B2", "B3", "B4" }, StaticVariables.powerBacklist.ConvertAll(p => p.namePower));
		// The list and the dictionary hold the same objects, so a change made through one shows
		// through the other.
		Assert.Same(StaticVariables.powerFrontList[3], StaticVariables.powerFrontDic["F4"]);
		Assert.Same(StaticVariables.powerBacklist[0], StaticVariables.powerBackDic["B1"]);
		Assert.Equal("Back line PowerUp!", StaticVariables.powerBackDic["B2"].rewardSubTitle);
	}

	[Fact]
	public void Cards_get_their_power_up_and_damage_and_the_best_damage_spans_both_lists()
	{
		// calculateDommage multiplies the level by power1Dommage for names starting with F and by
		// power2Dommage otherwise: F2 at level 2 gives 2 × 300 = 600, and B4 at level 10 gives 10
		// × 70 = 700.
		StaticVariables.power1Dommage = 300;
		StaticVariables.power2Dommage = 70;
		StaticVariables.powerFrontList[1].currentLevel = 2;
		StaticVariables.powerBacklist[3].currentLevel = 10;
		Transform front = Cards();
		Transform back = Cards();

		StaticVariables.plugPowerUp(front, "front");
		// Any side other than "front" binds the back list.
		StaticVariables.plugPowerUp(back, "anything");

		powerUp card = front.GetChild(1).gameObject.GetComponent<powerUpLogic>().powerUpRef;
		Assert.Same(StaticVariables.powerFrontList[1], card);
		Assert.Equal(600, card.dommage);
		card = back.GetChild(3).gameObject.GetComponent<powerUpLogic>().powerUpRef;
		Assert.Same(StaticVariables.powerBacklist[3], card);
		Assert.Equal(700, card.dommage);
		// The best damage spans both lists, so the back card's 700 beats the front card's 600.
		Assert.Equal(700f, StaticVariables.CalculateBestPUDommage());
	}

	[Fact]
	public void Level_one_sets_the_balls_floor_powers_and_ten_HP()
	{
		// A win on level 1 after a last try of 400 still gives 10 HP, and that 10 is stored as the
		// last try both in the field and in PlayerPrefs.
		Level(1, 1, 400);

		Assert.Equal(0.2f, StaticVariables.ballDelay);
		Assert.Equal(0.07f, StaticVariables.ballForce);
		Assert.Equal(5, StaticVariables.CurrentFloorHP);
		Assert.Equal(50, StaticVariables.baseBalls);
		Assert.Equal(300, StaticVariables.power1Dommage);
		Assert.Equal(70, StaticVariables.power2Dommage);
		Assert.Equal(10, StaticVariables.baseBlockHP);
		// Boss and chest HP are random, so only their ranges are checked.
		Assert.InRange(StaticVariables.baseBossHP, 77, 100);
		Assert.InRange(StaticVariables.baseChestHP, 15, 40);
		Assert.Equal(10, StaticVariables.lastLeveltryBaseHP);
		Assert.Equal(10, PlayerPrefs.GetInt(StaticVariables.PreflastLeveltryBaseHP));
	}

	// With 5 balls of strength 1 and no power-up damage the target is 50.
	[Fact]
	public void Block_HP_retries_after_a_loss_and_steps_toward_the_target_after_a_win()
	{
		// A loss retries the last HP as it was.
		Level(3, 0, 77);
		Assert.Equal(77, StaticVariables.baseBlockHP);
		// A loss with a last try of 0 falls back to the target of 50.
		Level(3, 0, 0);
		Assert.Equal(50, StaticVariables.baseBlockHP);
		// After a win the HP rises from the last try, by 8 from 10 but only by 4 from 40, the step
		// shrinking nearer the target.
		Level(3, 1, 10);
		Assert.Equal(10 + 8, StaticVariables.baseBlockHP);
		Level(3, 1, 40);
		Assert.Equal(40 + 4, StaticVariables.baseBlockHP);
		// Above the target a win still raises the HP, from 60 to 63.
		Level(3, 1, 60);
		Assert.Equal(63, StaticVariables.baseBlockHP);
		// On level 10 the same win from 10 gives 53 instead of 18, so the level also raises the
		// result.
		Level(10, 1, 10);
		Assert.Equal(53, StaticVariables.baseBlockHP);
	}

	[Fact]
	public void The_difficulty_counts_levels_since_the_update_up_to_the_cap()
	{
		// Five levels give 1 + 0.1 × 5 = 1.5.
		StaticVariables.LevelSinceUpdate = 5;
		StaticRules.getRules();
		Assert.Equal(1.5f, StaticRules.difficulty, 4);

		// 15 levels are capped at maxDifficulty 10, which gives 1 + 0.1 × 10 = 2.
		StaticVariables.LevelSinceUpdate = 15;
		StaticRules.getRules();
		Assert.Equal(2f, StaticRules.difficulty, 4);
	}

	[Fact]
	public void Paying_spends_and_saves_when_the_balance_covers_it()
	{
		StaticVariables.currentGold = 100;
		StaticVariables.currentGem = 10;

		// A balance that exactly covers the price is enough: 100 of 100 leaves 0.
		Assert.True(StaticVariables.PayInGold(100));
		Assert.True(StaticVariables.PayInGem(4));
		Assert.Equal(0, StaticVariables.currentGold);
		// The new gem balance is saved at once, since 10 − 4 = 6 is read back from PlayerPrefs.
		Assert.Equal(6, PlayerPrefs.GetInt(StaticVariables.PrefCurrentGem));
	}

	[Fact]
	public void Paying_more_than_the_balance_shows_the_popup_and_keeps_it()
	{
		GenericWindowController windows = Popups();
		StaticVariables.currentGold = 49;
		StaticVariables.currentGem = 3;

		// 49 is less than 50, so the payment fails and the NoGold popup shows.
		Assert.False(StaticVariables.PayInGold(50));
		Assert.Equal("NoGold", Shown(windows));
		// Closing first lets the next assert see NoGem alone.
		windows.clickClose();
		Assert.False(StaticVariables.PayInGem(4));
		Assert.Equal("NoGem", Shown(windows));
		Assert.Equal(49, StaticVariables.currentGold);
		Assert.Equal(3, StaticVariables.currentGem);
		// The stub stores ints as text, so a saved gold value would read back as "49"; "" shows
		// the gold key was never written.
		Assert.Equal("", PlayerPrefs.GetString(StaticVariables.PrefCurrentGold));
	}

	[Fact]
	public void Block_stats_count_per_level_and_for_life()
	{
		// Each call raises both the lifetime and the per-level count, and resetBlockStats clears
		// only the per-level ones: hits come to 10 + 1 + 1 = 12 and destroys to 3 + 1 = 4, while
		// one hit follows the reset.
		StaticVariables.blockHit = 10;
		StaticVariables.blockDestroy = 3;
		StaticVariables.FblockHit();
		StaticVariables.FblockDestroy();
		StaticVariables.resetBlockStats();
		StaticVariables.FblockHit();

		Assert.Equal(1, StaticVariables.tempBlockHit);
		Assert.Equal(0, StaticVariables.tempBlockDestroy);
		Assert.Equal(12, StaticVariables.blockHit);
		Assert.Equal(4, StaticVariables.blockDestroy);
	}

	[Fact]
	public void Chance_follows_its_bounds()
	{
		HashSet<bool> flips = new HashSet<bool>();
		HashSet<float> multipliers = new HashSet<float>();
		// 2000 rounds make it all but certain that both flip results and a multiplier of 4 turn
		// up. coinFlip(1) must always be true, and the multiplier stays at 1 when multiplyBlock
		// reports false.
		for (int i = 0; i < 2000; i++)
		{
			Assert.True(StaticVariables.coinFlip(1));
			flips.Add(StaticVariables.coinFlip(2));
			bool multiplied = StaticVariables.multiplyBlock();
			multipliers.Add(StaticVariables.blockMultiplyAmount);
			Assert.True(multiplied ? StaticVariables.blockMultiplyAmount >= 1 : StaticVariables.blockMultiplyAmount == 1);
			Assert.True(StaticVariables.Percent(100));
			Assert.False(StaticVariables.Percent(0));
		}
		Assert.Equal(2, flips.Count);
		Assert.Subset(new HashSet<float> { 1, 2, 3, 4, 5 }, multipliers);
		Assert.Contains(4f, multipliers);
	}

	[Fact]
	public void Colours_scale_to_one_and_follow_the_gradient()
	{
		// Color255 divides each channel by 255, so 51 / 255 = 0.2.
		Color orange = StaticVariables.Color255(255, 51, 0, 255);
		Assert.Equal(1f, orange.r);
		Assert.Equal(0.2f, orange.g, 4);

		StaticVariables.BlockcolorGradient = new Gradient();
		StaticVariables.BlockcolorGradient.SetKeys(
			new[] { new GradientColorKey(new Color(0, 0, 0, 1), 0), new GradientColorKey(orange, 1) },
			new[] { new GradientAlphaKey(1, 0), new GradientAlphaKey(1, 1) });
		// Halfway from black to orange gives r = 0.5 × 1 = 0.5 and g = 0.5 × 0.2 = 0.1.
		Color middle = StaticVariables.getColorGradient(0.5f);
		Assert.Equal(0.5f, middle.r, 4);
		Assert.Equal(0.1f, middle.g, 4);
	}

	[Fact]
	public void Shooting_pauses_for_the_given_seconds()
	{
		StaticVariables.canShoot = true;
		// An iterator: nothing runs until MoveNext. The first step clears canShoot and yields the
		// wait, and the second sets canShoot back and ends.
		System.Collections.IEnumerator pause = StaticVariables.yieldCanShoot(1.5f);

		Assert.True(pause.MoveNext());
		Assert.False(StaticVariables.canShoot);
		Assert.Equal(1.5f, ((WaitForSeconds)pause.Current).seconds);
		Assert.False(pause.MoveNext());
		Assert.True(StaticVariables.canShoot);
	}

	[Fact]
	public void The_average_card_level_is_rounded_up_with_or_without_ball_strength()
	{
		int[] levels = { 1, 2, 3, 4, 1, 1, 1, 2 };
		for (int i = 0; i < 4; i++)
		{
			StaticVariables.powerFrontList[i].currentLevel = levels[i];
			StaticVariables.powerBacklist[i].currentLevel = levels[i + 4];
		}
		// Ball strength counts only when the argument is true, and at strength 4 it lowers the
		// result from 8 to 7.
		StaticVariables.currentBallStreng = 4;

		Assert.Equal(8, StaticVariables.CalculateAverageCardLevel(false));
		Assert.Equal(7, StaticVariables.CalculateAverageCardLevel(true));
	}
}
