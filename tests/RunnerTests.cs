// The runner: mode select, into the game, the track, the player, on the way, pause, the result.
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class RunnerTests
{
	/// <summary>
	/// Handler names on Home, indexed by mode number: Modes[1] starts the mode that GameManager
	/// then reports as gameMode 1.
	/// </summary>
	static readonly string[] Modes = { "OnEasy", "OnNomal", "OnHard" };
	/// <summary>
	/// Paths under the GameManager object; Moves holds the scrolling track, so its local x drops as
	/// the run goes on, and Player is the runner that items and enemies are put beside.
	/// </summary>
	const string Moves = "Play/Stage/Moves", Player = "Play/Stage/Player";

	/// <summary>
	/// Every path in these tests resolves from the GameManager's object, not from the scene root.
	/// </summary>
	static Transform T(string path) => Scene.Find(GameManager.Instance.gameObject, path);
	/// <summary>
	/// Uses activeInHierarchy, so an object whose parent is off counts as off even when its own
	/// flag is set.
	/// </summary>
	static bool On(string path) => T(path).gameObject.activeInHierarchy;

	// The home past the tutorial at the level (seed 1), with more prefs as name/value pairs.
	static Start Home(Start fresh, int level, params (string, object)[] prefs) =>
		Start.Returning(fresh.Folder, 1, 5, prefs.Append(("PrefsLevel", level)).ToArray());

	// From the home into a running game of the mode.
	static void Play(Start s, int mode) =>
		s.Run("click Home ShowModeSelect", "wait 1", "click Home " + Modes[mode], "wait 4.5", "click Play HideHowTo", "wait 2");

	// Activates the object at the path at a point beside the player (UI pixels), for one frame.
	static void Put(Start s, string path, float dx = 0, float dy = 0)
	{
		// Sets a world position: the player's position plus the offset scaled by Scene.Unit, which
		// turns UI pixels into world units; dx 60 puts the object 60 UI pixels ahead of her at her
		// height.
		T(path).position = T(Player).position + new Vector3(dx, dy) * Scene.Unit;
		// The object meets her in the frame it is switched on, before the track can carry it away.
		s.Run("on " + path);
	}

	/// <summary>
	/// The heart and the coin together are what the later checks count as Exp 10 and Coin 1.
	/// </summary>
	static void Collect(Start s) { Put(s, Moves + "/Items/BigHeart"); Put(s, Moves + "/Items/Coin"); }

	/// <summary>
	/// At level 4 the dialog drops Normal's lock label and enables its collider while Hard stays
	/// locked; entering Normal sets gameMode 1 and leaves lifeCount at 4, and with no lives the
	/// easy button opens the recommend dialog instead of the game.
	/// </summary>
	[Fact]
	public void ModeSelectOpensNormalAtLevel4AndNeedsALife()
	{
		using var f = new Start();
		// The inner block disposes the first restart before the second one reuses the same folder
		// with zero lives.
		using (var s = Home(f, 4))
		{
			string dialog = s.Run("click Home ShowModeSelect", "wait 1", "show Dialog/Frames/dSelect");
			Assert.DoesNotContain("NormalLabel", dialog);
			Assert.Contains("HardLabel", dialog);
			Assert.True(T("Dialog/Frames/dSelect/Normal").GetComponent<BoxCollider>().enabled);
			Assert.False(T("Dialog/Frames/dSelect/Hard").GetComponent<BoxCollider>().enabled);
			s.Run("click Home OnNomal", "wait 1.5");
			Assert.True(On("Play"));
			Assert.Equal(1, GameManager.Instance.gameMode);
			Assert.Equal(4, GameManager.Instance.Home.lifeCount);
		}
		using var empty = Home(f, 4, ("PrefsLifeCount", 0));
		Assert.Contains("dLERecommend", empty.Run("click Home ShowModeSelect", "wait 1", "click Home OnEasy", "wait 1.5", "show Dialog/Frames"));
		Assert.False(On("Play"));
	}

	/// <summary>
	/// Follows the start: 1.2 s after choosing, the loading screen shows the play name and the
	/// how-to with no MainUI; after the how-to closes, the start animation runs with the track
	/// still at x 0, and only a second later does MainUI appear and the track scroll.
	/// </summary>
	[Fact]
	public void IntoTheGameLoadingHowToThenTheStartAnimationAndTheRun()
	{
		using var f = new Start();
		using var s = Home(f, 1);
		string loading = s.Run("click Home ShowModeSelect", "wait 1", "click Home OnEasy", "wait 1.2", "show Play");
		Assert.Contains("Name [playname_01]", loading);
		Assert.Contains("HowToFrame [howto]", loading);
		Assert.DoesNotContain("MainUI", loading);
		s.Run("wait 3", "click Play HideHowTo", "wait 1");
		Assert.False(On("Play/Loading"));
		Assert.False(On("Play/MainUI"));
		// The track has not moved during the start animation, so the run has not begun yet.
		Assert.Equal(0, T(Moves).localPosition.x);
		s.Run("wait 1");
		Assert.True(On("Play/MainUI"));
		Assert.False(On("Play/BlackBand"));
		Assert.Equal("game", T("BGM").GetComponent<AudioSource>().clip.name);
		float bg = T("Play/BgMove").localPosition.x;
		s.Run("wait 3", "click " + Player + " Jump", "wait 0.3");
		// After 3 s of running the track lies more than 1500 UI pixels left of its start; the
		// background, the distance mark and the camera, raised by the jump, all follow.
		Assert.True(T(Moves).localPosition.x < -1500 * Scene.Unit);
		Assert.True(T("Play/BgMove").localPosition.x < bg);
		Assert.True(T("Play/MainUI/Distance/Mark").localPosition.x > 0);
		Assert.True(T("Play/Camera").localPosition.y > 0);
	}

	// maxFloorCount per mode as the scene sets it: 300, 330, 360.
	[Theory]
	[InlineData(0, 300, new[] { 0f })]
	[InlineData(1, 330, new[] { 0f, 100 })]
	[InlineData(2, 360, new[] { -100f, 0, 100 })]
	public void FloorsHolesAndTheGoalFollowTheMode(int mode, int max, float[] heights)
	{
		using var f = new Start();
		using var s = Home(f, 7);
		s.Run("click Home ShowModeSelect", "wait 1", "click Home " + Modes[mode], "wait 2");
		// Eight floor objects form a ring, so the running index wraps: Floor(9) reads Floor1.
		Transform Floor(int i) => T(Moves + "/Floors/Floor" + i % 8);
		int Width(Transform t) => t.Find("Sprite").GetComponent<UISprite>().width;
		// The first floor spans -600 to 2000 (its x plus its width of 2600), which is why end
		// starts at 2000.
		Assert.Equal(new Vector3(-600, 0), Floor(0).localPosition);
		Assert.Equal(2600, Width(Floor(0)));
		var goal = T(Moves + "/Goal");
		var mo = T("Play/Stage").GetComponent<MoveObjects>();
		var ys = new HashSet<float>();
		// end is the right edge of the last floor checked; holes counts the gaps found so far in
		// easy mode.
		int end = 2000, holes = 0, i = 1;
		for (; ; i++)
		{
			if (i >= 8) mo.Respawn(); // as each floor leaves the screen: the next of the ring goes to the end
			var fl = Floor(i);
			// The gap is this floor's left edge minus the previous right edge: a floor at 2200
			// after an end of 2000 leaves a hole of 200.
			int x = (int)fl.localPosition.x, hole = x - end, w = Width(fl);
			// The goal turns on with the last floor: a 200 hole, width 2500, an end within the
			// last 1000 before max × 100 (29000 to 30000 for easy), and the goal 1000 past that
			// floor's left edge at its height.
			if (goal.gameObject.activeSelf)
			{
				Assert.Equal((200, 2500), (hole, w));
				Assert.InRange(end, max * 100 - 1000, max * 100);
				Assert.Equal(new Vector3(x + 1000, fl.localPosition.y), goal.localPosition);
				break;
			}
			// Easy floors are 300 to 900 wide, the other modes' 200 to 900.
			Assert.InRange(w, mode == 0 ? 300 : 200, 900);
			// A hole is expected exactly when end has passed another multiple of 5000: end 5100
			// with no holes yet gives 1 > 0, so 200, and hole / 200 then adds 1 to holes (0 when
			// there is no hole).
			if (mode == 0) { Assert.Equal(end / 5000 > holes ? 200 : 0, hole); holes += hole / 200; } // once per 50 tiles
			else Assert.InRange(hole, 200, mode == 1 ? 200 : 300);
			// Heights are collected once per floor and compared, sorted, with the mode's expected
			// set.
			ys.Add(fl.localPosition.y);
			end = x + w;
		}
		Assert.Equal(heights, ys.OrderBy(y => y));
		// One more respawn after the goal brings no new floor: the next ring slot stays inactive.
		mo.Respawn();
		Assert.False(Floor(i + 1).gameObject.activeSelf);
	}

	/// <summary>
	/// Two jumps show the double-jump sprite and the spinning body with no dust; a third press
	/// gives no further lift; landing brings back the dust and the run sprite and stops the spin;
	/// removing the floor under her ends the run.
	/// </summary>
	[Fact]
	public void PlayerJumpsTwiceLandsAndFallsIntoAHoleToTheResult()
	{
		using var f = new Start();
		using var s = Home(f, 1);
		Play(s, 0);
		string air = s.Run("click " + Player + " Jump", "wait 0.2", "click " + Player + " Jump", "show " + Player);
		Assert.Contains("Character [twojump01]", air);
		Assert.DoesNotContain("Dust", air);
		Assert.True(T(Player + "/Body").GetComponent<TweenRotation>().enabled);
		s.Run("wait 0.1", "click " + Player + " Jump");
		// An upward speed below 3 after the third press shows that it started no new jump.
		Assert.True(T(Player).GetComponent<Rigidbody2D>().velocity.y < 3);
		string landed = s.Run("wait 2", "show " + Player);
		Assert.Contains("Dust", landed);
		Assert.Contains("Character [run01_1]", landed);
		Assert.False(T(Player + "/Body").GetComponent<TweenRotation>().enabled);
		// Floor0 is the floor she stands on, so switching it off drops her, and the game-over
		// animation follows within a second.
		Assert.Contains("OverAnime", s.Run("off " + Moves + "/Floors/Floor0", "wait 1", "show Play"));
		string result = s.Run("wait 5", "show Result");
		Assert.Contains("Play 0001", result);
		Assert.Contains("Goal 0000", result);
	}

	/// <summary>
	/// A hit shows the damage sprite; leaving through pause and back home must not carry it into
	/// the next run, which starts at the same height without the plaster and can still end.
	/// </summary>
	[Fact]
	public void AKnockedOutPlayerStartsTheNextRunOnTheFloor()
	{
		using var f = new Start();
		using var s = Home(f, 1);
		Play(s, 0);
		// Her height on the first floor, compared with the next run's start to three decimal
		// places.
		float y = T(Player).position.y;
		Put(s, Moves + "/Enemys/Fly", 60); // its body runs into her, its head passes
		Assert.Contains("Damage [", s.Run("wait 0.1", "show " + Player));
		s.Run("click Play Pause", "click Play BackHome", "wait 3");
		Play(s, 0);
		Assert.Equal(y, T(Player).position.y, 3);
		Assert.DoesNotContain("Plaster", s.Run("show " + Player));
		s.Run("off " + Moves + "/Floors/Floor0", "wait 6");
		Assert.True(On("Result"));
	}

	/// <summary>
	/// The fan's speed must scale with frame time: the distance it covers in a second of 1/30 s
	/// steps must be within 5 % of the distance it covered in the second before, run with the
	/// normal wait steps.
	/// </summary>
	[Fact]
	public void AFlyingFanMovesAsFarAtThirtyFramesASecondAsAtSixty()
	{
		using var f = new Start();
		using var s = Home(f, 1);
		Play(s, 0);
		var fly = T(Moves + "/Enemys/Fly");
		Put(s, Moves + "/Enemys/Fly", 300, 200); // out of her way
		// Half a second first, so the measured second starts with the fan already moving.
		s.Run("wait 0.5");
		float x = fly.localPosition.x;
		s.Run("wait 1");
		float at60 = fly.localPosition.x - x;
		for (int i = 0; i < 30; i++) EngineHost.Step(1 / 30f);
		// With 100 UI units in the first second, the second second must cover 95 to 105.
		Assert.InRange((fly.localPosition.x - x - at60) / at60, 0.95f, 1.05f);
	}

	[Fact]
	public void ItemsFansAndIgnoreMarksOnTheWay()
	{
		using var f = new Start();
		using var s = Home(f, 1);
		Play(s, 0);
		Collect(s);
		// Carriage returns are removed so the newline in the check holds on any line ending.
		Assert.Contains("Exp 0010\n  Coin 0001", s.Run("show Play/MainUI").Replace("\r", ""));
		Put(s, Moves + "/Enemys/Stand", 0, -90); // its head under her feet
		// Landing on its head removes the fan, leaves an effect that is gone within half a second,
		// and adds one exp, 10 to 11.
		Assert.False(On(Moves + "/Enemys/Stand"));
		Assert.Contains("Effect(Clone)", s.Run("show " + Moves + "/Effects"));
		Assert.Contains("Exp 0011", s.Run("show Play/MainUI/Exp"));
		Assert.DoesNotContain("Effect(Clone)", s.Run("wait 0.5", "show " + Moves + "/Effects"));
		var walker = T(Moves + "/Enemys/Walker");
		var edge = T(Moves + "/Floors/Floor0").localPosition;
		walker.localPosition = edge + new Vector3(-35, 45); // just off the floor's left end
		s.Run("on " + Moves + "/Enemys/Walker", "wait 0.25");
		// A quarter second later the walker is above where it was put, so it jumps at the floor's
		// end instead of walking off; three seconds later it is gone.
		Assert.True(walker.localPosition.y > edge.y + 45);
		s.Run("wait 3");
		Assert.False(walker.gameObject.activeSelf);
		// With the Ignore mark on her the jump press is ignored: she stays on the ground, where
		// Dust shows.
		Put(s, Moves + "/Floors/Floor1/Ignore");
		Assert.Contains("Dust", s.Run("click " + Player + " Jump", "show " + Player));
	}

	[Fact]
	public void PauseStopsTheRunAndBackHomeRestartsTheTimers()
	{
		using var f = new Start();
		using var s = Home(f, 1);
		Play(s, 0);
		float x = T(Moves).localPosition.x;
		s.Run("click Play Pause", "wait 1");
		Assert.True(On("Play/PauseFrame"));
		// Paused: timeScale is 0 and the track stays where it was.
		Assert.Equal((0f, x), (Time.timeScale, T(Moves).localPosition.x));
		s.Run("click Play Resume", "wait 0.5");
		Assert.Equal(1, Time.timeScale);
		Assert.True(T(Moves).localPosition.x < x);
		// Reads the number after "EnemyTimer " from the home dump.
		int Timer() => int.Parse(Regex.Match(s.Run("show Home/Main/RightUI/EnemyTimer"), @"EnemyTimer (\d+)").Groups[1].Value);
		s.Run("click Play Pause", "click Play BackHome", "wait 3");
		Assert.False(On("Play"));
		// Back home, timeScale is 1 again even though the run was left while paused.
		Assert.Equal(1, Time.timeScale);
		int t = Timer();
		s.Run("wait 2");
		// The home timer counts down by 2 in 2 s, so it is running again.
		Assert.Equal(t - 2, Timer());
		// The run has used a life: entry 4 of the life row shows the off sprite.
		Assert.Contains("4 [life_off]", s.Run("show Home/Main/LeftUI/Life"));
	}

	[Fact]
	public void ResultShowsTheCountsAndCloseResultAddsExpAndCoins()
	{
		using var f = new Start();
		using var s = Home(f, 1);
		Play(s, 0);
		Collect(s);
		// Switching off the floor under her ends the run, and 7 s reach the result.
		string result = s.Run("off " + Moves + "/Floors/Floor0", "wait 7", "show Result");
		foreach (var shown in new[] { "Play 0001", "Goal 0000", "Exp 0010", "Coin 0001", "Balloon" }) Assert.Contains(shown, result);
		// The game over sends the play-knock ranking.
		Assert.Contains("[Lobi] SendRanking playknock", s.Output);
		s.Run("click GameManager CloseResult", "wait 3");
		Assert.False(On("Result"));
		// Closing the result saves the 10 exp and adds the coin to the home total.
		Assert.Equal(10, PlayerPrefs.GetInt("PrefsExp"));
		Assert.Contains("MyCoin 1", s.Run("show Home/Main/LeftUI/CoinFrame"));
		using var many = Home(f, 1, ("PrefsPlayCount1", 9999)); // the 10000th play shows as many as four figures hold
		Play(many, 0);
		Assert.Contains("Play 9999", many.Run("off " + Moves + "/Floors/Floor0", "wait 7", "show Result"));
	}

	[Fact]
	public void ResultSumsFurnitureBonusesAndTheClearBonus()
	{
		using var f = new Start();
		using var s = Home(f, 4, ("PrefsUseDeco2", 1), ("PrefsUseDeco9", 1), ("PrefsUseDeco5", 1)); // exp +20, exp +50 %, coins +20
		Play(s, 1);
		Collect(s);
		string over = s.Run("off " + Moves + "/Floors/Floor0", "wait 7", "show Result"); // (10 + 20) × 1.5 = 45, 1 + 20 = 21
		foreach (var shown in new[] { "Exp 0045", "Coin 0021", "ExpPlus10 [bonus_num2]", "ExpPercent10 [bonus_num5]", "CoinPlus10 [bonus_num2]" })
			Assert.Contains(shown, over);
		// A game over shows no clear-bonus line.
		Assert.DoesNotContain("ExpBonusC", over);
		s.Run("click GameManager CloseResult", "wait 3");
		Play(s, 1);
		Collect(s);
		// Putting the goal on her clears the run.
		Put(s, Moves + "/Goal");
		string clear = s.Run("wait 8", "show Result"); // Normal's clear bonus +20 %: 45 + 9, 21 + 5
		foreach (var shown in new[] { "Goal 0001", "Exp 0054", "Coin 0026", "ClearExpPercent10 [bonus_num2]" }) Assert.Contains(shown, clear);
		// Clearing Normal saves its flag.
		Assert.Equal(1, PlayerPrefs.GetInt("PrefsNomal"));
		Assert.Contains("[Lobi] SendRanking clearcount 1", s.Output);
	}

	[Fact]
	public void FeverStartsAtTheThirdFeverItemAndNotAfterAGameOver()
	{
		using var f = new Start();
		using var s = Home(f, 1);
		Play(s, 0);
		string pie = Moves + "/Items/Pie", fever = "Play/MainUI/Fever";
		// Puts a pie on her n times, 0.3 s apart.
		void Pies(int n) { for (int i = 0; i < n; i++) { Put(s, pie); s.Run("wait 0.3"); } }
		Pies(2);
		// Two pies raise the counter to 2 but start nothing.
		Assert.Contains("[count_fever2]", s.Run("show " + fever));
		Assert.Equal((1f, false), (Time.timeScale, On("Play/Dim")));
		Pies(1);
		// The third starts fever: time runs at 1.3, the screen dims and the fever track turns on.
		Assert.Equal((1.3f, true, true), (Time.timeScale, On("Play/Dim"), On(Moves + "/Fever")));
		Put(s, Moves + "/Fever/End");
		// Its end mark restores normal time and removes the dim.
		Assert.Equal((1f, false), (Time.timeScale, On("Play/Dim")));
		Put(s, Moves + "/Enemys/Stand", 150, -10); // a fan ahead on her floor: she runs into its body
		s.Run("wait 0.5");
		Assert.True(On(Player + "/Plaster"));
		// Once the hit has ended the run, three more pies neither start fever nor count, and the
		// result follows with no goal.
		Pies(3);
		Assert.Equal((1f, false), (Time.timeScale, On("Play/Dim")));
		Assert.Contains("[count_fever0]", s.Run("show " + fever));
		Assert.Contains("Goal 0000", s.Run("wait 8", "show Result"));
	}
}
