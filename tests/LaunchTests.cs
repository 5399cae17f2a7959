// The launch jobs through the start: the first launch's opening chapter and tutorial, the returning launch
// from saved prefs, pause/resume/quit and sound; then the rules they rest on.
using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading;
using LitJson;
using UnityEngine;
using Xunit;

public class LaunchTests
{
	// The opening chapter tapped through, its fade-in, fade-out and blackout pages waited out, to the tutorial.
	static readonly string[] Chapter = { "wait 5", "click Scenario NextTalk", "click Scenario NextTalk", "wait 2.1", "click Scenario NextTalk",
		"click Scenario NextTalk", "click Scenario NextTalk", "wait 2.1", "click Scenario NextTalk", "wait 3.5", "click Scenario NextTalk", "wait 3" };

	static GameManager Gm => GameManager.Instance;
	/// <summary>
	/// Paths are relative to the GameManager's own transform.
	/// </summary>
	static GameObject At(string path) => Gm.transform.Find(path).gameObject;
	static AudioSource Audio(string name) => At(name).GetComponent<AudioSource>();
	/// <summary>
	/// Counts literal occurrences; `Regex.Escape` keeps brackets and dots in the text from acting
	/// as pattern syntax.
	/// </summary>
	static int Count(string shown, string what) => Regex.Matches(shown, Regex.Escape(what)).Count;

	// Taps every point where `show PATH` lists an object tagged TAG.
	static void TapAll(Start s, string path, string tag)
	{
		// The positions come from a single `show` taken before any tap, so all taps use those
		// points.
		foreach (Match m in Regex.Matches(s.Run("show " + path), tag + @" @ (-?\d+) (-?\d+)"))
			s.Run("tap " + m.Groups[1] + " " + m.Groups[2]);
	}

	[Fact]
	public void FirstLaunchPlaysTheOpeningChapterPageByPageThenTheTutorial()
	{
		// A new folder with no saved prefs gives a first launch.
		using var s = new Start();
		var pages = JsonMapper.ToObject<ScenarioData[]>(File.ReadAllText(Path.Combine(EngineHost.ResourcesPath, "Scenerios/Scenario1.json")));
		// The taps must each end in ';', since the text is split there and `show` is appended
		// last; an empty string just shows the page.
		string Page(string taps) => s.Run((taps + "show Scenario/Chapter").Split(';'));
		string Talk(int i) => "Talk \"" + pages[i].message + "\"";
		Assert.Contains("Splash [splash]", s.Run("wait 0.9", "show Splash"));
		Assert.Contains("  Load", s.Run("wait 0.7", "show Loading"));
		Assert.Contains(Talk(0), Page("wait 3.4;"));
		Assert.Equal("story", Audio("BGM").clip.name);
		string page = Page("click Scenario NextTalk;");
		foreach (var shown in new[] { Talk(1), "Name \"" + pages[1].mName + "\"", "Face [face" + pages[1].cFace + "]", "Eye", "LeftChara [character1_a1]" })
			Assert.Contains(shown, page);
		var right = At("Scenario/Chapter/RightChara").GetComponent<UISprite>();
		// Two taps advance only one page, because the second lands while the fade-in is running;
		// one second in, the right character is half visible.
		Assert.Contains(Talk(2), Page("click Scenario NextTalk;click Scenario NextTalk;wait 1;")); // the fade-in holds the tap
		Assert.InRange(right.alpha, 0.3f, 0.7f);
		// Waiting 1.1 s lets the fade-in finish, so the next tap counts.
		Assert.Contains(Talk(3), Page("wait 1.1;click Scenario NextTalk;"));
		Assert.Contains(Talk(5), Page("click Scenario NextTalk;click Scenario NextTalk;click Scenario NextTalk;")); // so does the fade-out
		s.Run("wait 2.1");
		// Once the fade-out is done the right character is fully transparent.
		Assert.Equal(0f, right.alpha);
		Assert.Contains(Talk(6), Page("click Scenario NextTalk;click Scenario NextTalk;")); // and the blackout
		Assert.Contains("Blackout", Page(""));
		// After 3.2 s the blackout lifts and the next line shows.
		Assert.Contains(Talk(7), page = Page("wait 3.2;"));
		Assert.DoesNotContain("Blackout", page);
		string tutorial = s.Run("click Scenario NextTalk", "wait 3", "show Scenario");
		// The tutorial opens with the first entry of Tutorial.json.
		Assert.Contains("Message \"" + JsonMapper.ToObject<TutorialData[]>(File.ReadAllText(Path.Combine(EngineHost.ResourcesPath, "Tutorial.json")))[0].message, tutorial);
		Assert.True(At("Home").activeSelf && Gm.tutorialFlag);
		Assert.Equal("home", Audio("BGM").clip.name);
	}

