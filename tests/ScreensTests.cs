/*
 * Opens the home's sub-screens and dialogs by restarting the game from a first start's folder with
 * chosen saved prefs, then drives it with clicks and waits through Start.Run. The checks read the
 * text dump that "show" returns, the live GameManager objects, and PlayerPrefs after a quit. Each
 * test makes its own first start, and Home resets the engine before every restart, so only the
 * prefs passed in, plus PrefsLevel 3, shape the home. Story texts are checked against the game's
 * own JSON resources.
 */
using System.IO;
using System.Linq;
using LitJson;
using UnityEngine;
using Xunit;

// Sub-screens (book, story, quests, makeover, wallpaper) and dialogs, from a home reached through saved prefs.
public class ScreensTests
{
	/// <summary>
	/// P plus "3/14" names entry 14 on the quest grid's Page3.
	/// </summary>
	const string B = "SubUI/Screens/Book", Q = "SubUI/Screens/Quest", M = "SubUI/Screens/Makeover", D = "Dialog/Frames", R = "Home/Room/Decorations", P = Q + "/Grid/Page";

	// Restarts on the first start's folder with these prefs alone ("Key value ..."): at home, level 3.
	static Start Home(Start first, string prefs = "")
	{
		EngineHost.Reset(); // these alone are saved, not the prefs the first start holds
		// The default level comes first and the pieces are read as key/value pairs; with no prefs,
		// "PrefsLevel 3 " splits into three pieces and the integer halving drops the empty last
		// one. A PrefsLevel given in prefs follows the default, and the unlock test relies on it
		// taking effect.
		var kv = ("PrefsLevel 3 " + prefs).Split(' ');
		return Start.Returning(first.Folder, null, 4, Enumerable.Range(0, kv.Length / 2).Select(i => (kv[2 * i], (object)int.Parse(kv[2 * i + 1]))).ToArray());
	}

	/// <summary>
	/// Loads a JSON array from the game's resources folder, so the checks compare with the texts
	/// the game itself reads.
	/// </summary>
	static T[] Data<T>(string file) => JsonMapper.ToObject<T[]>(File.ReadAllText(Path.Combine(EngineHost.ResourcesPath, file + ".json")));
	/// <summary>
	/// transform.Find takes the exact child path from the GameManager.
	/// </summary>
	static GameObject G(string path) => GameManager.Instance.transform.Find(path).gameObject;
	/// <summary>
	/// activeSelf reads only the object's own flag; where the parents matter, the test uses
	/// activeInHierarchy.
	/// </summary>
	static bool On(string path) => G(path).activeSelf;
	/// <summary>
	/// An enabled collider is what makes a grid cell or a mode button clickable.
	/// </summary>
	static bool Box(string path) => G(path).GetComponent<BoxCollider>().enabled;
	static GameManager Gm => GameManager.Instance;

	/// <summary>
	/// Opening the book hides the custom-size ad at once but shows the screen only after the
	/// 2-second load, with the menu music; switching to quests swaps the screen and titles at once;
	/// leaving restores the ad, the home music and the home's enemies and items.
	/// </summary>
	[Fact]
	public void SubScreensOpenAfterLoadingSwitchAndGoBack()
	{
		using var f = new Start(); using var s = Home(f);
		var bgm = G("BGM").GetComponent<AudioSource>();
		Assert.Contains("hideCustomSizeAd 1", s.Run("click SubUI ShowBookScreen"));
		Assert.False(On(B));
		s.Run("wait 2");
		// Checked in the hierarchy because the book's parents must be on for it to show.
		Assert.True(G(B).activeInHierarchy);
		Assert.Equal("menu", bgm.clip.name);
		Assert.Contains("SubTitle [pagetitle_tx01b]", s.Run("show SubUI/AnchorL"));
		Assert.Contains("MainTitle [pagetitle_tx04a]", s.Run("click SubUI ShowQuestScreen", "show SubUI/AnchorL"));
		Assert.False(On(B));
		Assert.True(On(Q));
		Assert.Contains("showCustomSizeAd 1", s.Run("click SubUI HideSubScreen", "click Home HideSubUI", "wait 2"));
		Assert.Equal("home", bgm.clip.name);
		Assert.False(On("SubUI/AnchorL") || On(Q));
		Assert.True(On("Home/Enemys") && On("Home/Items"));
	}

