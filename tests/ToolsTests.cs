/*
 * Drives the tools under "Tools" on the first GameController-tagged object: most tests start a
 * fresh game with Start, switch a tool on with an "on" command, then click or wait and read
 * transforms, components and printed lines. Tr and C reach the tools by path, and Near compares
 * positions with a tolerance. The transform-helper test only resets the engine and builds its own
 * objects.
 */
using System.Collections;
using System.Diagnostics;
using System.Threading;
using CielaSpike;
using UnityEngine;
using Xunit;

public class ToolsTests
{
	/// <summary>
	/// Looks only under the first GameController-tagged object; Transform.Find returns null for a
	/// missing path.
	/// </summary>
	static Transform Tr(string path) => GameObject.FindGameObjectsWithTag("GameController")[0].transform.Find("Tools/" + path);
	static T C<T>(string path) where T : Component => Tr(path).GetComponent<T>();
	/// <summary>
	/// Passes when the summed absolute differences of x, y and z are below 0.001; the failure
	/// message shows both vectors.
	/// </summary>
	static void Near(Vector3 a, Vector3 b) { var d = a - b; Assert.True(Mathf.Abs(d.x) + Mathf.Abs(d.y) + Mathf.Abs(d.z) < 1e-3f, a + " != " + b); }

	[Fact]
	public void TextCreatorPrintsTheDraftInTheScenarioFormat()
	{
		using var s = new Start();
		string o = s.Run("on Tools/TextCreator");
		// Each expected text ends in a comma, so only the leading fields of each printed entry are
		// matched, in this order.
		Assert.Contains("{\"cLeft\":\"1\",\"cType\":\"a1\",\"cFace\":\"2\",\"cEye\":true,\"cRight\":\"2\",\"grayout\":\"2\",\"mName\":\"シンゴ\",", o);
		Assert.Contains("{\"cLeft\":\"1\",\"cType\":\"a1\",\"cFace\":\"1\",\"cEye\":false,\"cRight\":\"2\",\"grayout\":\"1\",\"mName\":\"ミカ\",", o);
	}

	[Fact]
	public void ButtonCreatorCopiesTheTemplateOntoEachChild()
	{
		using var s = new Start();
		s.Run("on Tools/ButtonCreator");
		Assert.Equal(2, Tr("ButtonCreator/Made").childCount);
		for (int i = 1; i <= 2; i++)
		{
			Transform from = Tr("ButtonCreator/Layout/Button" + i), made = Tr("ButtonCreator/Made/Button" + i);
			Near(from.position, made.position);
			Assert.Equal("button" + i, made.GetComponent<UIButton>().normalSprite);
			// Each made button's first child takes depth 10 plus its index: 11 for Button1, 12 for
			// Button2.
			Assert.Equal(10 + i, made.GetChild(0).GetComponent<UISprite>().depth);
			Assert.Equal(from.GetComponent<BoxCollider>().size, made.GetComponent<BoxCollider>().size);
			Assert.Equal(from.GetComponent<BoxCollider>().center, made.GetComponent<BoxCollider>().center);
		}
	}

	[Fact]
	public void UIViewportFollowsTheMarkersEachFrame()
	{
		using var s = new Start();
		s.Run("on Tools/UIViewport");
		var cam = C<Camera>("UIViewport");
		// The rect's width is compared on its own below, to three decimal places.
		Near(new Vector3(cam.rect.x, cam.rect.y, cam.rect.height), new Vector3(220 / 640f, 368 / 1136f, 400 / 1136f));
		Assert.Equal(200 / 640f, cam.rect.width, 3);
		// Moving the TopLeft marker and waiting 0.1 s lets the camera follow it: x drops from
		// 220/640 to 120/640, and the height and orthographic size both become 500/1136.
		Tr("UIViewport/TopLeft").localPosition = new Vector3(-200, 300, 0);
		s.Run("wait 0.1");
		Near(new Vector3(cam.rect.x, cam.rect.height, cam.orthographicSize), new Vector3(120 / 640f, 500 / 1136f, 500 / 1136f));
	}

	[Fact]
	public void SpeedTestLogsTheTimeOfItsTranslations()
	{
		using var s = new Start();
		float x = Tr("SpeedTest").position.x;
		// Run returns only the lines printed since it was called, so the time comes from this
		// activation and needs five decimals.
		Assert.Matches(@"check time : \d+\.\d{5}", s.Run("on Tools/SpeedTest"));
		// The object should move about 10000/60, roughly 166.67, along x, give or take one.
		Assert.InRange(Tr("SpeedTest").position.x - x, 10000 / 60f - 1, 10000 / 60f + 1);
	}