	[Fact]
	public void TutorialGoesStepByStepThroughAnEasyRunToItsEnd()
	{
		using var s = new Start();
		// Seeded before the chapter, so the random draws in the run replay the same way each time.
		UnityEngine.Random.InitState(6);
		s.Run(Chapter);
		Assert.Contains("tEnemy @", s.Run("click Scenario Next", "click Scenario Next", "wait 1.1", "show Home/Enemys"));
		s.Run("click Scenario Next", "click Scenario Next");
		TapAll(s, "Home/Enemys", "tEnemy");
		// Tapping the tutorial fans drops three tutorial hearts.
		Assert.Equal(3, Count(s.Run("wait 1", "show Home/TItems"), "tCoin @"));
		s.Run("click Scenario Next");
		TapAll(s, "Home/TItems", "tCoin");
		// Once every heart is tapped, the TItems listing shows no object.
		Assert.Contains("no object", s.Run("show Home/TItems"));
		s.Run("click Scenario Next", "click Scenario Next", "wait 1.1");
		Assert.True(At("Home/Main/RightUI/StartBtn/Arrow").activeInHierarchy);
		s.Run("click Home ShowModeSelect", "wait 4", "click Play HideHowTo", "wait 3");
		Assert.Equal("game", Audio("BGM").clip.name);
		// After 40 s of play the result screen is shown and the result music plays.
		Assert.Contains("Play 0001", s.Run("wait 40", "show Result"));
		Assert.Equal("result", Audio("BGM").clip.name);
		Assert.Equal(5, Count(s.Run("show Home/Main/LeftUI/Life"), "life_on")); // no life spent
		string gauge = s.Run("click GameManager CloseResult", "wait 3", "show Home/Main/LeftUI/ParameterFrame");
		int coins = Gm.getMyCoin();
		Assert.Contains("Numer " + Gm.getMyExp(), gauge);
		// The tutorial run leaves exp between 1 and 99, still short of level 2.
		Assert.InRange(Gm.getMyExp(), 1, 99);
		Assert.True(At("Home/Main/LeftUI/ParameterFrame/Arrow").activeSelf);
		s.Run("click Scenario Next", "click Scenario Next", "wait 0.6");
		Assert.True(At("Home/Main/RightUI/StartBtn/Arrow2").activeSelf);
		s.Run("click Scenario Next", "click Scenario Next", "wait 0.6");
		Assert.True(At("Home/Main/RightUI/StartBtn/Arrow").activeSelf);
		// The tutorial's later step grants 1500 coins.
		Assert.Contains("MyCoin " + (coins + 1500), s.Run("click Scenario Next", "click Scenario Next", "wait 1.6", "show Home/Main/LeftUI"));
		string end = s.Run("click Scenario Next", "click Scenario Next", "wait 1", "show Dialog");
		// Ending the tutorial saves its flag, hides the scenario, clears `tutorialFlag` and opens
		// the daily bonus dialog.
		Assert.Equal(1, PlayerPrefs.GetInt("PrefsTutorial"));
		Assert.False(At("Scenario").activeSelf || Gm.tutorialFlag);
		Assert.Contains("dDaily", end);
		Assert.Contains("EnemyTimer 5", s.Run("wait 3", "show Home/Main/RightUI"));
	}

	[Fact]
	public void ASecondGameManagerRemovesItself()
	{
		using var s = new Start();
		s.Run("wait 2");
		var first = Gm;
		// Tagged like the game's controller; within one wait the new component's object is gone,
		// and Unity's `==` treats destroyed objects as null.
		var second = new GameObject("GameManager2") { tag = "GameController" }.AddComponent<GameManager>();
		s.Run("wait 0.1");
		Assert.True(second == null);
		Assert.Same(first, Gm);
	}