	[Fact]
	public void BookShowsUnlockedCharactersTheirDetailAndTheSecretOne()
	{
		using var f = new Start();
		// Play and goal counts for character 2, shown later in its detail.
		using (var s = Home(f, "PrefsPlayCount2 5 PrefsGoalCount2 2"))
		{
			string o = s.Run("click SubUI ShowBookScreen", "wait 2", $"show {B}/Grid");
			Assert.Contains("Icon [thumbnail_c03]", o);
			Assert.Contains("Icon [thumbnail_lock]", s.Run($"show {B}/Grid/4"));
			// Cell 3 is clickable; cell 4, still locked, is not.
			Assert.Equal((true, false), (Box($"{B}/Grid/3"), Box($"{B}/Grid/4")));
			o = s.Run($"click {B} SelectChara 2", $"show {B}/Dialog");
			// Character numbers start at 1 while cTexts starts at 0, so character 2 shows
			// cTexts[1]; the dump writes newlines as \n, hence the Replace.
			Assert.Contains("PlayCount 5\n  GoalCount 2\n  CName [thumbnail_c02_n]", o);
			Assert.Contains(Gm.cTexts[1].Replace("\n", "\\n"), o);
			Assert.Contains("Eye [eye_0]", s.Run("wait 0.3", $"click {B} SelectChara 2", $"show {B}/Dialog/Chara"));
			// Choosing the character changes the room's main character; after the quit it is saved
			// as PrefsChara 2.
			Assert.Contains("Chara [chara_2]", s.Run($"click {B} ChangeCharacter", "show Home/Room/MainCharacter"));
			// The secret character, not yet earned, opens a dialog naming it instead of its
			// detail.
			Assert.Contains("シークレットミカちゃん", s.Run($"click {B} ChangeSecretCharacter", $"show {D}"));
			s.Run("quit");
			Assert.Equal(2, PlayerPrefs.GetInt("PrefsChara"));
		}
		// Builds "PrefsQuestAchive0 7 PrefsQuestAchive1 5 ..." for all eighteen quests; with these
		// stages the eleventh character's icon shows and the secret button opens its detail.
		var all = string.Concat(new[] { 7, 5, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 5, 5, 3, 3, 3 }.Select((n, i) => $"PrefsQuestAchive{i} {n} "));
		using var t = Home(f, all);
		Assert.Contains("Icon [thumbnail_c11]", t.Run("click SubUI ShowBookScreen", "wait 2", $"show {B}/Grid/11"));
		Assert.Contains("CName [thumbnail_c11_n]", t.Run($"click {B} ChangeSecretCharacter", $"show {B}/Dialog"));
	}

	[Fact]
	public void StoryReplaysAChapterAndTheEndingThenReturns()
	{
		using var f = new Start(); using var s = Home(f);
		s.Run("click SubUI ShowStoryScreen", "wait 2");
		// Starts chapter 2 directly through the scenario message.
		Gm.ScenarioMessage("SelectChapterStart", 2);
		var pages = Data<ScenarioData>("Scenerios/Scenario2");
		Assert.Contains(pages[0].message.Replace("\n", "\\n"), s.Run("wait 1", "show Scenario/Chapter/Talk"));
		// One NextTalk per page, 2 s apart, runs the chapter to its end and closes the scenario.
		foreach (var p in pages) s.Run("click Scenario NextTalk", "wait 2");
		Assert.False(On("Scenario"));
		// Chapter 11 plays the ending, whose first text comes from OpEd/Ending.
		Gm.ScenarioMessage("SelectChapterStart", 11);
		Assert.Contains(Data<EndingData>("OpEd/Ending")[0].message.Replace("\n", "\\n"), s.Run("show Scenario/OpEd/TextBox"));
		// Twelve page turns 3 s apart and a final 10 s wait, with the output of every Run joined
		// so that the end marker can be found.
		string o = string.Concat(Enumerable.Range(0, 12).Select(i => s.Run("click Scenario NextPage", "wait 3"))) + s.Run("wait 10");
		Assert.Contains("Opening or Ending END", o);
		Assert.False(On("Scenario"));
		Assert.True(G("SubUI/Screens/Story").activeInHierarchy);
	}

