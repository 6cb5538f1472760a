/*
 * Drives the game through whole user journeys and checks what a player would see. Each test
 * launches the app through GameTest, feeds it commands such as tap, wait and key with Run, or
 * steps single frames with Engine.Run. It then checks scene objects, shown sprites, the game's
 * static fields, store balances, PlayerPrefs and the lines printed to Output. Printed lines such
 * as "sound swing" or "banner shown" stand for what the phone plays or shows, so Count and IndexOf
 * checks test how often and in what order those things happen. The tests share static state, which
 * Launch resets, and they run one at a time.
 */
using System.IO;
using System.Linq;
using Soomla.Store;
using UnityEngine;
using Xunit;

/// <summary>One test for each job of the game, driven through the example's commands.</summary>
public class JobTests : GameTest
{
	[Fact]
	public void IntroFadesInSignsInLoadsAHiddenBannerShowsItsChildrenAndCloses()
	{
		Launch();
		PlayerPrefs.SetInt("usesGameCenter", 1);
		Run("wait 1");
		Assert.InRange(Named("introScreen").renderer.material.color.a, 0.1f, 0.2f);
		Assert.Contains("signin ok", Output);
		Assert.True(Output.IndexOf("banner loaded") < Output.IndexOf("banner hidden"));
		Run("wait 6");
		// The waits add up: 1 + 6 makes 7 seconds, when the first text shows and the second does
		// not yet. At 10 seconds the second text shows, and at 16 the intro is gone, the same span
		// LaunchPastIntro waits.
		Assert.Equal("introText1", SpriteOf("child1"));
		Assert.Null(SpriteOf("child2"));
		Run("wait 3");
		Assert.Equal("introText2", SpriteOf("child2"));
		Run("wait 6");
		Assert.DoesNotContain(Engine.Objects, o => o.name == "intro");
		Assert.Equal(1, Time.timeScale);

		// Loading level 0 again and running a frame must not bring the intro back within the same
		// launch.
		Engine.LoadLevel(0);
		Engine.Run(1);
		Assert.DoesNotContain(Engine.Objects, o => o.name == "intro");
	}

	[Fact]
	public void FirstStartOwnsAndWearsTheDefaultsAndTheCoinDisplayFollowsTheBalance()
	{
		Launch();
		Engine.Run(1);
		Assert.Equal(1, StoreInventory.GetItemBalance("defaultglass"));
		Assert.True(StoreInventory.IsVirtualGoodEquipped("defaultglass"));
		Assert.True(StoreInventory.IsVirtualGoodEquipped("defaultgun"));
		Assert.Equal("0", SpriteOf("coin0"));

		StoreInventory.GiveItem("coin", 205);
		// 205 is read right to left: coin0 is the ones digit 5, coin1 the tens 0 and coin2 the
		// hundreds 2. coin3 is not needed, so it shows no sprite.
		Assert.Equal(new[] { "5", "0", "2", null }, new[] { "coin0", "coin1", "coin2", "coin3" }.Select(SpriteOf));
	}

	[Fact]
	public void ATapStartsARunAndThePipesScrollAndComeBackOnTheRight()
	{
		LaunchPastIntro();
		Run("tap");
		Assert.True(BirdMovement.started);
		Assert.True(Named("fireBtn").renderer.enabled);
		Assert.Null(SpriteOf("title"));
		// LastIndexOf compares only the latest banner events, so the banner must end up hidden
		// once the run starts, whatever happened before.
		Assert.True(Output.LastIndexOf("banner hidden") > Output.LastIndexOf("banner shown"));
		Transform pipe = Named("pipe1").transform;
		Assert.True(Camera.main.WorldToViewportPoint(pipe.position).x > 1);
		Assert.Equal("pipeTop", SpriteOf("pipeTop"));

		float x = pipe.position.x;
		Fly(-0.3f, () => Time.time > 16);
		Assert.True(pipe.position.x < x);
		Assert.Equal(Bird.transform.position.x + 0.5f, Camera.main.transform.position.x, 3);
	}

