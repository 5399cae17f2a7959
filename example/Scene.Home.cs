// The start's scene: the home (room, fans, hearts, counters) and the runner.
using System;
using UnityEngine;

public static partial class Scene
{
	static void Home()
	{
		Off("Home", typeof(HomePart));
		O("Home/Physics2D");
		foreach (var side in new[] { "Left", "Right" })
		{
			At(O("Home/Physics2D/Anchor(" + side + ")"), side == "Left" ? -320 : 320, 0);
			O("Home/Physics2D/Anchor(" + side + ")/Physics2D");
		}
		Box(At(O("Home/Physics2D/Floor"), 0, -450), 2000, 100, false);
		At(O("Home/HomeObj"), 0, 800);

		// The room: walls, furniture (types 1-11), the heroine.
		string r = "Home/Room/", mc = r + "MainCharacter/";
		O("Home/Room");
		O(r + "BackGrounds", typeof(BackGrounds));
		foreach (var n in new[] { "DesignLeft", "DesignCenter", "DesignRight", "BgFront", "Bottom" }) Sp(r + "BackGrounds/" + n);
		Wire(C<BackGrounds>(r + "BackGrounds"), r + "BackGrounds/", "DesignLeft DesignCenter DesignRight BgFront Bottom");
		O(r + "Decorations", typeof(Decorations));
		for (int i = 1; i <= 11; i++)
		{
			O(r + "Decorations/" + i, typeof(UIButton), typeof(UISprite));
			Sp(r + "Decorations/" + i + "/0");
		}
		Chara(r + "MainCharacter", typeof(MainCharacter));
		Sp(mc + "White");
		Off(mc + "Anime1", typeof(Animation));
		Anim(Off(mc + "Anime2"), "default", 3f); // the flash: the white picture switches faster and faster
		Wire(C<MainCharacter>(r + "MainCharacter"), mc, "White Anime1 Anime2");

		// The UI: parameters on the left, the start button on the right, the counters the hearts fly to.
		string m = "Home/Main/", l = m + "LeftUI/", p = l + "ParameterFrame/", u = m + "RightUI/";
		Os("Home/Main", m + "LeftUI", l + "ParameterFrame");
		Off(p + "Arrow");
		Sp(p + "ExpBar", "exp_bar");
		Sp(p + "Level", "lv1");
		Num(p + "Numer", 5); // 99999 past level 10
		Num(p + "Denom", 5);
		O(l + "CoinFrame");
		Num(l + "CoinFrame/MyCoin", 7);
		O(l + "Life");
		for (int i = 0; i < 5; i++) Sp(l + "Life/" + i, "life_on");
		Tm(l + "Life/Timer");
		O(l + "QuestBtn");
		Off(l + "QuestBtn/ClearIcon");
		O(m + "RightUI");
		Sp(u + "StartBtn", "start_bt");
		Off(u + "StartBtn/Arrow");
		Off(u + "StartBtn/Arrow2");
		Num(u + "EnemyTimer", 2, true);
		Off(u + "CutBackBtn");
		Sp(m + "LeftBtn", "osusume_bt1");
		Os(m + "OsusumeBtn2", m + "FeverItems");
		for (int i = 0; i < 3; i++) Off(m + "FeverItems/" + i, typeof(UISprite));
		foreach (var n in new[] { "CoinTarget", "CoinTarget2" })
		{
			var counter = At(O(m + n, typeof(CoinCount), typeof(ParticleSystem), typeof(Renderer)), n == "CoinTarget" ? -220 : 220, 480);
			Wire(counter.GetComponent<CoinCount>(), m + n, "particle=.");
		}
		Box3(G(m + "CoinTarget"), 80, 80, true);

		// Hearts (the pool's template), the tutorial's three hearts, the fans, the effects.
		string c = "Home/Items/Coin", e = "Home/Enemys/TapEnemy";
		O("Home/Items");
		var coin = O(c, typeof(Coin), typeof(UISprite), typeof(Rigidbody2D));
		coin.tag = "Coin";
		Circle(coin, 30, false);
		Anim(coin, "coinMoveEffect", 0.5f);
		O(c + "/Hit").tag = "Coin";
		Box3(G(c + "/Hit"), 40, 40, false);
		Set(coin.GetComponent<Coin>(), "movePath", new Vector3[2]);
		Wire(coin.GetComponent<Coin>(), c, "myTrans=. mySp=. anime=.");
		O("Home/TItems");
		for (int i = 1; i <= 3; i++)
		{
			var heart = Off("Home/TItems/Heart" + i, typeof(UISprite), typeof(Rigidbody2D));
			heart.tag = "tCoin";
			Circle(heart, 30, false);
		}
		O("Home/Enemys", typeof(EnemyPool));
		Circle(Off(e, typeof(TapEnemy)), 45, true);
		O(e + "/Sprite", typeof(SpriteRenderer), typeof(UI2DSpriteAnimation)).GetComponent<UI2DSpriteAnimation>().frames = new Sprite[2];
		Wire(C<TapEnemy>(e), e + "/", "myTrans=. childTrans=Sprite circle=. spr=Sprite anime=Sprite");
		Set(C<EnemyPool>("Home/Enemys"), "center", new[] { new Vector2(0, 0), new Vector2(0, 0) }, "radius", new[] { 45f, 50f },
			"sprite1", new[] { Pic("fan1_1"), Pic("fan2_1") }, "sprite2", new[] { Pic("fan1_2"), Pic("fan2_2") },
			"rate", new[] { 4, 4 }, "scale", new[] { 1f, 1.2f });
		O("Home/Effects");
		foreach (var n in new[] { "SmokeEffect", "CoinCreateEffect", "CoinGetEffect" }) Off("Home/Effects/" + n, typeof(UISprite));
		Anim(Off("Home/TransitionAnime"), "TransitionAnimation", 1f);
		Off("Home/BlackBg");
		Off("Home/BlackBg2");
		Wire(C<HomePart>("Home"), "Home/", "mainCamera=/Camera sub=/SubUI Main HomeObj Main/RightUI Main/LeftUI Main/LeftBtn osusumeBtn=Main/LeftBtn " +
			"Main/RightUI/StartBtn Main/OsusumeBtn2 Effects Effects/SmokeEffect Effects/CoinCreateEffect Effects/CoinGetEffect " +
			"feverItems=Main/FeverItems/{0-2} enPool=Enemys Items TItems Items/Coin Main/CoinTarget Main/CoinTarget2 Main/RightUI/EnemyTimer " +
			"Main/RightUI/CutBackBtn TransitionAnime BlackBg BlackBg2");
		Wire(C<HomePart>("Home"), l, "ParameterFrame/ExpBar ParameterFrame/Level ParameterFrame/Numer ParameterFrame/Denom CoinFrame/MyCoin " +
			"lifes=Life/{0-4} lifeTimer=Life/Timer");
	}

