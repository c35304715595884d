/*
 * Plays levels through Host.Level, whose setup lambda receives the GameControl and can add walls,
 * hazards or components; the trailing vectors give positions for the level's monsters. Aiming uses
 * Engine pointer input or Host.Fire, and collisions are simulated with Host.Hit and
 * Engine.Contact. Assertions read bullet velocities, tagged objects, score and progress labels,
 * and ammo, diamond and life counters in Common.instance. Miss relies on a wall made by Wall in
 * the same level.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Playing a level: aiming, firing, hits, hazards, special ammo, running out of shots,
/// confirm windows, the diamond level and the lock board.</summary>
public class PlayTests : GameTest
{
	/// <summary>
	/// Makes a collider tagged Wall; bullets bounce off it and each bounce spends one of their
	/// hits.
	/// </summary>
	static GameObject Wall()
	{
		GameObject wall = Scenes.Obj("wall", null, "Wall");
		wall.AddComponent<Collider2D>();
		return wall;
	}

	static string Text(string name) { return GameObject.Find(name).GetComponent<UILabel>().text; }

	static Vector2 Velocity(GameObject bullet) { return bullet.GetComponent<Rigidbody2D>().velocity; }

	/// <summary>Fires at the wall, which spends the bullet's three hits.</summary>
	static void Miss()
	{
		// Three wall hits use up a bullet, so after Miss the next bullet or the out-of-shots flow
		// follows.
		GameObject bullet = Host.Fire(new Vector2(0, 3));
		for (int i = 0; i < 3; i++) Host.Hit(bullet, GameObject.Find("wall"));
	}

	[Fact]
	public void AimFireBounceSpendHitsAndScore()
	{
		// The cannon gets a GunControl with arrow, lead and aim-star children, and the lead starts
		// hidden.
		Host.Level("level_1", false, game =>
		{
			Wall();
			GameObject cannon = GameObject.Find("catcannon");
			GunControl gun = cannon.AddComponent<GunControl>();
			gun.arrowLine = Scenes.Obj("arrow", cannon);
			gun.lead = Scenes.Obj("aimLead", cannon);
			gun.aimStar = Scenes.Obj("aimStar", cannon);
			gun.lead.SetActive(false);
		}, new Vector2(0, 3), new Vector2(5, 3));
		// Three bullet icons show the remaining shots, and level 1 has no item button.
		Assert.Equal(3, UnityEngine.Object.FindObjectsOfType(typeof(BulletIconControl)).Length);
		Assert.False(Host.Exists("BtnItem1"));

		GameObject bullet = GameObject.FindWithTag("Bullet");
		// Pressing at (0, 3) turns the cannon straight up to 90 degrees and shows the arrow while
		// held.
		Engine.Pointer(new Vector2(0, 3));
		Engine.Press();
		Engine.Step();
		Assert.Equal(90, GameObject.Find("catcannon").transform.rotation.eulerAngles.z, 3);
		Assert.True(Host.Exists("arrow"));
		Engine.Release();
		Engine.Step();
		// Release fires at speed 10 along the aim and removes one shot icon.
		Assert.Equal(new Vector2(0, 10), Velocity(bullet));
		Assert.Equal(2, UnityEngine.Object.FindObjectsOfType(typeof(BulletIconControl)).Length);

		Host.Hit(bullet, GameObject.Find("wall"));
		// A wall hit reverses the bullet. After the third hit, 1.1 s later, it is gone and the
		// next bullet is loaded.
		Assert.Equal(new Vector2(0, -10), Velocity(bullet));
		Host.Hit(bullet, GameObject.Find("wall"));
		Host.Hit(bullet, GameObject.Find("wall"));
		Engine.Run(1.1f);
		Assert.False(bullet);
		GameObject next = GameObject.FindWithTag("Bullet");
		Assert.NotNull(next);

		GameObject monster = GameObject.FindWithTag("Monster");
		// Killing one of the two monsters scores 1000 and shows a +1000 popup under Panel. The
		// progress bar fills to half and lights only its first star.
		Host.Hit(next, monster);
		Engine.Step();
		Assert.False(monster);
		Assert.Equal("+1000", Text("Panel/scoreObj(Clone)/text"));
		Assert.Equal("1000", Text("getScoreLabel"));
		Assert.Equal(0.5f, GameObject.Find("levelProcessBar").GetComponent<UISlider>().value);
		Assert.True(GameObject.Find("levelProcessBar/star1").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("scoreBarStar"));
		Assert.False(GameObject.Find("levelProcessBar/star2").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("scoreBarStar"));
	}

	[Fact]
	public void StonesSpikesRopesAndShieldSwitchesDoTheirWork()
	{
		Host.Level("level_1", false, game =>
		{
			// The tags stone, spine and rope select each hazard's behaviour. Stone and spike get
			// bodies so Engine.Contact can report a collision with a normal.
			GameObject stone = Scenes.Obj("stone", null, "stone");
			GameObject spike = Scenes.Obj("spike", null, "spine");
			foreach (GameObject hazard in new[] { stone, spike })
			{
				hazard.AddComponent<Collider2D>();
				hazard.AddComponent<Rigidbody2D>();
			}
			stone.AddComponent<StoneControl>();
			spike.AddComponent<SpineControl>();
			Rigidbody2D next = null;
			// Ropes are built from 3 down to 1, so each new rope hinges to the one made before it:
			// rope2 to rope3, and rope1 to rope2.
			for (int i = 3; i >= 1; i--)
			{
				GameObject rope = Scenes.Obj("rope" + i, null, "rope");
				rope.AddComponent<Collider2D>();
				rope.AddComponent<RopeControl>();
				if (next != null) rope.AddComponent<HingeJoint2D>().connectedBody = next;
				next = rope.AddComponent<Rigidbody2D>();
			}
			// The third monster becomes the shield switch. The shield object carries the tag
			// "sheild" as written.
			GameObject onoff = GameObject.FindGameObjectsWithTag("Monster")[2];
			onoff.name = "monOnoff";
			onoff.AddComponent<OnoffControl>();
			Scenes.Obj("shield", null, "sheild");
			GameObject walker = Scenes.Obj("walker");
			walker.AddComponent<Rigidbody2D>();
			MonsterRunControl run = walker.AddComponent<MonsterRunControl>();
			run.left = -1;
			run.right = 1;
		}, new Vector2(0, 3), new Vector2(3, 3), new Vector2(6, 3));
		GameObject[] monsters = GameObject.FindGameObjectsWithTag("Monster");
		// Stone and spike contacts kill the first two monsters, 1000 points each.
		Engine.Contact(GameObject.Find("stone"), monsters[0], new Vector2(1, 0));
		Engine.Contact(GameObject.Find("spike"), monsters[1], new Vector2(1, 0));
		Engine.Step();
		Assert.False(monsters[0]);
		Assert.False(monsters[1]);
		Assert.Equal("2000", Text("getScoreLabel"));

		GameObject bullet = Host.Fire(new Vector2(0, 3));
		// Hitting the top rope removes the whole chain, and hitting the switch removes the shield.
		Host.Hit(bullet, GameObject.Find("rope1"));
		Host.Hit(bullet, monsters[2]);
		Engine.Step();
		Assert.Equal(new[] { false, false, false, false }, new[] { "rope1", "rope2", "rope3", "shield" }.Select(Host.Exists));

		float left = 0, right = 0;
		// Over 100 steps the walker must reach both ends of its -1 to 1 patrol, with a little
		// overshoot allowed.
		for (int i = 0; i < 100; i++)
		{
			Engine.Step();
			float x = GameObject.Find("walker").transform.position.x;
			left = System.Math.Min(left, x);
			right = System.Math.Max(right, x);
		}
		Assert.InRange(left, -1.2f, -0.9f);
		Assert.InRange(right, 0.9f, 1.2f);
	}

	[Fact]
	public void TrackBulletFliesToItsTargetAndExplodes()
	{
		Common common = Common.instance;
		// Level 15 hands out three track bullets; the empty setup adds nothing.
		Host.Level("level_15", false, game => { }, new Vector2(2, 3), new Vector2(-12, 3));
		Assert.Equal(3, common.GetTrackBulletCount());
		// The item is selected within 1.1 s, and firing spends one track bullet.
		Host.Click("BtnItem2");
		Engine.Run(1.1f);
		GameObject bullet = Host.Fire(new Vector2(1, 2));
		Assert.Equal(2, common.GetTrackBulletCount());
		// Within 1.5 s the bullet reaches a monster and explodes. One monster remains, the score
		// is 1000, the sugarbom effect shows and a fresh bullet is loaded.
		Engine.Run(1.5f);
		Assert.False(bullet);
		Assert.Single(GameObject.FindGameObjectsWithTag("Monster"));
		Assert.Equal("1000", Text("getScoreLabel"));
		Assert.True(Host.Exists("sugarbom(Clone)"));
		Assert.NotNull(GameObject.FindWithTag("Bullet"));
	}

	[Fact]
	public void FreeAmmoComesOnceOnLevelsFiveFifteenAndTwoAndItemButtonsHideBefore()
	{
		Common common = Common.instance;
		// Level 1 shows no item buttons, and level 2 shows only the split button.
		Host.Level("level_1", false, game => { });
		Assert.Equal(new[] { false, false, false }, new[] { "BtnItem1", "BtnItem2", "BtnItem3" }.Select(Host.Exists));
		Host.Level("level_2", false, game => { });
		Assert.Equal(new[] { false, false, true }, new[] { "BtnItem1", "BtnItem2", "BtnItem3" }.Select(Host.Exists));
		// Level 5 is played twice to show its gift comes once. After level 15 the counts are 3
		// throw, 3 track and 5 split.
		Host.Level("level_5", false, game => { });
		Host.Level("level_5", false, game => { });
		Host.Level("level_15", false, game => { });
		Assert.Equal(new[] { 3, 3, 5 }, new[] { common.GetItemCount(), common.GetTrackBulletCount(), common.GetSplitBulletCount() });
		Assert.Equal(new[] { "3", "5" }, new[] { Text("BtnItem1/num"), Text("BtnItem3/num") });
	}

	[Fact]
	public void ThrowBulletPassesBarsAndSplitBulletSplitsOnItsFirstHit()
	{
		Common common = Common.instance;
		common.SetItemCount(1);
		common.SetSplitBulletCount(1);
		System.Action<GameControl> walls = game => { Wall(); Scenes.Obj("bar", null, "Bar").AddComponent<Collider2D>(); };
		Host.Level("level_3", false, walls, new Vector2(5, 5));
		Host.Click("BtnItem1");
		Engine.Run(1.1f);
		Assert.True(Host.Exists("useThrow"));
		GameObject bullet = Host.Fire(new Vector2(0, 3));
		Assert.Equal(0, common.GetItemCount());
		// The throw bullet passes the bar with its velocity unchanged but still bounces off the
		// wall. Using it spent the single throw item.
		Host.Hit(bullet, GameObject.Find("bar"));
		Assert.Equal(new Vector2(0, 10), Velocity(bullet));
		Host.Hit(bullet, GameObject.Find("wall"));
		Assert.Equal(new Vector2(0, -10), Velocity(bullet));

		Host.Level("level_3", false, walls, new Vector2(5, 5));
		Host.Click("BtnItem3");
		Engine.Run(1.1f);
		bullet = Host.Fire(new Vector2(0, 3));
		// A split bullet hitting the bar becomes three bullets and spends the split count.
		Host.Hit(bullet, GameObject.Find("bar"));
		Engine.Step();
		Assert.Equal(3, GameObject.FindGameObjectsWithTag("Bullet").Length);
		Assert.Equal(0, common.GetSplitBulletCount());
		// The children leave along the bounce (downward), one to each side of it.
		Vector2[] velocities = GameObject.FindGameObjectsWithTag("Bullet").Select(Velocity).OrderBy(v => v.x).ToArray();
		Assert.True(velocities[0].x < 0 && velocities[2].x > 0);
		Assert.All(velocities, v => Assert.True(v.y < 0));
	}

	[Fact]
	public void WithoutStockAnItemButtonSellsMoreForDiamonds()
	{
		Common common = Common.instance;
		// The free throw bullets are marked as given, so stock is 0 and the button opens the buy
		// window.
		common.SetIsGivenThrowBullet();
		common.setDiamond(15);
		Host.Level("level_6", false, game => { }, new Vector2(0, 3));
		Host.Click("BtnItem1");
		Engine.Step();
		Assert.True(GameControl.isWindowOpen);
		// Throw bullets sell in groups of 3. "more" raises the order to 6 for 20 diamonds, which
		// 15 cannot pay.
		Assert.Equal("每组3个", Text("pub_EnsureWindow(Clone)/desc"));
		Host.Click("pub_EnsureWindow(Clone)/more");
		Engine.Step();
		Assert.Equal(new[] { "6", "20" }, new[] { Text("pub_EnsureWindow(Clone)/count"), Text("pub_EnsureWindow(Clone)/cost") });
		Host.Click("pub_EnsureWindow(Clone)/buy");
		Assert.Equal("钻石数量不足。", Host.Info());
		// Back at one group for 10 diamonds, buying leaves 3 items and 5 diamonds. It also closes
		// the window, clears isWindowOpen and selects the throw bullet.
		Host.Click("pub_EnsureWindow(Clone)/less");
		Engine.Step();
		Host.Click("pub_EnsureWindow(Clone)/buy");
		Engine.Step();
		Assert.Equal(new[] { 3, 5 }, new[] { common.GetItemCount(), common.getDiamond() });
		Assert.False(Host.Exists("pub_EnsureWindow(Clone)"));
		Assert.False(GameControl.isWindowOpen);
		Assert.True(Host.Exists("useThrow"));
	}

	[Fact]
	public void OutOfShotsTheBoardSellsOneMoreOrTheLevelIsLost()
	{
		Common common = Common.instance;
		common.setDiamond(10);
		// With one shot, a single miss runs out of shots.
		Host.Level("level_1", false, game => { game.bulletCount = 1; Wall(); }, new Vector2(0, 3));
		Miss();
		// About 2.2 s after the miss the board offers a shot; item0 takes all 10 diamonds and
		// closes the board.
		Engine.Run(2.2f);
		Host.Click("EnsureWindow(Clone)/item0");
		Engine.Step();
		Assert.False(Host.Exists("EnsureWindow(Clone)"));
		Assert.Equal(0, common.getDiamond());
		Engine.Run(0.3f);
		// The second time the purchase fails for lack of diamonds, and 2.3 s later the lose board
		// shows with lives at 4.
		Miss();
		Engine.Run(2.2f);
		Host.Click("EnsureWindow(Clone)/item0");
		Assert.Equal("钻石不足", Host.Info());
		Engine.Run(2.3f);
		Assert.True(Host.Exists("LoseBoard(Clone)"));
		Assert.Equal(4, common.getLife());
	}

	[Fact]
	public void HomeConfirmWindowOpensOnceNoClosesItAndYesGoesToLevelSelect()
	{
		Host.Level("level_1", false, game => { }, new Vector2(0, 3));
		// A double click still opens only one confirm window.
		Host.Click("BtnBack");
		Host.Click("BtnBack");
		Engine.Step();
		Assert.Single(UnityEngine.Object.FindObjectsOfType(typeof(YesOrNoWindowControl)));
		Assert.Equal("确定返回选关界面？", Text("pub_YesOrNoWindow(Clone)/question"));
		// "no" closes the window; "yes" goes to the level select scene on the next step.
		Host.Click("pub_YesOrNoWindow(Clone)/no");
		Engine.Step();
		Assert.False(Host.Exists("pub_YesOrNoWindow(Clone)"));
		Host.Click("BtnBack");
		Host.Click("pub_YesOrNoWindow(Clone)/yes");
		Engine.Step();
		Assert.Equal("LevelSelectScene", Application.loadedLevelName);
	}

	[Fact]
	public void ReplayWindowReloadsTheLevelAndTheBackKeyAsksToo()
	{
		Host.Level("level_1", false, game => { }, new Vector2(0, 3));
		// Confirming replay reloads level 1 within 0.04 s, which destroys the old Main Camera.
		Host.Click("BtnReplay");
		GameObject before = GameObject.Find("Main Camera");
		Host.Click("pub_ReplayWindow(Clone)/yes");
		Engine.Run(0.04f);
		Assert.Equal("level_1", Application.loadedLevelName);
		Assert.False(before);

		// Escape pressed twice also opens just one confirm window.
		Engine.KeyDown(KeyCode.Escape);
		Engine.Step();
		Engine.KeyDown(KeyCode.Escape);
		Engine.Step();
		Assert.Single(UnityEngine.Object.FindObjectsOfType(typeof(YesOrNoWindowControl)));
		Host.Click("pub_YesOrNoWindow(Clone)/yes");
		Engine.Step();
		Assert.Equal("LevelSelectScene", Application.loadedLevelName);
	}

	[Fact]
	public void DiamondLevelBanksItsDiamondsMarksItDugAndShowsTheCount()
	{
		Common common = Common.instance;
		// Level 201 runs as a diamond level and has no replay button.
		Host.Level("level_201", true, game => { game.bulletCount = 1; Wall(); }, new Vector2(0, 3), new Vector2(1, 3));
		Assert.False(Host.Exists("BtnReplay"));
		GameObject bullet = Host.Fire(new Vector2(0, 3));
		// Every Diamond-tagged object is hit before the wall spends the bullet. 5.5 s later the
		// win board shows 2, the diamonds are banked and the level is marked dug.
		foreach (GameObject diamond in GameObject.FindGameObjectsWithTag("Diamond")) Host.Hit(bullet, diamond);
		for (int i = 0; i < 3; i++) Host.Hit(bullet, GameObject.Find("wall"));
		Engine.Run(5.5f);
		Assert.Equal("2", Text("winBoardDiamond(Clone)/LabelNum"));
		Assert.Equal(new[] { 2, 1 }, new[] { common.getDiamond(), common.GetLevelDiamondPlayed("level_201") });
		Assert.False(GameObject.Find("BtnBack").GetComponent<UIButtonScale>().enabled);
	}

	[Fact]
	public void FourLockTapsAlwaysOpenALevelWithFourLocks()
	{
		// The level gets four locks and a RewardDiamond object that opening the level must remove.
		Host.Level("level_1", false, game => { game.lockNumber = 4; Scenes.Obj("reward", null, "RewardDiamond"); }, new Vector2(0, 3));
		// openUnlockBoard sets the stored board flag and shows one listener per lock.
		GameObject.Find("Main Camera").SendMessage("openUnlockBoard");
		Assert.True(Common.instance.getUnlockBoard());
		Assert.Equal(4, GameObject.Find("UnLockLevelBoard(Clone)").GetComponentsInChildren<UIEventListener>().Length);
		// Each tap clicks the first listener left. The loop stops early if the board closes, and
		// four taps must always suffice.
		for (int tap = 0; tap < 4 && Host.Exists("UnLockLevelBoard(Clone)"); tap++)
		{
			GameObject.Find("UnLockLevelBoard(Clone)").GetComponentInChildren<UIEventListener>().gameObject.SendMessage("OnClick");
			Engine.Step();
		}
		// Opening clears the flag, sets level 1's lock value to 0, removes the reward and plays
		// the unlock effect under Panel.
		Assert.False(Host.Exists("UnLockLevelBoard(Clone)"));
		Assert.False(Common.instance.getUnlockBoard());
		Assert.Equal(0, Common.instance.GetLevelLock("level_1"));
		Assert.False(Host.Exists("reward"));
		Assert.True(Host.Exists("Panel/unlockEffects(Clone)"));
	}
}
