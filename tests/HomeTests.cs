/*
 * Drives the home screen through `Start`: each test opens a blank start for its save folder, then
 * `Home` starts again from that folder at level 1 with seed 7 and a 5-second wait. The prefs are
 * written as "Name=value" text. Tests read state by parsing `show` output with regexes for "TAG @
 * x y" tap points, timer digits and sprite names, and act by tapping those points or clicking
 * named handlers. Some also read GameManager and PlayerPrefs directly. Prefs are saved before the
 * returning start loads them, and fans must be out before `Tap` can find one.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class HomeTests
{
	// Straight to the home at level 1 (seed 7), with the given prefs ("Name=value ...") saved before the start loads.
	static Start Home(Start blank, string prefs = "") => Start.Returning(blank.Folder, 7, 5, ("PrefsLevel=1 " + prefs)
		.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(kv => (kv.Split('=')[0], (object)int.Parse(kv.Split('=')[1]))).ToArray());

	/// <summary>
	/// Groups 1 and 2 hold the signed integer x and y that a `tap` command takes; the tag is used
	/// as regex text, not escaped.
	/// </summary>
	static MatchCollection TapPoints(string shown, string tag) => Regex.Matches(shown, tag + @" @ (-?\d+) (-?\d+)");
	/// <summary>
	/// Runs a fresh `show` on each call, so two calls can see different counts if time has passed
	/// between them.
	/// </summary>
	static int Count(Start s, string path, string tag) => TapPoints(s.Run("show " + path), tag).Count;

	// Taps the first fan or heart that `show` lists.
	static string Tap(Start s, string path, string tag)
	{
		var m = TapPoints(s.Run("show " + path), tag);
		// Fails with an assertion rather than an index error when nothing with the tag is listed.
		Assert.NotEmpty(m);
		return s.Run($"tap {m[0].Groups[1]} {m[0].Groups[2]}");
	}

	/// <summary>
	/// Returns the digits as text, so callers compare against strings such as "60" or "00" with
	/// their leading zeros.
	/// </summary>
	static string Timer(Start s) => Regex.Match(s.Run("show Home/Main/RightUI/EnemyTimer"), @"EnemyTimer (\d+)").Groups[1].Value;
	/// <summary>
	/// Counts the lit life icons, one "life_on" per life held.
	/// </summary>
	static int LivesOn(Start s) => Regex.Matches(s.Run("show Home/Main/LeftUI/Life"), "life_on").Count;
	/// <summary>
	/// Reads the engine objects rather than `show`, keeping only the active children of
	/// Home/Enemys, so the test can follow each fan's transform over time.
	/// </summary>
	static Transform[] Fans() =>
		GameManager.Instance.Home.transform.Find("Enemys").Cast<Transform>().Where(t => t.gameObject.activeSelf).ToArray();

	[Fact]
	public void FansComeOutWhereTheyAreSentAndWanderFacingTheirWay()
	{
		using var blank = new Start();
		// An enemy time of 1 makes the timer run out soon after the home loads, so fans start
		// coming out.
		using var s = Home(blank, "PrefsEnemyTime=1");
		while (Fans().Length < 8) s.Run("wait 0.1");
		var fans = Fans();
		// Each of the eight fans comes out at its own position.
		Assert.Equal(8, fans.Select(f => f.position).Distinct().Count());
		var gm = GameManager.Instance;
		int turned = 0;
		// Twenty rounds of 0.5 s, ten seconds in all; a fan that did not move in a round is
		// skipped.
		for (int i = 0; i < 20; i++)
		{
			var before = fans.Select(f => f.position.x).ToArray();
			s.Run("wait 0.5");
			for (int k = 0; k < 8; k++)
			{
				var p = fans[k].position;
				Assert.InRange(p.x, gm.LeftX, gm.RightX);
				Assert.InRange(p.y, gm.BottomY, gm.TopY);
				if (p.x == before[k]) continue;
				// A fan that moved right must face y = 180 and one that moved left y = 0.
				Assert.Equal(p.x > before[k] ? 180 : 0, Mathf.RoundToInt(fans[k].eulerAngles.y));
				turned += p.x > before[k] ? 1 : 0;
			}
		}
		// At least one rightward move must occur, so the 180 case above was checked at least once.
		Assert.True(turned > 0);
	}

	[Fact]
	public void TappingAFanBurstsHeartsOntoTheFloor()
	{
		using var blank = new Start();
		using var s = Home(blank, "PrefsEnemyTime=1");
		s.Run("wait 5");
		// The tap's own output and the Effects listing are joined, so each effect clone may appear
		// in either.
		string shown = Tap(s, "Home/Enemys", "Enemy") + s.Run("show Home/Effects");
		Assert.Contains("SmokeEffect(Clone)", shown);
		Assert.Contains("CoinCreateEffect(Clone)", shown);
		// Eight fans at level 1 with no furniture, one fewer after the tap.
		Assert.Equal(7, Count(s, "Home/Enemys", "Enemy"));
		s.Run("wait 0.4");
		// At 0.4 s after the tap the hearts have not yet landed.
		Assert.Equal(0, Count(s, "Home/Items", "Coin"));
		var hearts = TapPoints(s.Run("wait 1", "show Home/Items"), "Coin");
		// The number of hearts equals the drop count the GameManager reports, two with default
		// prefs.
		Assert.Equal(GameManager.Instance.getDropCoins(), hearts.Count);
		Assert.Single(hearts.Select(m => m.Groups[2].Value).Distinct()); // all lie on the floor
		s.Run("quit");
		// `quit` saves prefs, so the knock count is readable as 1 afterwards.
		Assert.Equal(1, PlayerPrefs.GetInt("PrefsKnockHomeEnemy"));
	}

	[Fact]
	public void ATappedHeartFliesToTheCounterAndOneLeftAloneFades()
	{
		using var blank = new Start();
		// Starting at 20 exp with a level-1 bar of 100, one heart shows as 21 and a fill of 0.21.
		using var s = Home(blank, "PrefsEnemyTime=1 PrefsExp=20");
		s.Run("wait 5");
		Tap(s, "Home/Enemys", "Enemy");
		s.Run("wait 1");
		Tap(s, "Home/Items", "Coin");
		// Of the two hearts dropped, only the untapped one is still listed.
		Assert.Equal(1, Count(s, "Home/Items", "Coin")); // the tapped one flies, no longer to be tapped
		string shown = s.Run("wait 0.6", "show Home/Main/LeftUI/ParameterFrame");
		Assert.Contains("fill 0.21", shown);
		Assert.Contains("Numer 21", shown);
		Assert.Equal(1, Count(s, "Home/Items", "Coin"));
		// The untapped heart stays through the next 6 s and is gone after 2 s more.
		s.Run("wait 6");
		Assert.Equal(1, Count(s, "Home/Items", "Coin"));
		s.Run("wait 2");
		Assert.Equal(0, Count(s, "Home/Items", "Coin"));
	}

	[Fact]
	public void TheEnemyTimerCountsDownSendsFansAndIsCutBackOrEndedByTheWatch()
	{
		using var blank = new Start();
		// Enemy time 5 with one watch (item 0) owned.
		using var s = Home(blank, "PrefsEnemyTime=5 PrefsItemCount0=1");
		int t = int.Parse(Timer(s));
		s.Run("wait 1");
		// The timer falls by one each second.
		Assert.Equal(t - 1, int.Parse(Timer(s)));
		var seen = new System.Collections.Generic.List<int>();
		// Up to 200 steps of 0.05 s (10 s), recording the step at which each new fan appeared.
		for (int f = 0; f < 200 && seen.Count < 8; f++)
		{
			s.Run("wait 0.05");
			if (Count(s, "Home/Enemys", "Enemy") > seen.Count) seen.Add(f);
		}
		Assert.Equal(8, Count(s, "Home/Enemys", "Enemy"));
		// Gaps of 5 to 7 steps, e.g. 6 steps × 0.05 s = 0.3 s.
		Assert.All(seen.Zip(seen.Skip(1), (a, b) => b - a), d => Assert.InRange(d, 5, 7)); // 0.3 s apart
		Tap(s, "Home/Enemys", "Enemy");
		// A tap when all fans are out restarts the timer at 60.
		Assert.Equal("60", Timer(s));
		Assert.Contains("CutBackBtn", s.Run("show Home/Main/RightUI"));
		s.Run("click Home CutBack", "wait 1");
		// From 60, the cut-back and one second's tick leave 49.
		Assert.Equal("49", Timer(s));
		Assert.Contains("dEERecommend", s.Run("show Dialog"));
		Assert.DoesNotContain("CutBackBtn", s.Run("show Home/Main/RightUI"));
		s.Run("click Dialog HideDialog");
		Tap(s, "Home/Enemys", "Enemy"); // the timer runs: a tap does not restart it
		Assert.Equal("49", Timer(s));
		// Using the watch ends the timer at "00", sends out all eight fans and uses up the one
		// owned.
		s.Run("click Dialog EnemyRecoveryItem", "wait 1", "click Dialog UseItem", "wait 3");
		Assert.Equal("00", Timer(s));
		Assert.Equal(8, Count(s, "Home/Enemys", "Enemy"));
		Assert.Equal(0, PlayerPrefs.GetInt("PrefsItemCount0"));
	}

	[Fact]
	public void LivesComeBackArePaidForAGameAndRefilledByThePie()
	{
		using var blank = new Start();
		// No lives, 4 s to the next one, and one pie (item 1) owned.
		using var s = Home(blank, "PrefsLifeCount=0 PrefsLifeTime=4 PrefsItemCount1=1");
		var home = GameManager.Instance.Home;
		Assert.Equal(0, LivesOn(s));
		s.Run("click Home ShowModeSelect", "wait 1", "click Home OnEasy");
		Assert.Contains("dLERecommend", s.Run("show Dialog"));
		// Without a life, Easy shows the recommend dialog and Play is not activated.
		Assert.Contains("Play (inactive)", s.Run("show Play"));
		s.Run("wait 1", "click Dialog HideDialog", "wait 3");
		Assert.Equal(1, LivesOn(s));
		// With one life back, four more are needed: the one in `lifeTime`, then three more at 600
		// s each (1800).
		Assert.Equal(1800 + home.lifeTime, home.getLocalPushFireTime());
		s.Run("click Dialog LifeRecoveryItem", "wait 1", "click Dialog UseItem");
		Assert.Equal(5, LivesOn(s));
		Assert.Equal(0, PlayerPrefs.GetInt("PrefsItemCount1"));
		s.Run("wait 1", "click Dialog HideDialog", "click Home ShowModeSelect", "wait 1", "click Home OnEasy", "wait 1");
		Assert.Equal(4, LivesOn(s));
		// After a life is spent the count restarts at 600 s, so one second later it shows 9:59,
		// and 599 is left until the push.
		Assert.Contains("Timer 0959", s.Run("show Home/Main/LeftUI/Life"));
		Assert.Equal(599, home.getLocalPushFireTime());
	}

	[Fact]
	public void HeartsLevelUpThroughTheFlashTheDialogAndTheNextChapter()
	{
		using var blank = new Start();
		// At 99 exp, one heart reaches 100, which levels up from level 1.
		using var s = Home(blank, "PrefsEnemyTime=1 PrefsExp=99");
		s.Run("wait 5");
		Tap(s, "Home/Enemys", "Enemy");
		s.Run("wait 1");
		Tap(s, "Home/Items", "Coin");
		string home = s.Run("wait 0.6", "show Home");
		Assert.Contains("BlackBg2", home);
		// The home's Main UI line, at two spaces' indent, is gone while the flash plays.
		Assert.DoesNotMatch("(?m)^  Main$", home);
		Assert.Contains("White [white_1]", home);
		Assert.Contains("White [white_2]", s.Run("wait 2", "show Home/Room/MainCharacter"));
		Assert.Contains("Chara [chara_2]", s.Run("wait 3", "show Dialog/Frames/dLevelUP"));
		// Closing each level-up dialog plays the next chapter; five taps finish it, then the new
		// level shows.
		for (int chapter = 2; chapter <= 3; chapter++)
		{
			Assert.Contains("LoadScenario : Scenario" + chapter, s.Run("click Dialog HideDialog", "wait 3"));
			s.Run(Enumerable.Repeat("click Scenario NextTalk", 5).Append("wait 3").ToArray());
			home = s.Run("show Home/Main/LeftUI/ParameterFrame");
			Assert.Contains("Level [lv" + chapter + "]", home);
			// Each level-up here has granted one pie: one after level 2, two after level 3.
			Assert.Equal(chapter - 1, PlayerPrefs.GetInt("PrefsItemCount1"));
			Assert.Equal(chapter == 2, s.Run("show Dialog").Contains("dReview")); // until reviewed
			// The review dialog shows after chapter 2 only; reviewing, then SampleLevelUP, gives
			// the next level-up without the review dialog.
			if (chapter == 2) s.Run("click GameManager LevelUPReview", "click Dialog HideDialog", "click Home SampleLevelUP", "wait 5");
		}
		// `home` holds the last chapter's ParameterFrame, whose exp starts again at 0.
		Assert.Contains("Numer 0", home);
		Assert.Equal(3, PlayerPrefs.GetInt("PrefsLevel"));
	}

	[Fact]
	public void FromLevelTenTheEndingPlaysAndTheStoryIsComplete()
	{
		using var blank = new Start();
		// At level 10, 1199 exp plus one heart moves the story into the ending.
		using var s = Home(blank, "PrefsEnemyTime=1 PrefsLevel=10 PrefsExp=1199");
		s.Run("wait 5");
		Tap(s, "Home/Enemys", "Enemy");
		s.Run("wait 1");
		Tap(s, "Home/Items", "Coin");
		Assert.Contains("Talk \"", s.Run("wait 4", "show Scenario/OpEd"));
		const string next = "click Scenario NextPage";
		s.Run(next, next, next, "wait 2", next, "wait 2.5"); // a blackout page, a text fade page
		Assert.Contains("Image [ed_01]", s.Run("show Scenario/OpEd"));
		s.Run(next);
		// The ending image's TweenPosition is running once this page is shown.
		Assert.True(GameManager.Instance.scenario.transform.Find("OpEd/Image").GetComponent<TweenPosition>().enabled);
		Assert.Contains("Label \"To be continued", s.Run(next, next, "show Scenario/OpEd"));
		string end = s.Run(next, "wait 6", "show Dialog");
		Assert.DoesNotContain("dMessage", end); // the black page holds
		// After the black page, the dialog shows the achievement text and the exp gauge shows
		// 99999.
		end = s.Run("wait 4", "show Dialog", "show Home/Main/LeftUI/ParameterFrame");
		Assert.Contains("（達成！）", end);
		Assert.Contains("Numer 99999", end);
		Assert.Equal(11, PlayerPrefs.GetInt("PrefsLevel"));
	}

	[Fact]
	public void FurnitureAndOwnedItemsSetTheHome()
	{
		using var blank = new Start();
		using var s = Home(blank, "PrefsEnemyTime=1 PrefsItemCount0=1 PrefsItemCount2=1 PrefsItemCount3=1 PrefsItemCount4=1 " +
			"PrefsUseDeco1=1 PrefsUseDeco3=1 PrefsUseDeco4=1 PrefsLifeCount=4");
		// Three of the four owned items show up as fever items, each as a digit followed by a
		// sprite.
		Assert.Equal(3, Regex.Matches(s.Run("show Home/Main/FeverItems"), @"\d \[").Count);
		s.Run("wait 5");
		// The owned items and furniture raise the fan count from 8 to 13.
		Assert.Equal(13, Count(s, "Home/Enemys", "Enemy"));
		Tap(s, "Home/Enemys", "Enemy");
		s.Run("wait 1");
		// Five hearts, as with decoration 3 and item 2 in the theory below.
		Assert.Equal(5, Count(s, "Home/Items", "Coin"));
		Assert.Contains("Timer 03", s.Run("show Home/Main/LeftUI/Life"));
		const string m = "SubUI/Screens/Makeover";
		// Opens the makeover screen, picks the first entry in decoration 1's grid, closes it, and
		// goes back home.
		s.Run("click SubUI ShowMakeOver", "wait 2", $"click {m} ShowDecorations decoration01_0", "wait 1",
			$"click {m} ChangeViewSprite {m}/Frame/Grid/0", "wait 1", $"click {m} SelectClose", "wait 1", "click SubUI HideSubScreen", "wait 2");
		Tap(s, "Home/Enemys", "Enemy");
		s.Run("click Dialog EnemyRecoveryItem", "wait 1", "click Dialog UseItem", "wait 3");
		// With decoration 1 swapped, the watch sends out 12 fans instead of 13.
		Assert.Equal(12, Count(s, "Home/Enemys", "Enemy"));
	}

	[Theory]
	[InlineData("", 8, 2, 600)]
	[InlineData("PrefsUseDeco1=1 PrefsUseDeco7=2 PrefsUseDeco10=3 PrefsItemCount4=1", 15, 2, 600)]
	[InlineData("PrefsUseDeco3=1 PrefsItemCount2=1", 8, 5, 600)]
	[InlineData("PrefsUseDeco3=4 PrefsUseDeco11=1 PrefsItemCount2=1", 8, 6, 600)]
	[InlineData("PrefsUseDeco4=1", 8, 2, 480)]
	[InlineData("PrefsUseDeco4=3 PrefsItemCount3=1", 8, 2, 240)]
	[InlineData("PrefsUseDeco6=1 PrefsUseDeco9=2 PrefsItemCount3=1", 8, 2, 300)]
	public void FurnitureAndItemsSetFansDropsAndLifeTime(string prefs, int fans, int drops, int lifeTime)
	{
		using var blank = new Start();
		using var s = Home(blank, prefs);
		var gm = GameManager.Instance;
		// Each row gives prefs and the max fans, drops per fan and seconds per life that they
		// should yield.
		Assert.Equal((fans, drops, lifeTime), (gm.getMaxEnemy(), gm.getDropCoins(), gm.getLifeNeedTime()));
		// The full refill time is five lives' worth, e.g. 600 × 5 = 3000.
		Assert.Equal(lifeTime * 5, gm.Home.LifeMaxTime);
	}

	[Fact]
	public void ExpIsCarriedOverALevelUpAndShowsAs99999PastLevelTen()
	{
		using var blank = new Start();
		using (var s = Home(blank, "PrefsExp=90"))
		{
			// Sets the result's exp directly, so closing it applies 30 without playing a game.
			Scene.Find(GameManager.Instance.gameObject, "Result").GetComponent<Result>().sumExp = 30;
			s.Run("click GameManager CloseResult", "wait 3");
			// 90 + 30 = 120; level 1 needs 100, so level 2 is reached with 20 carried over.
			Assert.Equal((2, 20), (GameManager.Instance.getLevel(), GameManager.Instance.getMyExp()));
			Assert.Equal(20, PlayerPrefs.GetInt("PrefsExp"));
		}
		// The same folder at level 11, past level ten, shows 99999 for both numerator and
		// denominator.
		using var t = Home(blank, "PrefsLevel=11 PrefsExp=5");
		string shown = t.Run("show Home/Main/LeftUI/ParameterFrame");
		Assert.Contains("Numer 99999", shown);
		Assert.Contains("Denom 99999", shown);
		// The exp bar line ends right after its sprite, with no fill value printed.
		Assert.Contains("ExpBar [exp_bar]\n", shown.Replace("\r", ""));
	}
}
