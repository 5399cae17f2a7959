/*
 * Checks the game's outward services (screenshots, posts, review, shop, offer wall, banners,
 * interstitials, push and analytics) by reading what they write to the run's output, the ad,
 * purchase and analytics objects, and GameManager. Each test instance owns a temporary folder that
 * Dispose deletes. Home resets the engine, starts on that folder, restarts with saved prefs for a
 * player past the tutorial and waits five seconds for the home. A hook given to Home runs before
 * that wait, which is how a test sets the purchase counts the startup reads.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// Screenshot, posts, review, shop, ads, push and analytics; each job from a home reached through prefs.
public class ServicesTests : IDisposable
{
	/// <summary>
	/// xUnit makes a new instance for each test, so each test gets its own folder.
	/// </summary>
	readonly string dir = Directory.CreateTempSubdirectory("game-services-").FullName;
	/// <summary>
	/// Deleted with all its contents, screenshots and character pictures included.
	/// </summary>
	public void Dispose() => Directory.Delete(dir, true);

	// Saves the prefs of a player past the tutorial (no daily bonus due), starts there and waits for the home.
	Start Home(int coin = 0, int watches = 0, Action beforeSplashEnd = null)
	{
		EngineHost.Reset();
		EngineHost.Start(dir);
		var s = Start.Returning(dir, ("PrefsLevel", 1), ("PrefsCoin", coin), ("PrefsItemCount0", watches));
		// Runs after the restart but before the five-second wait, so counts it sets are in place
		// while the home loads.
		beforeSplashEnd?.Invoke();
		s.Run("wait 5");
		return s;
	}

	static GameManager Gm => GameManager.Instance;
	static GameObject Obj(string path) => Scene.Find(Gm.gameObject, path).gameObject;
	/// <summary>
	/// The shown flag of each banner slot, in order; an empty array means no slots exist.
	/// </summary>
	static bool[] Banners => AdfurikunUtility.instance.ads.Select(a => a.shown).ToArray();
	/// <summary>
	/// Literal matches: Regex.Escape keeps dots, quotes and brackets plain.
	/// </summary>
	static int Count(string text, string part) => Regex.Matches(text, Regex.Escape(part)).Count;

	[Fact]
	public void ScreenShotShowsThePictureAtTheScreensShapeOrFaildScWhenTheFileIsMissing()
	{
		using var s = Home();
		s.Run("click Home ScreenShot");
		// The home UI hides while the picture is taken and comes back once the dialog shows it.
		Assert.False(Obj("Home/Main").activeSelf);
		Assert.Contains("Texture texture 146x260", s.Run("wait 2", "show Dialog/Frames/dScreenShot"));
		Assert.True(Obj("Home/Main").activeSelf);
		var texture = Obj("Dialog/Frames/dScreenShot/Texture").GetComponent<UITexture>();
		// The picture's width is the screen's.
		Assert.Equal(Screen.width, texture.mainTexture.width);
		s.Run("wait 1", "click Dialog HideDialog", "click Home ScreenShot", "wait 0.2");
		// The file is removed 0.2 s into a second capture, so the dialog must fall back.
		File.Delete(Path.Combine(dir, "screenshot.png"));
		s.Run("wait 2");
		Assert.Equal(2, texture.mainTexture.width); // the scene's faildSc is 2 x 2
	}

	[Fact]
	public void PostsCarryTheStoreLinkOrTheCharactersLineAndPicture()
	{
		using var s = Home();
		string shot = Path.Combine(dir, "screenshot.png"), c3 = Path.Combine(dir, "c3.png");
		string o = s.Run("click Home ScreenShot", "wait 2", "click GameManager PostFaceBook", "click GameManager PostTwitter");
		// Both posts carry the store link and the screenshot path.
		Assert.Equal(2, Count(o, "https://app.example/android\" url= image=" + shot + " (exists)"));
		o = s.Run("click GameManager CharaPostTwitter 3", "click GameManager CharaPostFaceBook 3");
		// Two character posts in a row send only one message, and the character's picture is
		// written to c3.png.
		Assert.Equal(1, Count(o, "PostMessage"));
		Assert.Contains("image=" + c3 + " (exists)", o);
		// The picture file already exists now; the next post goes out but does not overwrite it.
		File.WriteAllText(c3, "kept");
		o = s.Run("wait 2", "click GameManager CharaPostFaceBook 3", "click GameManager CharaPostTwitter 3");
		// Facebook goes first this time and is the only one sent: the second post in a row is
		// dropped either way.
		Assert.Equal(1, Count(o, "PostMessage Facebook"));
		Assert.Equal(1, Count(o, "PostMessage"));
		Assert.Equal("kept", File.ReadAllText(c3));
		// The level-up post starts with the game title and the first character's line, and opens
		// no screenshot dialog.
		o = s.Run("click ScreenShot LevelUPPostTwitter", "show Dialog");
		Assert.Contains("PostMessage Twitter \"◆◇ストーカーちゃんと秘密の部屋◇◆ \\n" + Gm.cTexts[0].Replace("\n", "\\n"), o);
		Assert.DoesNotContain("dScreenShot", o);
	}

	[Fact]
	public void TheCharactersPostHasItsOwnLineAndPicture()
	{
		using var s = Home();
		for (int n = 1; n <= 11; n++)
		{
			// Each post is followed by a 2.1 s wait before the next.
			string o = s.Run("click GameManager CharaPostTwitter " + n, "wait 2.1");
			// Character n's line is cTexts[n - 1], followed by the store tag, and its picture is
			// c{n}.png.
			Assert.Contains("\\n" + Gm.cTexts[n - 1].Replace("\n", "\\n") + "\\n【GooglePlay】", o);
			Assert.Contains("image=" + Path.Combine(dir, "c" + n + ".png") + " (exists)", o);
		}
	}

	[Fact]
	public void ReviewSavesItsFlagGivesTwoWatchesAndOpensTheStoreAndItsDialogComesOnce()
	{
		using (var s = Home())
		{
			// Level-up end opens the review dialog; the review button opens the store and gives
			// two watches (item 0).
			Assert.Contains("dReview", s.Run("click GameManager LevelUPEnd", "wait 1", "show Dialog"));
			Assert.Contains("OpenURL: https://app.example/android", s.Run("click GameManager LevelUPReview", "click Dialog HideDialog"));
			Assert.Equal(2, Gm.getItem(0));
		}
		// Restarting on the folder keeps the saved review flag and the watches, and the dialog
		// does not come back.
		using var again = new Start(dir);
		again.Run("wait 5");
		Assert.Equal(1, PlayerPrefs.GetInt("PrefsReview"));
		Assert.Equal(2, Gm.getItem(0));
		Assert.DoesNotContain("dReview", again.Run("click GameManager LevelUPEnd", "wait 1", "show Dialog"));
	}

	[Fact]
	public void ShopBuysNothingAndTheOfferWallsRewardBecomesWatches()
	{
		using var s = Home(watches: 4);
		// The purchase service's watch count matches the game's from the start.
		Assert.Equal(4, AppCCloud.PurchaseService.Counts["watch"]);
		string o = s.Run("click GameManager OpenPurchase", "click GameManager ShowReward", "click GameManager SelectWallAd", "click GameManager OnRanking");
		// The shop, reward, wall and ranking calls leave the 4 watches as they are.
		Assert.Equal(4, Gm.getItem(0));
		Assert.Contains("[Metaps] launchOfferWall", o);
		Assert.Contains("ShowAppliPromotionWall AndroidAppKey=YOUR_APPLI_PROMOTION_KEY isClose=True", o);
		Assert.Contains("[Lobi] presentRanking homeknock=0", o);
		var wrapper = GameObject.Find("MetapsPluginAndroid");
		// A retrieved reward adds rewardForUser, 4 + 3 = 7, in the game, its prefs and the
		// purchase count; rewardForMedia is not used.
		wrapper.SendMessage("ReceiverRetrieve", "{\"appId\":\"a\",\"rewardForUser\":3,\"rewardForMedia\":5,\"status\":1}");
		Assert.Equal(7, Gm.getItem(0));
		Assert.Equal(7, PlayerPrefs.GetInt("PrefsItemCount0"));
		Assert.Equal(7, AppCCloud.PurchaseService.Counts["watch"]);
		// An error callback and a sent action are only logged; the watch count stays at 7.
		wrapper.SendMessage("ReceiverFinalizeOnError", "{\"appId\":\"a\"}");
		MetapsPluginAndroid.SendAction("app");
		Assert.Equal(1, MetapsPluginAndroid.SdkModeTest());
		Assert.Contains("buildOfferFromJson {\"appId\":\"a\"}", s.Output);
		Assert.Contains("[Metaps] sendAction app", s.Output);
		Assert.Equal(7, Gm.getItem(0));
	}

	[Fact]
	public void BillingUnpaidKeepsFeverItemsAndAdsAndOwnedItemsGiveThemAndRemoveAds()
	{
		using (Home())
		{
			// Unpaid: no fever item shows, banners 2 and 3 show, and ads are not removed.
			Assert.All(Enumerable.Range(0, 3), i => Assert.False(Obj("Home/Main/FeverItems/" + i).activeSelf));
			Assert.Equal(new[] { false, true, true }, Banners);
			Assert.False(Gm.adDeleteFlag);
		}
		// the one paid case, set by the test alone: the stand-in reports the coin item and the ad removal owned
		using (Home(beforeSplashEnd: () => { AppCCloud.PurchaseService.Counts["enemy_drop_coin_plus"] = 1; AppCCloud.PurchaseService.Counts["delete_ad"] = 1; }))
		{
			// With the coin item owned, fever item 0 shows and item 1 does not; with ad removal
			// owned there are no banner slots; the watch count reads 14.
			Assert.True(Obj("Home/Main/FeverItems/0").activeSelf);
			Assert.False(Obj("Home/Main/FeverItems/1").activeSelf);
			Assert.Empty(Banners);
			Assert.True(Gm.adDeleteFlag);
			Assert.Equal(14, Gm.getItem(0));
		}
		using var again = new Start(dir); // unpaid again: what was owned stays
		again.Run("wait 5");
		Assert.True(Obj("Home/Main/FeverItems/0").activeSelf);
		Assert.Empty(Banners);
		Assert.True(Gm.adDeleteFlag);
		Assert.Equal(14, Gm.getItem(0));
	}

	[Fact]
	public void BannersFollowTheScreens()
	{
		using var s = Home();
		s.Run("click SubUI ShowBookScreen", "wait 3");
		// A sub-screen hides every banner; the home shows the second and third; the run shows only
		// the first; the result shows none.
		Assert.Equal(new[] { false, false, false }, Banners);
		s.Run("click SubUI HideSubScreen", "wait 3");
		Assert.Equal(new[] { false, true, true }, Banners);
		s.Run("click Home ShowModeSelect", "wait 1", "click Home OnEasy", "wait 5", "click Play HideHowTo");
		Assert.Equal(new[] { true, false, false }, Banners);
		for (int i = 0; i < 120 && !Obj("Result").activeSelf; i++) s.Run("wait 0.5"); // the runner, left alone, meets its end
		Assert.True(Obj("Result").activeSelf);
		Assert.Equal(new[] { false, false, false }, Banners);
		s.Run("click GameManager CloseResult");
		Assert.Equal(new[] { false, true, true }, Banners);
	}

	[Fact]
	public void InterstitialsComeAtTheChanceBoundsAndNeverInTheTutorialOrWithAdsRemoved()
	{
		using var s = Home();
		// Counts the showIntersAd lines that a call adds, allowing 1.1 s for them to appear.
		int Shown(Action call) { int n = Count(s.Output, "showIntersAd"); call(); s.Run("wait 1.1"); return Count(s.Output, "showIntersAd") - n; }
		// 1000 calls at chance 0 and 1000 at chance 100 give exactly 1000 ads: 0 never shows one,
		// 100 always does.
		Assert.Equal(1000, Shown(() => { for (int i = 0; i < 1000; i++) { Gm.AdfurikunInterCall(0); Gm.AdfurikunInterCall(100); } }));
		// The call with the extra 1f argument shows one at chance 100.
		Assert.Equal(1, Shown(() => Gm.AdfurikunInterCall(100, 1f)));
		Gm.tutorialFlag = true;
		// The tutorial flag blocks both forms.
		Assert.Equal(0, Shown(() => { Gm.AdfurikunInterCall(100); Gm.AdfurikunInterCall(100, 1f); }));
		Gm.tutorialFlag = false;
		// Once ads are removed, neither form shows anything.
		Gm.AdfuriDelete();
		Assert.Equal(0, Shown(() => { Gm.AdfurikunInterCall(100); Gm.AdfurikunInterCall(100, 1f); }));
	}

	[Fact]
	public void PushAtAwakeAndChapterAndPurchaseEventsSent()
	{
		using var s = Home(coin: 100000);
		// Push starts up and records the launch while the home loads.
		Assert.Contains("[GrowthPush] Initialize", s.Output);
		Assert.Contains("[GrowthPush] TrackEvent Launch", s.Output);
		string m = "SubUI/Screens/Makeover";
		s.Run("click SubUI ShowMakeOver", "wait 2", $"click {m} ShowDecorations decoration01_0", $"click {m} ChangeViewSprite {m}/Frame/Grid/1", $"click {m} Buy",
			"wait 1", "click Dialog HideDialog", "click SubUI HideMakeOver", "wait 2");
		s.Run("click Home SampleLevelUP", "wait 5", "click Dialog HideDialog", "wait 3");
		// A purchase and a level-up leave exactly two analytics events, in this order, as
		// category/action.
		Assert.Equal(new[] { "Buy/家具1", "Chapter/2" }, GoogleAnalytics.instance.sent.Select(e => e.category + "/" + e.action));
	}
}