	[Fact]
	public void ReturningLaunchShowsTheSavedGame()
	{
		using var first = new Start();
		// Level 3, 2000 coins, two lives, and BGMONOFF 0, which leaves the music muted.
		using var s = Start.Returning(first.Folder, ("PrefsLevel", 3), ("PrefsExp", 50), ("PrefsCoin", 2000), ("PrefsChara", 2), ("PrefsLifeCount", 2),
			("PrefsItemCount2", 1), ("PrefsUseDeco1", 2), ("PrefsMyDeco1_2", 1), ("PrefsWallColor", 3), ("PrefsWallPhoto", 2), ("BGMONOFF", 0));
		string home = s.Run("wait 3", "show Home");
		// Level 3's exp bar shows its denominator as 200; the enemy timer starts at 60.
		foreach (var shown in new[] { "Level [lv3]", "Numer 50", "Denom 200", "MyCoin 2000", "Chara [chara_2]", "1 [decoration01_2]",
			"DesignCenter [design_pattern3]", "BgFront [BgFrontType2]", "FeverItems\n      0", "EnemyTimer 60" })
			Assert.Contains(shown, home);
		Assert.Equal(2, Count(home, "life_on"));
		Assert.True(Audio("BGM").mute);
		Assert.Equal("home", Audio("BGM").clip.name);
		// `Returning` stores a login day that keeps the daily dialog away.
		Assert.DoesNotContain("dDaily", s.Run("show Dialog"));
	}

	[Fact]
	public void PauseSavesResumeCountsTheTimeAwayQuitSavesButNotInTheTutorial()
	{
		using var first = new Start();
		first.Run("wait 5", "quit");
		// The first start quits while still in the tutorial, so no coins are saved.
		Assert.Equal(-1, PlayerPrefs.GetInt("PrefsCoin", -1));
		using var s = Start.Returning(first.Folder, ("PrefsCoin", 100));
		s.Run("wait 3");
		Gm.addMyCoin(5);
		// Adding coins does not save them at once; pause does.
		Assert.Equal(100, PlayerPrefs.GetInt("PrefsCoin"));
		s.Run("pause");
		Assert.Equal(105, PlayerPrefs.GetInt("PrefsCoin"));
		string stamp = PlayerPrefs.GetString("PrefsTimeStamp");
		Assert.NotEqual("", stamp);
		int enemyTime = Gm.Home.enemyTime;
		// One real second away; resume takes the time away off the enemy timer, and the range
		// leaves room for rounding and its own ticks.
		Thread.Sleep(1100);
		s.Run("resume");
		Assert.InRange(Gm.Home.enemyTime, enemyTime - 4, enemyTime - 2);
		Gm.addMyCoin(5);
		s.Run("quit");
		// `quit` writes a new time stamp.
		Assert.NotEqual(stamp, PlayerPrefs.GetString("PrefsTimeStamp"));
		// A plain start in the same folder loads the 110 coins saved by the quit.
		using var again = new Start(first.Folder);
		Assert.Contains("MyCoin 110", again.Run("wait 3", "show Home/Main/LeftUI/CoinFrame"));
	}

	[Fact]
	public void MusicFollowsTheScreenAndTheMuteFlagsAreKept()
	{
		using var first = new Start();
		using var s = Start.Returning(first.Folder);
		// Runs the lines, then reports the name of the music clip playing.
		string Bgm(params string[] lines) { s.Run(lines); return Audio("BGM").clip.name; }
		Assert.Equal("home", Bgm("wait 3"));
		Assert.Equal("menu", Bgm("click SubUI ShowQuestScreen", "wait 2"));
		Assert.Equal("home", Bgm("click SubUI HideSubScreen", "wait 2"));
		string setting = s.Run("click Dialog ShowSettingDialog", "click Dialog/Frames/dSetting OnBgmButton", "click Dialog/Frames/dSetting OnSeButton",
			"show Dialog/Frames/dSetting");
		Assert.Contains("Bgm [off]", setting);
		Assert.Contains("Se [off]", setting);
		Assert.True(Audio("BGM").mute && Audio("SE").mute);
		// Muting keeps the game music selected; only playback is silenced.
		Assert.Equal("game", Bgm("click Dialog HideDialog", "wait 1", "click Home ShowModeSelect", "click Home OnEasy", "wait 4", "click Play HideHowTo", "wait 3"));
		s.Run("quit");
		using var again = new Start(first.Folder);
		// The mute flags are still set after a restart.
		Assert.True(Audio("BGM").mute && Audio("SE").mute);
	}