	[Fact]
	public void QuestsShowTheirTextsClaimARewardAndTurnPages()
	{
		// 100 knocks are enough for the first quest's first stage.
		using var f = new Start(); using var s = Home(f, "PrefsKnockHomeEnemy 100");
		string o = s.Run("click SubUI ShowQuestScreen", "wait 2", $"show {Q}");
		// Splitting on Label " gives one piece more than there are labels, so 18 labels means 18
		// quests shown.
		Assert.Equal(18, o.Split("Label \"").Length - 1);
		Assert.Contains("Label \"アプリを1日起動しよう！\"\n        Fee \"+1\"", o);
		Assert.True(On($"{P}1/1/Clear"));
		// Claiming pays 300 coins and moves the entry to its next stage, with a new text and a
		// +500 fee, saved as stage 1.
		o = s.Run($"click {Q} getItem {P}1/1", $"show {P}1/1");
		Assert.Equal(300, Gm.getMyCoin());
		Assert.Contains("Label \"親衛隊を\\n200人追い払おう\"\n  Fee \"+500\"", o);
		Assert.False(On($"{P}1/1/Clear"));
		Assert.Equal(1, PlayerPrefs.GetInt("PrefsQuestAchive1"));
		// A quest that is not done answers with the not-cleared dialog.
		Assert.Contains("まだクリアしていません", s.Run("wait 1", "click Dialog NotClear", $"show {D}"));
		var scroll = G($"{Q}/ScrollBar").GetComponent<UIScrollBar>();
		s.Run($"click {Q} NextPage", "wait 1");
		// One page forward moves the bar to 0.5, so the three pages sit at 0, 0.5 and 1.
		Assert.Equal(0.5f, scroll.value);
		Assert.True(On($"{Q}/PreBtn"));
		// Centering on Page3 jumps straight to the end, where the next button hides.
		s.Run($"click {Q}/Grid CenterOn {P}3");
		Assert.Equal(1f, scroll.value);
		Assert.False(On($"{Q}/NextBtn"));
		s.Run($"click {Q} PrePage", "wait 1");
		Assert.Equal(0.5f, scroll.value);
	}

	[Fact]
	public void MakeoverBuysAndPlacesAPiece()
	{
		using var f = new Start(); using var s = Home(f, "PrefsCoin 5000");
		// Starting the makeover moves HomeObj to y 0, and ChangeDecoActive shows the placement
		// slots.
		s.Run("click SubUI ShowMakeOver", "click Home MakeOverStart", $"click {R} ChangeDecoActive");
		Assert.Equal(0, G("Home/HomeObj").transform.localPosition.y);
		Assert.True(On($"{R}/1"));
		Assert.Contains("特殊効果がない", s.Run($"click {M} ShowDecorations decoration02_0", $"show {M}/Frame/CatBalloon"));
		// Viewing piece 1 of set 1, not yet owned, shows its lock, the coins held, its 3000 price
		// and its effect text.
		string o = s.Run($"click {M} ShowDecorations decoration01_0", $"click {M} ChangeViewSprite {M}/Frame/Grid/1", $"show {M}/Frame");
		Assert.Contains("Thumb [set_no_txt]", o);
		Assert.True(On($"{M}/Frame/Grid/1/Lock"));
		Assert.Contains("MyCoin 5000\n    Price 3000\n    ItemDescript \"親衛隊が1人多くあらわれるよ\"", o);
		// Cancel returns to the thumbnail view.
		s.Run($"click {M} CancelBuy");
		Assert.True(On($"{M}/Frame/ThumbnailView"));
		o = s.Run($"click {M} ChangeViewSprite {M}/Frame/Grid/1", $"click {M} Buy");
		// 5000 - 3000 leaves 2000; the purchase is logged and the lock removed.
		Assert.Equal(2000, Gm.getMyCoin());
		Assert.Contains("Add Buy/家具1", o);
		Assert.True(On($"{D}/dBuyMessage"));
		Assert.False(On($"{M}/Frame/Grid/1/Lock"));
		// One piece of 33 shows a completion of 3 (100 / 33, truncated).
		Assert.Contains("CompNum 3", s.Run("wait 1", "click Dialog HideDialog", $"click {M} BuyChange", $"click {R} ChangeDecoration 1", $"show {M}/AnchorR"));
		// Ending the makeover puts HomeObj back at y 800, and the room shows the bought piece in
		// slot 1.
		s.Run("click SubUI HideMakeOver", "click Home MakeOverEnd", $"click {R} ChangeDecoNotActive");
		Assert.Contains("1 [decoration01_1]", s.Run($"show {R}"));
		Assert.False(On($"{R}/3"));
		Assert.Equal(800, G("Home/HomeObj").transform.localPosition.y);
		// The piece adds one enemy to the home: 8 at level 3, here 9.
		Assert.Contains("Enemys 9", s.Run("click Dialog ShowState", "wait 1", $"show {D}/dState"));
	}