	// The runner: the track scrolls left at 500 pixels (5 tiles) a second under the player, so a run of 300-360
	// tiles takes about a minute; a jump (3.5 units/s up) stays 0.7 s in the air, over a hole of 3 tiles.
	static void Play()
	{
		string s = "Play/Stage/", mv = s + "Moves/", pl = s + "Player/", ui = "Play/MainUI/";
		Anim(Off("Play", typeof(PlayPart)), "StartAnimation", 1.5f);
		O("Play/Camera", typeof(Camera), typeof(CameraControll)).GetComponent<Camera>().orthographicSize = 1;
		O("Play/BgMove", typeof(BgMove));
		Sp("Play/BgMove/Sprite", "bg_play");
		Set(C<BgMove>("Play/BgMove"), "speed", 50f, "width", 640f);
		O("Play/Stage", typeof(MoveObjects));
		At(O(s + "Moves"), 0, -200);
		O(mv + "Floors");
		for (int i = 0; i < 8; i++)
		{
			string f = mv + "Floors/Floor" + i;
			Box(O(f, typeof(FloorEdit)), 100, 100, false, 50, -50);
			At(Sp(f + "/Sprite", "floor").gameObject, 50, -50);
			Box(O(f + "/Ignore"), 30, 90, true, 5, -55); // the left wall below the top: a fan walking off hops, a player hitting it loses control
			G(f + "/Ignore").tag = "Ignore";
			Wire(C<FloorEdit>(f), f + "/", "mo=/Play/Stage box=. sprite=Sprite");
		}
		O(mv + "Items");
		Item(mv + "Items/Heart", typeof(EXP), "item_heart", 1);
		Item(mv + "Items/Coin", typeof(Money), "item_coin", 0);
		Item(mv + "Items/BigHeart", typeof(EXP), "item_bigheart", 10);
		Item(mv + "Items/Pie", typeof(Fever), "item_pie", 0);
		O(mv + "Enemys");
		Enemy(mv + "Enemys/Stand", typeof(StandEnemy));
		Enemy(mv + "Enemys/Fly", typeof(FlyEnemy));
		Enemy(mv + "Enemys/Walker", typeof(JumpMoveEnemy));
		Enemy(mv + "Enemys/Enemy4", typeof(FlyEnemy));
		Enemy(mv + "Enemys/Enemy5", typeof(StandEnemy));
		var walker = G(mv + "Enemys/Walker");
		walker.AddComponent<Rigidbody2D>();
		Box(walker, 60, 60, false, 0, -10);
		Set(walker.GetComponent<JumpMoveEnemy>(), "rigid2d", mv + "Enemys/Walker", "jumpPower", new Vector2(0, 2.5f));
		O(mv + "Effects");
		Anim(Off(mv + "Effects/Effect"), "default", 0.4f); // the clip plays on activation before EnemyOut checks it
		G(mv + "Effects/Effect").AddComponent<EnemyOut>();
		G(mv + "Effects/Effect").AddComponent<UISprite>();
		Wire(C<EnemyOut>(mv + "Effects/Effect"), mv, "anime=Effects/Effect");
		Box(Off(mv + "Fever", typeof(UISprite)), 5000, 100, false, 2500, -50);
		Box(At(O(mv + "Fever/End"), 4900, 0), 100, 2000, true);
		G(mv + "Fever/End").tag = "Fever";
		Box(Off(mv + "Goal", typeof(UISprite)), 100, 1000, true, 0, 500);
		G(mv + "Goal").tag = "GameClear";
		var zone = At(O(s + "GameOverZone"), 0, -700);
		zone.tag = "GameOver";
		Box(zone, 4000, 100, true);
		O(s + "Patterns", typeof(ItemArray), typeof(EnemyArray));
		Set(C<ItemArray>(s + "Patterns"), "arrays_3_1", Row(3, 60), "arrays_3_2", Row(3, 160), "arrays_3_3_a", Arc(3, 60, 80),
			"arrays_3_3_b", Row(4, 60), "arrays_3_3_c", Row(3, 260), "arrays_5_1", Row(5, 60), "arrays_5_2", Arc(5, 60, 150),
			"arrays_5_3", Row(5, 220), "arrays_8_1", Row(8, 60), "arrays_8_2_a", Arc(8, 60, 200), "arrays_8_2_b", Row(6, 160),
			"arrays_8_2_c", Row(7, 60), "arrays_8_2_d", Arc(7, 60, 120), "arrays_8_3_a", Row(8, 260), "arrays_8_3_b", Arc(6, 100, 250),
			"arrays_j", Arc(3, 150, 100), "arrays_5_4", Row(5, 60), "arrays_5_5", Arc(5, 60, 200));
		Set(C<EnemyArray>(s + "Patterns"), "arrays_1", new[] { 0f }, "arrays_2_180", new[] { -90f, 90f },
			"arrays_3_140", new[] { -140f, 0f, 140f }, "arrays_4_160", new[] { -240f, -80f, 80f, 240f });

		O("Play/MainUI");
		Num(ui + "Exp", 4, true);
		Num(ui + "Coin", 4, true);
		Sp(ui + "Fever", "count_fever0");
		Os(ui + "Distance", ui + "Distance/Mark");
		var player = O(s + "Player", typeof(Player), typeof(Rigidbody2D));
		player.tag = "Player";
		Box(player, 60, 100, false);
		Anim(player, "default", 1f);
		O(pl + "Body", typeof(TweenRotation));
		O(pl + "Body/Character", typeof(UISprite), typeof(UISpriteAnimation));
		Off(pl + "Damage", typeof(UISprite));
		Off(pl + "Plaster", typeof(UISprite));
		O(pl + "Dust");
		Set(C<Player>(s + "Player"), "jumpPower", new Vector2(0, 3.5f));
		Wire(C<Player>(s + "Player"), pl, "Body/Character Body rigid2d=. spAnime=Body/Character rotateAnime=Body dEffect=Damage Plaster Dust PlayerClear=.");
		Set(C<CameraControll>("Play/Camera"), "offsetY", 150f);
		Wire(C<CameraControll>("Play/Camera"), s, "Player");
		var mo = C<MoveObjects>("Play/Stage");
		Set(mo, "moveSpeed", new Vector2(-500 * Unit, 0), "maxFloorCount", new[] { 300, 330, 360 }, "maxFeverCount", new[] { 5, 4, 3 },
			"PosiY", new[] { 0f, 100f, -100f }, "EnemyPosiY", new[] { 40f, 200f }, "FlyPosiY", new[] { 150f, 250f });
		Wire(mo, mv, "movesTransform=. fEdit=Floors/Floor{0-7} player=/Play/Stage/Player Items Enemys Effects Fever Goal Enemys/Enemy4 " +
			"Enemys/Enemy5 iArray=/Play/Stage/Patterns eArray=/Play/Stage/Patterns dMark=/Play/MainUI/Distance/Mark");

		Os("Play/BlackBand", "Play/BlackBand/Top", "Play/BlackBand/Bottom");
		Off("Play/Dim");
		Off("Play/HowToFrame", typeof(UISprite)).GetComponent<UISprite>().spriteName = "howto";
		Off("Play/PauseFrame");
		foreach (var a in new[] { "FeverAnime", "ClearAnime", "OverAnime" }) Anim(Off("Play/" + a), "default", 1.5f);
		Off("Play/Loading");
		Sp("Play/Loading/Name");
		Sp("Play/Loading/Chara");
		Wire(C<PlayPart>("Play"), "Play/", "player=Stage/Player MainUI/Exp MainUI/Coin Loading/Name Loading/Chara MainUI/Fever MainUI BlackBand " +
			"BgMove Dim mo=Stage HowToFrame pFrame=PauseFrame cc=Camera gameFever=FeverAnime gameClear=ClearAnime gameOver=OverAnime Loading");
	}