	[Fact]
	public void EachTapFlapsTheBirdUpwardWithTheSwingSoundAndTiltsIt()
	{
		LaunchPastIntro();
		Run("tap", "wait 1");
		Assert.True(Bird.velocity.y < 0);
		Assert.True(Bird.transform.position.y < 0);
		// eulerAngles come back between 0 and 360, so subtracting 360 turns a nose-down z of 300
		// into -60, which must lie between -90 and -10.
		float tilt = Bird.transform.eulerAngles.z - 360;
		Assert.InRange(tilt, -90, -10);

		int swings = Count("sound swing");
		Run("tap", "wait 0.02");
		Assert.True(Bird.velocity.y > 0);
		Assert.Equal(swings + 1, Count("sound swing"));
		Assert.True(Bird.transform.eulerAngles.z - 360 > tilt);
	}

	[Fact]
	public void FlyingThroughAGapScoresAPointAndKeepsTheBest()
	{
		LaunchPastIntro();
		ScoreOnePoint();
		Engine.Run(1);
		Assert.Equal(1, Count("sound point"));
		Assert.Equal("1", SpriteOf("digit0"));
		Assert.Equal(1, PlayerPrefs.GetInt("highScore"));
	}

	[Fact]
	public void TheFireButtonFiresTheEquippedGunsBurstWithItsSoundAndFlash()
	{
		LaunchPastIntro();
		StoreInventory.GiveItem("coin", 500);
		// The coins come first so that mg can be bought. One press of the fire button must then
		// put three bullet clones in the scene within 0.1 s, with a single mg sound.
		StoreInventory.BuyItem("mg");
		Run("tap", "tap fireBtn", "wait 0.1");
		Assert.Equal(3, Engine.Objects.Count(o => o.name == "bullet(Clone)"));
		Assert.Equal(1, Count("sound mg"));
		Assert.True(Named("fireAnim").renderer.enabled);
	}

	[Fact]
	public void APipeThatComesBackShowsItsPlantAndABulletHitHidesItForACoin()
	{
		LaunchPastIntro();
		Run("tap");
		Transform plant = Named("enemy_plant_up").transform, pipeTop = plant.parent;
		Assert.Equal(pipeTop.position.y - 3.5f, plant.position.y, 1);
		Renderer sprite = plant.GetChild(0).renderer;
		Assert.True(sprite.enabled);

		// Flies just under the bobbing plant and fires every few frames once the pipe is near.
		for (int frame = 0; !plant.GetChild(0).animation.isPlaying; frame++)
		{
			Assert.True(frame < 1000 && !BirdMovement.dead, "no bullet hit the plant");
			if (pipeTop.position.x - Bird.transform.position.x < 2.5f && frame % 8 == 0)
				Run("tap fireBtn");
			else if (Bird.transform.position.y < Mathf.Clamp(plant.position.y - 0.6f, -0.3f, 0.7f) && Bird.velocity.y <= 0)
				Run("tap");
			else
				Engine.Run(1);
		}
		Assert.Equal(1, StoreInventory.GetItemBalance("coin"));
		Assert.Equal("1", SpriteOf("coin0"));
		Fly(-0.3f, () => !sprite.enabled);
		Assert.True(Time.time > 16 * 0.8f + 2.5f);
	}