	[Fact]
	public void WallpaperIsChosenKeptAndShownByTheRoom()
	{
		using var f = new Start(); using var s = Home(f);
		// The chosen color, photo and type are saved by the quit.
		s.Run("click SubUI ShowMakeOver", $"click {M} ShowWallPaper", $"click {M} ChangeWallColor {M}/WallPaper/WGrid/w3",
			$"click {M} ChangeWallPhoto {M}/WallPaper/WGrid/p2", $"click {M} ChangeWallType", "quit");
		Assert.False(On($"{M}/WallPaper"));
		// A plain restart on the folder, without the reset that Home does, so the saved wallpaper
		// is read back.
		using var t = new Start(f.Folder);
		string o = t.Run("wait 4", "show Home/Room/BackGrounds");
		Assert.Contains("DesignCenter [design_pattern3]", o);
		Assert.Contains("BgFront [BgFrontType2]\n  Bottom [design_bottom3]", o);
	}

	[Fact]
	public void DialogsShowStateSettingsCodeItemsAndBlockWhileAnimating()
	{
		// Two of item 1 and no lives.
		using var f = new Start(); using var s = Home(f, "PrefsItemCount1 2 PrefsLifeCount 0");
		string o = s.Run("click Dialog ShowState", "click Dialog ShowCreditDialog", "wait 1", $"show {D}");
		// Level 3 state: 0 of 200 exp, 8 enemies, 2 dropped coins.
		Assert.Contains("Lv \"Lv.03\"\n    Exp \"0/200\"\n    Next \"200\"\n    Enemys 8\n    DropCoins 2", o);
		// A credit dialog asked for while the state dialog is still opening is not shown.
		Assert.DoesNotContain("dCredit", o);
		// Both sound buttons turn off, which mutes both sources; the quit later saves 0 for each.
		s.Run("click Dialog HideDialog", "click Dialog ShowSettingDialog", "wait 1", $"click {D}/dSetting OnBgmButton", $"click {D}/dSetting OnSeButton");
		Assert.Contains("Bgm [off]\n    Se [off]", s.Run($"show {D}"));
		Assert.True(G("BGM").GetComponent<AudioSource>().mute && G("SE").GetComponent<AudioSource>().mute);
		// A code and an empty code both get the not-available reply, and the item count stays at
		// 2.
		foreach (var code in new[] { "CODE", "" })
			Assert.Contains("ご利用出来ません", s.Run("click Dialog HideDialog", "click Dialog ShowInputDialog", "wait 1",
				$"type {D}/dInput/Input " + code, $"click {D}/dInput OnSubMit", "wait 1", $"show {D}"));
		Assert.Equal(2, Gm.getItem(1));
		// No enemy recovery item is held, so its dialog says none is owned.
		Assert.Contains("所持していません", s.Run("click Dialog HideDialog", "click Dialog EnemyRecoveryItem", "wait 1", $"show {D}"));
		// Using one of two life items shows 2 before and 1 after, and refills lives to 5.
		o = s.Run("click Dialog HideDialog", "click Dialog LifeRecoveryItem", "wait 1", "click Dialog UseItem", "wait 1", $"show {D}");
		Assert.Contains("BLabel \"2コ\"\n    AItem [item_02]\n      ALabel \"1コ\"", o);
		Assert.Equal(5, Gm.Home.lifeCount);
		s.Run("click Dialog HideDialog", "click Home CutBack", "wait 1");
		Assert.True(On($"{D}/dEERecommend"));
		s.Run("quit");
		// The default of 1 counts an absent key as on, so a sum of 0 needs both saved as 0.
		Assert.Equal(0, PlayerPrefs.GetInt("BGMONOFF", 1) + PlayerPrefs.GetInt("SEONOFF", 1));
	}