	static void Item(string path, Type type, string sprite, int point)
	{
		var g = Off(path, type, typeof(UISprite));
		g.tag = "Item";
		g.GetComponent<UISprite>().spriteName = sprite;
		Circle(g, 25, true);
		Set(g.GetComponent(type), "mySprite", path, "itemName", sprite, "effectName", "item_get");
		if (type == typeof(EXP)) Set(g.GetComponent(type), "point", point);
	}

	// An enemy: its head (tag Enemy, stomped from above) and its body (tag Damage).
	static void Enemy(string path, Type type)
	{
		var g = Off(path, type, typeof(UISprite));
		g.tag = "Enemy";
		Box(g, 40, 20, true, 0, 40);
		var body = O(path + "/Body");
		body.tag = "Damage";
		Box(body, 70, 70, true, 0, -5); // wider than the head: running into a fan hits its body
		if (type != typeof(StandEnemy)) Set(g.GetComponent(type), "myTrans", path, "moveSpeed", new Vector2(type == typeof(FlyEnemy) ? -0.3f : -0.2f, 0));
	}

	// Item places: n in a row 80 apart at height y, or an arc rising h in the middle.
	static Vector2[] Row(int n, float y) => Arc(n, y, 0);

	static Vector2[] Arc(int n, float y, float h)
	{
		var a = new Vector2[n];
		for (int i = 0; i < n; i++)
		{
			float t = n == 1 ? 0 : 2f * i / (n - 1) - 1;
			a[i] = new Vector2(80 * (i - (n - 1) / 2f), y + h * (1 - t * t));
		}
		return a;
	}
}