	[Fact]
	public void ACrashFlashesShakesAndShowsTheResultsTheBannerAndTheLeaderboardReport()
	{
		Launch();
		PlayerPrefs.SetInt("usesGameCenter", 1);
		Run("wait 16");
		ScoreOnePoint();
		// Banners are counted before the crash, so the game-over banner can be checked as exactly
		// one more.
		int banners = Count("banner shown");
		while (!BirdMovement.dead)
			Engine.Run(1);
		Assert.Contains("sound crash", Output);
		Assert.True(Named("flashWhite").activeSelf);
		Vector3 camera = Camera.main.transform.position;
		Engine.Run(1);
		Assert.NotEqual(camera, Camera.main.transform.position);

		Run("wait 3");
		// After 3 s the score panel must have reached y = 1 - 3.592601, about -2.5926, to three
		// decimal places.
		Assert.Equal(1 - 3.592601f, Named("scorePanel").transform.position.y, 3);
		Assert.Equal(new[] { "medalBronze", "new", "1", "1" }, new[] { "medal", "new", "score0", "best0" }.Select(SpriteOf));
		Assert.Equal(banners + 1, Count("banner shown"));
		Assert.Contains("leaderboard report YOUR_LEADERBOARD_ID 1", Output);
		Assert.Contains("sound gameOver", Output);
	}

	[Fact]
	public void ThePlayButtonReloadsTheLevelAndDrawsTheLookAnew()
	{
		LaunchPastIntro();
		Run("tap");
		CrashAndWaitForMenu();
		GameObject bird = Named("bird");
		Run("tap menuPlay", "wait 0.5");
		Assert.NotSame(bird, Named("bird"));
		Assert.True(BirdMovement.changed);
		// Each sky is a Vector4 with w = 0, divided by 255 and turned into a Color, so its alpha
		// is 0. Struct equality compares every field exactly, so the camera colour must equal one
		// of these, for example red 78/255, about 0.306.
		Color[] skies = { new Vector4(78f, 97f, 133f) / 255, new Vector4(241f, 251f, 177f) / 255, new Vector4(177f, 218f, 251f) / 255 };
		Assert.Contains(Camera.main.backgroundColor, skies);
		Assert.False(BirdMovement.started);
	}

	[Fact]
	public void RateOpensTheMarketAndGivesCoinsWithThreeClaimsLeft()
	{
		Launch();
		// Three claims are stored before the run, and rating must leave 2 of them and give 10
		// coins.
		PlayerPrefs.SetInt("freeCoins", 3);
		Run("wait 16", "tap");
		CrashAndWaitForMenu();
		Run("tap menuRate", "wait 0.5");
		Assert.Contains("url market://details?id=" + StartGame.bundleId, Output);
		Assert.Equal(10, StoreInventory.GetItemBalance("coin"));
		Assert.Equal(2, PlayerPrefs.GetInt("freeCoins"));
	}

	[Fact]
	public void ShareSendsAScreenshotWithTheScoreThenRestoresTheMenuAndGivesCoins()
	{
		LaunchPastIntro();
		Run("tap");
		CrashAndWaitForMenu();
		Run("tap menuShare");
		// Frames run one at a time until the share line appears, so the checks below see the menu
		// in its mid-share state.
		while (!Output.Contains("share "))
			Engine.Run(1);
		Assert.False(Named("menuPlay").renderer.enabled);
		Assert.True(Named("googlePlayLogo").renderer.enabled);
		Assert.Equal("logo", SpriteOf("gameOver"));
		Assert.Contains("EXTRA_TEXT=OMG! I got 0 points", Output);
		Assert.True(File.Exists(Path.Combine(dataDir, "Screenshot.png")));

		Run("wait 0.1");
		Assert.True(Named("menuPlay").renderer.enabled);
		Assert.False(Named("googlePlayLogo").renderer.enabled);
		Assert.Equal(10, StoreInventory.GetItemBalance("coin"));
		Assert.Equal(new Vector3(-3.3f, 2.23f, -17), Named("freeCoin").transform.localPosition);
	}

	[Fact]
	public void TheLeaderboardButtonSignsInReportsAndShowsTheBoard()
	{
		LaunchPastIntro();
		ScoreOnePoint();
		CrashAndWaitForMenu();
		Run("tap menuGameCenter", "wait 0.5");
		Assert.Contains("signin ok", Output);
		Assert.Contains("leaderboard YOUR_LEADERBOARD_ID best 1", Output);
	}

