/*
 * Tests drive the game through GameTest's helpers, using scripted taps, keys and waits, direct
 * writes to static game state, and Soomla store calls. They then check sprite names, store
 * balances, PlayerPrefs values or lines in the captured Output. Results needs a ScoreMenu in the
 * scene, so the score tests call GameOver first. Each test starts from its own launch.
 */
using System.Linq;
using Soomla.Store;
using UnityEngine;
using Xunit;

/// <summary>The rules, branches and error paths that the jobs rest on.</summary>
public class RuleTests : GameTest
{
	/// <summary>
	/// Sets both score statics, redraws the menu, and returns five sprite names: the medal, the new
	/// badge, then score digits from ones upward.
	/// </summary>
	static string[] Results(int score, int best)
	{
		Score.score = score;
		Score.highScore = best;
		Object.FindObjectOfType<ScoreMenu>().showScore();
		return new[] { "medal", "new", "score0", "score1", "score2" }.Select(SpriteOf).ToArray();
	}

	void GameOver()
	{
		LaunchPastIntro();
		Run("tap");
		CrashAndWaitForMenu();
	}

	[Fact]
	public void MedalsFollowTheScoreAndTheNewBadgeMarksABestAboveZero()
	{
		GameOver();
		// The cases bracket each medal step at 15, 40 and 100. The new badge shows only when score
		// equals best and is above zero, so 0 with 0 shows nothing.
		Assert.Equal(new string[] { null, null }, Results(0, 0).Take(2));
		Assert.Equal(new[] { "medalBronze", null }, Results(14, 20).Take(2));
		Assert.Equal(new[] { "medalLowSilver", "new" }, Results(15, 15).Take(2));
		Assert.Equal(new[] { "medalLowSilver", null }, Results(39, 40).Take(2));
		Assert.Equal(new[] { "medalSilver", "new" }, Results(40, 40).Take(2));
		Assert.Equal(new[] { "medalSilver", null }, Results(99, 120).Take(2));
		Assert.Equal(new[] { "medalGold", "new" }, Results(100, 100).Take(2));
	}

	[Fact]
	public void DigitsHideLeadingZerosClearALongerNumberAndShowNinesPastTheirRange()
	{
		GameOver();
		// Digits read ones first, so 205 gives 5, 0, 2. A following 7 then clears the two higher
		// digits to null, and 1000 saturates to 9, 9, 9.
		Assert.Equal(new[] { "5", "0", "2" }, Results(205, 205).Skip(2));
		Assert.Equal(new[] { "7", null, null }, Results(7, 205).Skip(2));
		Assert.Equal(new[] { "9", "9", "9" }, Results(1000, 1000).Skip(2));

		string[] coins = Enumerable.Range(0, 6).Select(i => "coin" + i).ToArray();
		// The six coin digits also read ones first, so 100500 shows 0, 0, 5, 0, 0, 1. Taking away
		// 100493 leaves 7 and blanks the five upper digits.
		StoreInventory.GiveItem("coin", 100500);
		Assert.Equal(new[] { "0", "0", "5", "0", "0", "1" }, coins.Select(SpriteOf));
		StoreInventory.GiveItem("coin", -100493);
		Assert.Equal(new[] { "7", null, null, null, null, null }, coins.Select(SpriteOf));
	}

	[Fact]
	public void FreeCoinsComeFromRateOnlyAtThreeLeftAndFromShareWhileAnyAreLeft()
	{
		GameOver();
		FreeCoin.freeCoin(0);
		Assert.Equal(0, StoreInventory.GetItemBalance("coin"));
		FreeCoin.freeCoin(1);
		FreeCoin.freeCoin(0);
		FreeCoin.freeCoin(1);
		FreeCoin.freeCoin(1);
		FreeCoin.freeCoin(1);
		// This call sequence ends with 40 coins and the freeCoins count at 0. One more frame then
		// removes the freeCoin object.
		Assert.Equal(40, StoreInventory.GetItemBalance("coin"));
		Assert.Equal(0, PlayerPrefs.GetInt("freeCoins"));
		Engine.Run(1);
		Assert.DoesNotContain(Engine.Objects, o => o.name == "freeCoin");
	}