	[Fact]
	public void TestCreatorMakesAHeartAtItsPlace()
	{
		using var s = new Start();
		s.Run("on Tools/TestCreator", "click Tools/TestCreator CreateItem");
		// The clone's name is the template's name plus "(Clone)", as Instantiate gives it.
		var heart = Tr("TestCreator/Coin(Clone)");
		Assert.True(heart.gameObject.activeInHierarchy);
		Near(Tr("TestCreator").position, heart.position);
	}

	[Fact]
	public void TestCoinGoesOnATriggerAndGameOverLogsTheEnemy()
	{
		using var s = new Start();
		string o = s.Run("on Tools/TestCoin", "on Tools/GameOver", "wait 1");
		Assert.Matches("(?m)^coin$", o);
		// Unity's bool conversion yields false for a missing or destroyed object, so the coin is
		// gone after the trigger.
		Assert.False(Tr("TestCoin/Coin"));
		Assert.Contains("name : Enemy", o);
	}

	[Fact]
	public void MoveSpriteGoesUpAndDownBetweenItsBounds()
	{
		using var s = new Start();
		s.Run("on Tools/MoveSprite");
		// min starts at 0 and max at -2000 so the first samples replace them; dir assumes the
		// sprite moves up first.
		float min = 0, max = -2000, last = -500; int turns = 0, dir = 1;
		for (int i = 0; i < 300; i++)
		{
			s.Run("wait 0.0167");
			float y = Tr("MoveSprite").localPosition.y;
			// A reversal counts only when y changes and moves against the current direction, so
			// frames with equal y are skipped.
			if (y != last && (y > last ? 1 : -1) != dir) { dir = -dir; turns++; }
			(min, max, last) = (Mathf.Min(min, y), Mathf.Max(max, y), y);
		}
		Assert.Equal((-1050f, -50f), (min, max));
		// 300 waits of 0.0167 s, about five seconds, should give three to five reversals.
		Assert.InRange(turns, 3, 5);
	}

	[Fact]
	public void InventoryKitEquipsAndTheSlotSwaps()
	{
		using var s = new Start();
		// The seed fixes Random so the rolled item levels repeat between runs.
		UnityEngine.Random.InitState(3);
		C<EquipItems>("EquipItems").itemIDs = new[] { 1, 2, 99 };
		// The unknown ID 99 is reported; after the wait the EquipItems component has destroyed
		// itself.
		Assert.Contains("Can't resolve the item ID of 99", s.Run("on Tools/EquipItems", "wait 0.1"));
		Assert.False(C<EquipItems>("EquipItems"));
		var eq = C<InvEquipment>("EquipItems");
		var label = C<UILabel>("EquipItems/Slot/Label");
		InvGameItem sword = eq.GetItem(InvBaseItem.Slot.Weapon), shield = eq.GetItem(InvBaseItem.Slot.Shield);
		Assert.Equal((1, 2), (sword.id, shield.id));
		Assert.InRange(sword.itemLevel, 1, 10);
		Assert.Equal(sword.name, label.text);
		s.Run("click Tools/EquipItems/Random OnClick");
		// Clicking Random must replace at least one of the two equipped items.
		Assert.True(eq.GetItem(InvBaseItem.Slot.Weapon) != sword || eq.GetItem(InvBaseItem.Slot.Shield) != shield);
		sword = eq.GetItem(InvBaseItem.Slot.Weapon);
		// The first slot click empties the weapon slot and clears the label; the second puts the
		// same item back.
		s.Run("click Tools/EquipItems/Slot OnClick");
		Assert.Equal((null, ""), (eq.GetItem(InvBaseItem.Slot.Weapon), label.text));
		s.Run("click Tools/EquipItems/Slot OnClick");
		Assert.Equal((sword, sword.name), (eq.GetItem(InvBaseItem.Slot.Weapon), label.text));
	}

	/// <summary>
	/// Gives the depths of the first two children, the normal sprite and the x scale, so a button's
	/// look compares as one tuple.
	/// </summary>
	static (int, int, string, float) Look(Transform b) =>
		(b.GetChild(0).GetComponent<UISprite>().depth, b.GetChild(1).GetComponent<UISprite>().depth, b.GetComponent<UIButton>().normalSprite, b.localScale.x);