	// Rule: a quest's reward type per stage (the irregular one's icons); all stages done: Acquired.
	[Fact]
	public void QuestRewardsFollowTheirTypeAndStage()
	{
		// 99 knocks, one short of the count that cleared the first quest, so it shows no Clear.
		using var f = new Start(); using var s = Home(f, "PrefsKnockHomeEnemy 99");
		s.Run("click SubUI ShowQuestScreen", "wait 2");
		Assert.False(On($"{P}1/1/Clear"));
		var icon = G($"{P}3/14/Icon").GetComponent<UISprite>();
		int coins = 0;
		// Entry 14 of Page3 pays 300, 500, 700 and 1000 coins for stages 0 to 3, a running total
		// of 300, 800, 1500 and 2500, then item 1 with its own icon, after which it shows
		// Acquired.
		foreach (var (stage, add, sprite) in new[] { (0, 300, "coin"), (1, 500, "coin"), (2, 700, "coin"), (3, 1000, "coin"), (4, 0, "quest_item_2") })
		{
			Assert.Equal(sprite, icon.spriteName);
			s.Run($"click {Q} getItem {P}3/14");
			Assert.Equal(coins += add, Gm.getMyCoin());
		}
		Assert.Equal(1, Gm.getItem(1));
		Assert.True(On($"{P}3/14/Acquired"));
		// Three claims on each of entries 15 and 13 bring item 0 to 3 and item 1 from 1 to 4;
		// entry 15 is then used up, entry 13 is not.
		for (int i = 0; i < 3; i++) s.Run($"click {Q} getItem {P}3/15", $"click {Q} getItem {P}3/13");
		Assert.Equal((3, 4), (Gm.getItem(0), Gm.getItem(1)));
		Assert.True(On($"{P}3/15/Acquired"));
		Assert.False(On($"{P}3/13/Acquired"));
	}

	// Rule: a piece is bought only with its price in coins; else the not-enough dialog, nothing changes.
	[Theory]
	[InlineData(4799, false)]
	[InlineData(4800, true)]
	public void BuyingNeedsThePrice(int coins, bool bought)
	{
		// 4799 is one coin short of the 4800 price of piece 3 in set 5.
		using var f = new Start(); using var s = Home(f, "PrefsCoin " + coins);
		string o = s.Run("click SubUI ShowMakeOver", $"click {M} ShowDecorations decoration05_0", $"click {M} ChangeViewSprite {M}/Frame/Grid/3",
			$"click {M} Buy", $"show {D}");
		// A purchase spends everything (4800 - 4800 = 0); a refusal keeps the coins.
		Assert.Equal(bought ? 0 : coins, Gm.getMyCoin());
		Assert.Equal(bought, !On($"{M}/Frame/Grid/3/Lock"));
		Assert.Equal(!bought, o.Contains("所持コインが足りません"));
		// The owned flag saved for piece 3 of set 5.
		Assert.Equal(bought ? 1 : 0, PlayerPrefs.GetInt("PrefsMyDeco5_3"));
	}

	// Rule: the completion percent counts owned pieces (of 33); 20% marks the furniture quest.
	[Fact]
	public void CompletionPercentCountsPiecesAndMarksTheQuest()
	{
		// Six owned pieces: 6 × 100 / 33 = 18.18, shown as 18.
		using var f = new Start(); using var s = Home(f, "PrefsCoin 3000 PrefsMyDeco2_1 1 PrefsMyDeco2_2 1 PrefsMyDeco2_3 1 PrefsMyDeco2_4 1 PrefsMyDeco3_1 1 PrefsMyDeco3_2 1");
		Assert.Contains("CompNum 18", s.Run("click SubUI ShowMakeOver", $"show {M}/AnchorR"));
		Assert.False(On($"{P}3/14/Clear"));
		s.Run($"click {M} ShowDecorations decoration01_0", $"click {M} ChangeViewSprite {M}/Frame/Grid/1", $"click {M} Buy");
		// The purchase makes seven pieces, 21.2 shown as 21, past 20 %, so quest 14 on Page3 shows
		// Clear.
		Assert.Contains("CompNum 21", s.Run($"click {M} CloseMakeOver", $"show {M}/AnchorR"));
		Assert.True(On($"{P}3/14/Clear"));
	}

	// Rule: the normal mode unlocks at level 4, the hard one at 7.
	[Theory]
	[InlineData(3, false, false)]
	[InlineData(4, true, false)]
	[InlineData(7, true, true)]
	public void ModesUnlockByLevel(int level, bool normal, bool hard)
	{
		using var f = new Start(); using var s = Home(f, "PrefsLevel " + level);
		s.Run("click Home ShowModeSelect", "wait 1");
		string d = D + "/dSelect/";
		// Open modes have enabled colliders and no lock label; locked modes the reverse.
		Assert.Equal((normal, hard, !normal, !hard), (Box(d + "Normal"), Box(d + "Hard"), On(d + "NormalLabel"), On(d + "HardLabel")));
	}
}