	[Fact]
	public void TooFewCoinsOpenTheShopAndAGunBoughtOrPickedTakesOffTheOtherGun()
	{
		LaunchPastIntro();
		StoreInventory.GiveItem("coin", 99);
		// With 99 coins the golden gun is unaffordable, so the shop opens and nothing is bought.
		Run("tap addonBtn", "wait 0.1", "tap addonBtn", "wait 0.7", "tap addonMenu_goldengun", "wait 0.5");
		Assert.True(Named("shopMenu").activeSelf);
		Assert.Equal(0, StoreInventory.GetItemBalance("goldengun"));

		Run("tap 540 1900");
		StoreInventory.GiveItem("coin", 1);
		Run("tap addonBtn", "wait 0.7", "tap addonMenu_goldengun", "wait 0.5");
		// 99 plus 1 gives exactly 100, so the purchase spends every coin and unequips the default
		// gun.
		Assert.Equal(0, StoreInventory.GetItemBalance("coin"));
		Assert.False(StoreInventory.IsVirtualGoodEquipped("defaultgun"));
		Assert.Equal("gunGolden", SpriteOf("gun"));

		Run("tap addonBtn", "wait 0.7", "tap addonMenu_defaultgun", "wait 0.5");
		Assert.False(StoreInventory.IsVirtualGoodEquipped("goldengun"));
		Assert.Equal("gunDefault", SpriteOf("gun"));

		// Picking the gun that is already equipped keeps it equipped and closes the addon menu.
		Run("tap addonBtn", "wait 0.7", "tap addonMenu_defaultgun", "wait 0.5");
		Assert.True(StoreInventory.IsVirtualGoodEquipped("defaultgun"));
		Assert.DoesNotContain(Engine.Objects, o => o.name == "addonMenu");
	}

	bool IsTablet(int width, int height, float dpi, RuntimePlatform platform)
	{
		Launch();
		Screen.width = width;
		Screen.height = height;
		Screen.dpi = dpi;
		Application.platform = platform;
		Engine.Run(1);
		return StartGame.isTablet;
	}

	[Fact]
	public void ATabletIsAPhonePlatformDeviceOfSixInchesOrMoreWithAKnownDpi()
	{
		// 1080 by 1920 has a diagonal of about 2203 pixels, which is about 6.003 inches at 367 dpi
		// and 5.986 at 368. A dpi of 0 counts as unknown.
		Assert.True(IsTablet(1080, 1920, 367, RuntimePlatform.Android));
		Assert.False(IsTablet(1080, 1920, 368, RuntimePlatform.IPhonePlayer));
		Assert.False(IsTablet(1080, 1920, 0, RuntimePlatform.Android));
		Assert.False(IsTablet(1080, 1920, 200, RuntimePlatform.WindowsEditor));
	}

	[Fact]
	public void ABackKeyAfterTheQuitHintHasFadedShowsItAgainInsteadOfQuitting()
	{
		LaunchPastIntro();
		// The 1.4 second wait lets the quit hint fade before the second Escape.
		Run("key Escape", "wait 1.4");
		Assert.False(Named("quit").renderer.enabled);
		Run("key Escape");
		Assert.False(Engine.HasQuit);
		Assert.True(Named("quit").renderer.enabled);
	}

	[Fact]
	public void TheLeaderboardGetsTheBestScoreOnlyWhenItRoseSinceTheLastReport()
	{
		Launch();
		PlayerPrefs.SetInt("usesGameCenter", 1);
		Run("wait 1");
		Score.score = 3;
		Score.highScore = 5;
		ScoreMenu.saveScore();
		ScoreMenu.saveScore();
		Score.score = Score.highScore = 7;
		ScoreMenu.saveScore();
		PlayerPrefs.SetInt("usesGameCenter", 0);
		ScoreMenu.saveScore();
		// Takes the last word of each leaderboard report line in Output, in order.
		Assert.Equal(new[] { "5", "3", "7" }, Output.Split('\n').Where(l => l.StartsWith("leaderboard report")).Select(l => l.Trim().Split(' ').Last()));
		Assert.Equal(7, PlayerPrefs.GetInt("lastSharedHighScore"));
	}

	[Fact]
	public void OfflineThereIsNoBannerNoBillingAndNoSignIn()
	{
		LaunchPastIntro(true);
		Assert.DoesNotContain("banner", Output);
		Run("tap coinShopBtn", "wait 0.7", "tap shopMenu_coin_75", "wait 0.5");
		Assert.DoesNotContain("billing coin_75", Output);
		// Each step is checked by absence or presence of lines in Output rather than by game
		// state.
		Assert.Equal(2, Count("popup Problem: No internet connection."));

		Run("tap 540 1900", "tap", "wait 4", "tap menuGameCenter", "wait 0.5");
		Assert.Contains("signin failed", Output);
		Assert.DoesNotContain("leaderboard", Output);
	}

	[Fact]
	public void APaidPackGivesItsCoins()
	{
		LaunchPastIntro();
		// Lets store purchases complete, so the 250 pack credits coins and the digits show 0, 5,
		// 2.
		SoomlaStore.MarketPaysForTests = true;
		Run("tap coinShopBtn", "wait 0.7", "tap shopMenu_coin_250", "wait 0.5");
		Assert.Equal(250, StoreInventory.GetItemBalance("coin"));
		Assert.Equal(new[] { "0", "5", "2" }, new[] { "coin0", "coin1", "coin2" }.Select(SpriteOf));

		// The store's purchase event for a pack reaches StartScreen without throwing.
		StoreInventory.BuyItem("coin_75");
		// 250 plus 75 gives 325.
		Assert.Equal(325, StoreInventory.GetItemBalance("coin"));
	}
}