	// Lives come back one per 600 s counted from the last one; the fans' timer runs down by the time away.
	[Theory]
	[InlineData(1, 100, 59, 1500, 4, 400, 0)]
	[InlineData(4, 100, 59, 100, 5, 0, 0)]
	[InlineData(3, 300, 50, 20, 3, 280, 29)]
	public void TimeAwayBringsBackLivesAndRunsDownTheFansTimer(int lives, int lifeTime, int enemyTime, int away, int livesThen, int lifeTimeThen, int enemyTimeThen)
	{
		using var first = new Start();
		using var s = Start.Returning(first.Folder, ("PrefsLifeCount", lives), ("PrefsLifeTime", lifeTime), ("PrefsEnemyTime", enemyTime),
			("PrefsTimeStamp", DateTime.Now.AddSeconds(-away).ToString()));
		// Row one: 100 s brings a second life; of the 1400 s left, 1200 bring two more, so 4 lives
		// with 600 − 200 = 400 s to go.
		Assert.Equal(livesThen, Count(s.Run("wait 3", "show Home/Main/LeftUI/Life"), "life_on"));
		// The ranges allow two seconds of ticking during the wait, and the lower bound never drops
		// below 0.
		Assert.InRange(Gm.Home.lifeTime, Math.Max(lifeTimeThen - 2, 0), lifeTimeThen);
		// Row three: 50 − 20 = 30, less the ticks during the 3 s wait, lands in 27 to 29.
		Assert.InRange(Gm.Home.enemyTime, Math.Max(enemyTimeThen - 2, 0), enemyTimeThen);
		// A timer that ran out while away sends out the full set of fans.
		if (enemyTimeThen == 0) Assert.Equal(Gm.getMaxEnemy(), Count(s.Run("wait 3", "show Home/Enemys"), "Enemy @"));
	}

	[Fact]
	public void DailyBonusComesOnceADay()
	{
		using var first = new Start();
		using var s = Start.Returning(first.Folder, ("PrefsLoginDay", DateTime.Today.ToString()), ("PrefsLoginCount", 3), ("PrefsQuestAchive0", 3));
		Assert.Contains("dDaily", s.Run("wait 3", "show Dialog"));
		// Exactly one item is given, either a watch or a pie.
		Assert.Equal(1, Gm.getItem(0) + Gm.getItem(1)); // a watch or a pie
		Assert.Equal(4, PlayerPrefs.GetInt("PrefsLoginCount"));
		Assert.True(At("SubUI/Screens/Quest/Grid/Page1/0/Clear").activeSelf); // the fourth day's login quest
		// A second start in the same folder gives no bonus and leaves the item and login count
		// unchanged.
		using var again = new Start(first.Folder);
		Assert.DoesNotContain("dDaily", again.Run("wait 3", "show Dialog"));
		Assert.Equal(1, Gm.getItem(0) + Gm.getItem(1));
		Assert.Equal(4, PlayerPrefs.GetInt("PrefsLoginCount"));
	}

	[Fact]
	public void QuestIsReachedAtItsThreshold()
	{
		using var first = new Start();
		using var s = Start.Returning(first.Folder, ("PrefsKnockHomeEnemy", 99), ("PrefsQuestAchive0", 7));
		s.Run("wait 3");
		// At 99 knocks the quest threshold of 100 is not yet reached.
		Assert.False(Gm.HomeAchive());
		Assert.False(At("Home/Main/LeftUI/QuestBtn/ClearIcon").activeSelf);
		Gm.addKnockHomeEnemy(); // the 100th fan sent away
		Assert.True(Gm.HomeAchive());
		// Reaching it lights the clear icons on the quest button and on the quest's row.
		Assert.True(At("Home/Main/LeftUI/QuestBtn/ClearIcon").activeSelf && At("SubUI/Screens/Quest/Grid/Page1/1/Clear").activeSelf);
		Gm.nextQuest(1); // its reward taken: the next step is 200
		Assert.False(Gm.HomeAchive());
	}

	[Theory]
	[InlineData(500, 99)]
	[InlineData(99, 99)]
	[InlineData(40, 40)]
	public void TutorialRunGivesExpBelowLevelTwo(int earned, int exp)
	{
		// A first launch, so the chapter runs straight into the tutorial.
		using var s = new Start();
		s.Run(Chapter);
		At("Result").GetComponent<Result>().sumExp = earned;
		// During the tutorial, exp is capped at 99 (500 gives 99) and smaller amounts stay as
		// earned, so the level stays 1.
		Assert.Contains("Numer " + exp, s.Run("click GameManager CloseResult", "wait 3", "show Home/Main/LeftUI/ParameterFrame"));
		Assert.Equal(exp, PlayerPrefs.GetInt("PrefsExp"));
		Assert.Equal(1, Gm.getLevel());
	}
}