	[Fact]
	public void TheCoinShopShowsMarketPricesAndAnUnpaidPurchaseGivesNothing()
	{
		LaunchPastIntro();
		Run("tap coinShopBtn", "wait 0.7");
		Assert.Equal(new[] { "$0.99", "$2.99", "$4.99", "$10.99" }, Enumerable.Range(1, 4).Select(i => Named("shopMenu_price" + i).GetComponent<TextMesh>().text));
		Run("tap shopMenu_coin_75", "wait 0.5");
		Assert.Contains("billing coin_75 unpaid", Output);
		Assert.Contains("popup Problem: Problem communicating with the Google Play Store.", Output);
		Assert.Equal(0, StoreInventory.GetItemBalance("coin"));

		// 540 is the middle of the 1080-pixel phone width. Tapping there must close the shop and
		// stop billing.
		Run("tap 540 1900");
		Assert.DoesNotContain(Engine.Objects, o => o.name == "shopMenu");
		Assert.Contains("billing stopped", Output);
	}

	[Fact]
	public void AddOnsAreBoughtWithCoinsWornAndTheBeardTakenOff()
	{
		LaunchPastIntro();
		Run("tap addonBtn", "wait 0.1");
		// 0.1 s after the first tap the add-on menu is not in the scene; after a second tap and
		// 0.7 s it is.
		Assert.DoesNotContain(Engine.Objects, o => o.name == "addonMenu");
		Run("tap addonBtn", "wait 0.7");
		Assert.Equal("owned_defaultglass", SpriteOf("addonMenu_defaultglass"));
		Run("tap addonMenu_beard", "wait 0.5");
		Assert.True(Named("shopMenu").activeSelf);

		Run("tap 540 1900");
		StoreInventory.GiveItem("coin", 30);
		Run("tap addonBtn", "wait 0.7", "tap addonMenu_beard", "wait 0.5");
		// 30 coins before and 5 after means the beard took 25.
		Assert.Equal(5, StoreInventory.GetItemBalance("coin"));
		Assert.True(Named("beard").renderer.enabled);
		Assert.DoesNotContain(Engine.Objects, o => o.name == "addonMenu");
		Assert.False(Named("quit").renderer.enabled);

		Run("tap addonBtn", "wait 0.7", "tap addonMenu_beard", "wait 0.5");
		Assert.False(StoreInventory.IsVirtualGoodEquipped("beard"));
		Assert.False(Named("beard").renderer.enabled);
	}

	[Fact]
	public void TheBackKeyShowsTheQuitHintAndASecondPressQuits()
	{
		LaunchPastIntro();
		Run("key Escape", "wait 0.4");
		Assert.True(Named("quit").renderer.enabled);
		Assert.Equal(1, Named("quit").renderer.material.color.a);
		Run("key Escape");
		Assert.Equal(1, Count("quit"));
		Assert.True(Engine.HasQuit);
	}

	[Fact]
	public void APhoneIsPortraitATabletLandscapeAndTheFireButtonIsPlacedByScreenFractions()
	{
		Launch();
		Run("wait 0.1");
		Vector3 fire = Camera.main.WorldToViewportPoint(Named("fireBtn").transform.position);
		Assert.Equal(new[] { 1080, 1920 }, new[] { Screen.width, Screen.height });
		Assert.Equal(0.8f, fire.x, 3);
		Assert.Equal(0.12f, fire.y, 3);

		Launch();
		// The tablet sizes are set after Launch. After the first frames the screen must read 2560
		// by 1600, landscape, and the fire button must sit 90% across.
		Screen.width = 1600;
		Screen.height = 2560;
		Screen.dpi = 320;
		Run("wait 0.1");
		Assert.Equal(new[] { 2560, 1600 }, new[] { Screen.width, Screen.height });
		Assert.Equal(0.9f, Camera.main.WorldToViewportPoint(Named("fireBtn").transform.position).x, 3);
	}
}