	[Fact]
	public void ButtonsDepthRaisesOneButtonAtATime()
	{
		using var s = new Start();
		var gm = GameObject.FindGameObjectsWithTag("GameController")[0].GetComponent<GameManager>();
		bool ignored = gm.tapIgnore;
		Transform a = Tr("ButtonsDepth/Button"), b = Tr("ButtonsDepth/Button2");
		var rest = Look(a);
		s.Run("on Tools/ButtonsDepth", "click Tools/ButtonsDepth OnButton Tools/ButtonsDepth/Button");
		// The raised look is depths 76 and 77, sprite "p_bt_on" and scale 1.25, with tapIgnore
		// set.
		Assert.Equal(((76, 77, "p_bt_on", 1.25f), true), (Look(a), gm.tapIgnore));
		s.Run("click Tools/ButtonsDepth OnButton Tools/ButtonsDepth/Button2");
		// Raising Button2 returns Button to its resting look.
		Assert.Equal((rest, (76, 77, "p_bt_on", 1.25f), true), (Look(a), Look(b), gm.tapIgnore));
		s.Run("click Tools/ButtonsDepth OffButton", "click Tools/ButtonsDepth OffButton");
		// Two OffButton calls bring Button2 back to rest and tapIgnore back to its starting value.
		Assert.Equal((rest, ignored), (Look(b), gm.tapIgnore));
	}

	[Fact]
	public void TransformHelpersSetAddAndTurnTheAxisTheyName()
	{
		EngineHost.Reset();
		// With the parent at (10,20,30) and scale 2, world x 14 becomes local (14-10)/2 = 2.
		var p = new GameObject("p").transform;
		(p.localPosition, p.localScale) = (new Vector3(10, 20, 30), new Vector3(2, 2, 2));
		var t = new GameObject("t").transform;
		t.parent = p;
		t.localPosition = new Vector3(1, 2, 3);
		// Each step's expected values are the child's local position after it runs; the Vector3
		// overloads ignore the 99 in z.
		var steps = new (System.Action f, float x, float y, float z)[] {
			(() => t.positionX(14), 2, 2, 3), (() => t.addPositionX(2), 3, 2, 3), (() => t.localPositionX(5), 5, 2, 3),
			(() => t.addLocalPositionX(1), 6, 2, 3), (() => t.positionY(24), 6, 2, 3), (() => t.addPositionY(2), 6, 3, 3),
			(() => t.localPositionY(7), 6, 7, 3), (() => t.addLocalPositionY(1), 6, 8, 3), (() => t.positionXY(12, 22), 1, 1, 3),
			(() => t.positionXY(new Vector3(14, 24, 99)), 2, 2, 3), (() => t.addPositionXY(2, 2), 3, 3, 3),
			(() => t.addPositionXY(new Vector3(2, 2, 99)), 4, 4, 3), (() => t.localPositionXY(5, 6), 5, 6, 3),
			(() => t.localPositionXY(new Vector3(7, 8, 99)), 7, 8, 3), (() => t.addLocalPositionXY(1, 1), 8, 9, 3),
			(() => t.addLocalPositionXY(new Vector3(1, 1, 99)), 9, 10, 3), (() => t.positionXYZ(12, 22, 32), 1, 1, 1),
			(() => t.localPositionXYZ(4, 5, 6), 4, 5, 6) };
		foreach (var (f, x, y, z) in steps) { f(); Assert.Equal(new Vector3(x, y, z), t.localPosition); }
		t.turnRotateX(true);
		t.turnRotateY(true);
		Assert.Equal(new Vector3(180, 180, 0), t.eulerAngles);
		t.turnRotateX(false);
		Assert.Equal(Vector3.zero, t.eulerAngles);
		t.setScaleX(2);
		t.setScaleY(3);
		Assert.Equal(new Vector3(2, 3, 1), t.localScale);
		t.setScaleXY(4);
		Assert.Equal(new Vector3(4, 4, 1), t.localScale);
	}

	[Fact]
	public void ThreadNinjaRunsOffThenOnTheMainThread()
	{
		using var s = new Start();
		// before starts equal to main, so before != main proves the routine ran first on another
		// thread.
		int main = Thread.CurrentThread.ManagedThreadId, before = main, after = 0;
		IEnumerator Routine() { before = Thread.CurrentThread.ManagedThreadId; yield return Ninja.JumpToUnity; after = Thread.CurrentThread.ManagedThreadId; }
		s.Run("on Tools/ThreadNinja");
		C<NinjaUser>("ThreadNinja").StartCoroutineAsync(Routine(), out Task task);
		// Steps the engine at 60 frames a second until the task is done and the sum is printed,
		// for at most ten seconds.
		for (var clock = Stopwatch.StartNew(); (task.State != TaskState.Done || !s.Output.Contains("summed")) && clock.Elapsed.TotalSeconds < 10;)
			EngineHost.Step(1 / 60f);
		Assert.Equal((true, main, TaskState.Done), (before != main, after, task.State));
		// 500000500000 is the sum of 1 through 1,000,000: 1000000 × 1000001 / 2.
		Assert.Contains("Thread Ninja: summed 500000500000 in the background", s.Output);
	}
}
