/*
 * Exercises the level-select scene with xUnit facts built on GameTest. Each test first seeds
 * progress in the shared Common.instance: level states, current level, lives, diamonds and sign-in
 * days. It then passes Host.Load a setup lambda that builds only the scene objects it needs,
 * drives input through Host and Engine, and asserts on scene objects and stored state. Stars and
 * Playing read star children and animator states. OpenSignIn writes the stored day and last-claim
 * time before opening the sign-in board, so a test must seed claimed days or diamonds before
 * calling it.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The level map: level buttons, the marker and scrolling, entering a level, world locks,
/// the diamond-level hint and the daily sign-in.</summary>
public class MapTests : GameTest
{
	/// <summary>
	/// Counts how many of the three star children exist under the given path, giving 0 to 3.
	/// GameObject.Find misses inactive objects, so a hidden star counts as absent.
	/// </summary>
	static int Stars(string button)
	{
		return new[] { "star1", "star2", "star3" }.Count(star => GameObject.Find(button + "/" + star) != null);
	}

	/// <summary>
	/// True when the first Animator under the named object is in the given state on layer 0. It
	/// throws if the object or the animator is absent.
	/// </summary>
	static bool Playing(string animated, string state)
	{
		return GameObject.Find(animated).GetComponentInChildren<Animator>().GetCurrentAnimatorStateInfo(0).IsName(state);
	}

	[Fact]
	public void LevelButtonsShowNumberLockStarsAndPerfectBadge()
	{
		Common common = Common.instance;
		// The state is the number of stars earned, and -1 means unlocked but unplayed. level_4 is
		// left unset, and the assertions expect it to show a lock and no number label.
		common.SetlevelState("level_1", 3);
		common.SetlevelState("level_2", 2);
		common.SetlevelState("level_3", -1);
		Host.Load("LevelSelectScene", () => { for (int level = 1; level <= 4; level++) Scenes.LevelButton(1, level); });
		Assert.Equal("3", GameObject.Find("slBtn1_3/label").GetComponent<UILabel>().text);
		Assert.Equal(new[] { 3, 2, 0, 0 }, new[] { 1, 2, 3, 4 }.Select(level => Stars("slBtn1_" + level + "/stars")));
		Assert.Equal(new[] { false, false, false, true }, new[] { 1, 2, 3, 4 }.Select(level => Host.Exists("slBtn1_" + level + "/lock")));
		Assert.False(Host.Exists("slBtn1_4/label"));
		// Only the three-star level gets the perfect badge.
		Assert.True(Host.Exists("slBtn1_1/perfect"));
		Assert.False(Host.Exists("slBtn1_2/perfect"));
	}

	[Fact]
	public void UnlockedButUnplayedLevelShowsNoStars()
	{
		// The buttons are bare objects wired by hand, so LevelSelectBtnControl's star logic is
		// tested apart from the LevelButton helper.
		Common.instance.SetlevelState("level_2", -1);
		Common.instance.SetlevelState("level_3", 2);
		Host.Load("LevelSelectScene", () =>
		{
			foreach (string name in new[] { "level_2", "level_3" })
			{
				LevelSelectBtnControl button = Scenes.Obj(name).AddComponent<LevelSelectBtnControl>();
				button.star1 = Scenes.Obj("star1", button.gameObject);
				button.star2 = Scenes.Obj("star2", button.gameObject);
				button.star3 = Scenes.Obj("star3", button.gameObject);
			}
		});
		// State -1 must hide every star even though the button has star objects.
		Assert.Equal(0, Stars("level_2"));
		Assert.Equal(2, Stars("level_3"));
	}

	[Fact]
	public void MarkerMovesOnceToTheNewlyUnlockedLevelAndTheMapScrollsToTheWorld()
	{
		Common common = Common.instance;
		common.SetlevelState("level_1", 3);
		common.SetlevelState("level_2", -1);
		// The unlock-effect flag on level 2 drives the marker's move from level 1 to level 2.
		// Level 16 is opened and world 2 unlocked so that level 16 can be entered later.
		common.SetLevelUnlockEffect("level_2", 1);
		common.SetlevelState("level_16", 1);
		common.SetWorldUnlock(2);
		common.SetCurLevel(20);
		Action map = () =>
		{
			GameObject panel = Scenes.Obj("Panel");
			// Buttons 1 and 2 sit at x = 2 and x = 4 with y = 1, so the marker positions below can
			// be checked against them.
			for (int level = 1; level <= 2; level++) Scenes.LevelButton(1, level, panel).transform.position = new Vector2(level * 2, 1);
			Scenes.LevelButton(2, 16, panel);
			GameObject scroll = Scenes.Obj("map", panel);
			scroll.AddComponent<UIPanel>();
			scroll.AddComponent<UIScrollView>();
			scroll.AddComponent<SelectLevelScrollViewControl>();
			RoleMapControl role = Scenes.Obj("role", panel).AddComponent<RoleMapControl>();
			role.scrollMap = scroll;
			role.lightCircle = Scenes.Obj("light", panel);
		};
		Host.Load("LevelSelectScene", map);
		// The marker's final place is a small offset, (0.012, 0.06), from the level 2 button at
		// (4, 1).
		Vector3 marked = new Vector3(4.012f, 1.06f, 0);
		// On load the map is scrolled to world 1 at 7.5. The marker sits on level 1, the light
		// circle is on level 2, and scrolling stays off during the move.
		Assert.Equal(7.5f, GameObject.Find("map").transform.localPosition.y);
		Assert.Equal(new Vector3(2, 1, 0), GameObject.Find("role").transform.position);
		Assert.Equal(new Vector3(4, 1, 0), GameObject.Find("light").transform.position);
		Assert.False(GameObject.Find("map").GetComponent<UIScrollView>().enabled);
		// After 1.6 s the move is done and scrolling is enabled again.
		Engine.Run(1.6f);
		Assert.Equal(marked, GameObject.Find("role").transform.position);
		Assert.True(GameObject.Find("map").GetComponent<UIScrollView>().enabled);

		// Entering a world-2 level stores its world; the map comes back scrolled there.
		Host.Click("slBtn2_16");
		Engine.Run(0.7f);
		Assert.Equal("level_16", Application.loadedLevelName);
		Host.Load("LevelSelectScene", map);
		// World 2 scrolls to 22.5, which is 15 past world 1. The marker is already at its final
		// place, so the move does not replay.
		Assert.Equal(22.5f, GameObject.Find("map").transform.localPosition.y);
		Assert.Equal(marked, GameObject.Find("role").transform.position);
	}

	[Fact]
	public void ClickingAnOpenLevelLoadsItAfterAShortDelay()
	{
		// Two buttons are tested: a LevelButton, and a bare object with BtnSelectLevel whose level
		// comes from its name level_7.
		Host.Load("LevelSelectScene", () =>
		{
			Scenes.LevelButton(1, 1);
			GameObject button = Scenes.Obj("level_7");
			button.AddComponent<BtnSelectLevel>().button = button;
		});
		Host.Click("slBtn1_1");
		// At 0.5 s the scene has not changed yet; the load happens between 0.5 and 0.7 s.
		Engine.Run(0.5f);
		Assert.Equal("LevelSelectScene", Application.loadedLevelName);
		Engine.Run(0.2f);
		Assert.Equal("level_1", Application.loadedLevelName);
		// Entering a level sets its lock value to 1 and records a StartLevel event through
		// Umeng.Analytics.
		Assert.Equal(1, Common.instance.GetLevelLock("level_1"));
		Assert.Contains("StartLevel level_1", Umeng.Analytics.Recorded);

		Engine.Load("LevelSelectScene");
		Host.Click("level_7");
		Engine.Run(0.7f);
		Assert.Equal("level_7", Application.loadedLevelName);
		Assert.Equal(1, Common.instance.GetLevelLock("level_7"));
	}

	[Fact]
	public void LockedLevelsWorldsLockedByStarsNoLivesAndUnreadyDiamondLevelsDoNotStart()
	{
		Common common = Common.instance;
		// Level 16 is unlocked, but world 2 is still closed by stars.
		common.SetlevelState("level_16", -1);
		Host.Load("LevelSelectScene", () =>
		{
			Scenes.Obj("Panel");
			Scenes.LevelButton(1, 1);
			Scenes.LevelButton(1, 2);
			Scenes.LevelButton(2, 16);
			Scenes.LevelButton(1, 201).isDiamondLevel = true;
		});
		// Level 2 has no state and level 16's world is closed, so both answer a click with the
		// lock animation.
		foreach (string locked in new[] { "slBtn1_2", "slBtn2_16" })
		{
			Host.Click(locked);
			Assert.True(Playing(locked, "ls_Btnlock"));
		}
		// The diamond level shows one message while not yet ready and a different one once marked
		// played; in neither case does it start.
		Host.Click("slBtn1_201");
		Assert.Equal("通关本幕，可开启钻石奖励关。", Host.Info());
		common.SetLevelDiamondPlayed("level_201", 1);
		Host.Click("slBtn1_201");
		Assert.Equal("钻石已被挖空。", Host.Info());
		// With no lives, the click opens the key window instead of loading, and a second later the
		// scene is unchanged.
		common.setLife(0);
		Host.Click("slBtn1_1");
		Assert.True(Host.Exists("EnsureKeyWindow(Clone)"));
		Engine.Run(1f);
		Assert.Equal("LevelSelectScene", Application.loadedLevelName);

		// 45 stars in world 1 open world 2.
		for (int level = 1; level <= 15; level++) common.SetlevelState("level_" + level, 3);
		// A life is restored so that the star-based world opening is the only new condition.
		common.setLife(1);
		Host.Click("slBtn2_16");
		Engine.Run(0.7f);
		Assert.Equal("level_16", Application.loadedLevelName);
	}

	[Fact]
	public void WorldLockOpensWhenPaidAndStaysOpen()
	{
		Common.instance.SetlevelState("level_16", -1);
		Action map = () => { Scenes.Obj("Panel"); Scenes.WorldLock(2); Scenes.LevelButton(2, 16); };
		Host.Load("LevelSelectScene", map);
		Host.Click("worldlock2");
		// Clicking the lock stores the world being bought; the unlock window is ready one step
		// later.
		Assert.Equal(2, Common.instance.GetBuyWorldId());
		Engine.Step();
		// This first payment, made before CARRY_ID is set below, leaves the world locked, and
		// level 16 still refuses to start.
		Host.Click("unlockOne");
		Engine.Run(0.1f);
		Assert.True(Host.Exists("worldlock2"));
		Host.Click("slBtn2_16");
		Assert.True(Playing("slBtn2_16", "ls_Btnlock"));

		// Carrier id 5 gives a payment failure message. With 1, the lock and its window are gone
		// after one step.
		defines.CARRY_ID = 5;
		Host.Click("unlockOne");
		Assert.Equal("支付失败，缺少SIM卡", Host.Info());
		defines.CARRY_ID = 1;
		Host.Click("unlockOne");
		Engine.Step();
		Assert.False(Host.Exists("worldlock2"));
		Assert.False(Host.Exists("UnlockWorldWindow(Clone)"));
		Host.Click("slBtn2_16");
		Engine.Run(0.7f);
		Assert.Equal("level_16", Application.loadedLevelName);

		// The purchase persists when the map reloads.
		Host.Load("LevelSelectScene", map);
		Assert.False(Host.Exists("worldlock2"));
	}

	[Fact]
	public void MapHintsAtTheDiamondLevelUntilItIsDug()
	{
		// Current level 15 makes the map show the diamond-level talk bubble.
		Common.instance.SetCurLevel(15);
		Action map = () => Scenes.Obj("Panel").AddComponent<SelectLevelPageControl>();
		Host.Load("LevelSelectScene", map);
		Assert.True(Playing("DiamondTip1(Clone)", "sty_Talk1"));
		// One press and release dismisses the bubble; once level_201 is dug, the bubble no longer
		// appears on load.
		Engine.Press();
		Engine.Step();
		Engine.Release();
		Engine.Step();
		Assert.False(Host.Exists("DiamondTip1(Clone)"));
		Common.instance.SetLevelDiamondPlayed("level_201", 1);
		Host.Load("LevelSelectScene", map);
		Assert.False(Host.Exists("DiamondTip1(Clone)"));
	}

	/// <summary>The map with the sign-in button, opened on day <paramref name="day"/> as last
	/// stored, <paramref name="daysAgo"/> days after the last claim.</summary>
	static void OpenSignIn(int day, int daysAgo)
	{
		// daysAgo 0 reopens on the same day as the last claim. 1 means a new day, which advances
		// or restarts the cycle as the tests below show.
		Common.instance.setDay(day);
		Common.instance.setLastTime(DateTime.Today.AddDays(-daysAgo).ToString());
		Host.Load("LevelSelectScene", () =>
		{
			Scenes.Obj("Panel");
			GameObject sign = Scenes.Obj("SignAnimator");
			sign.AddComponent<Animator>();
			sign.AddComponent<SignAnimatorControl>();
			Scenes.Button("sign", 22);
		});
		Host.Click("sign");
		Engine.Step();
	}

	[Fact]
	public void ClaimingTodayGivesItsPrizeAndMarksTheDay()
	{
		Common common = Common.instance;
		// Day 1 is claimed and a day has passed, so the board offers day 2.
		common.setIsSignByDay(1, 1);
		OpenSignIn(1, 1);
		// SignGo is the state while a prize waits; the close button appears only after the claim.
		Assert.True(Playing("SignAnimator", "SignGo"));
		Assert.False(Host.Exists("close"));
		Host.Click("prize");
		// Day 2 pays 5 diamonds, marks the day, turns its OK sprite opaque, moves the animator to
		// Sign and stores today as the claim time.
		Assert.Equal(5, common.getDiamond());
		Assert.Equal(1, common.getIsSignByDay(2));
		Assert.Equal(1, GameObject.Find("SignItem2/OK").GetComponent<UISprite>().color.a);
		Assert.True(Playing("SignAnimator", "Sign"));
		Assert.Equal(DateTime.Today.ToString(), common.getLastTime());
		// On the next step, close replaces the prize button and the acknowledgement shows the
		// day-2 icon and count.
		Engine.Step();
		Assert.False(Host.Exists("prize"));
		Assert.True(Host.Exists("close"));
		Assert.Equal("prize2", GameObject.Find("pub_Ack(Clone)/icon").GetComponent<UISprite>().spriteName);
		Assert.Equal("x2", GameObject.Find("pub_Ack(Clone)/num").GetComponent<UILabel>().text);
	}

	[Fact]
	public void EachDayOfTheWeekGivesItsReward()
	{
		Common common = Common.instance;
		// Lives, diamonds, split, throw and track bullets after claiming days 1 to 7 in turn.
		int[][] after = { new[] { 8, 0, 0, 0, 0 }, new[] { 8, 5, 0, 0, 0 }, new[] { 12, 5, 0, 0, 0 }, new[] { 12, 5, 1, 0, 0 },
			new[] { 12, 5, 1, 1, 0 }, new[] { 17, 5, 1, 1, 0 }, new[] { 17, 5, 1, 1, 1 } };
		// Each day changes one column: +3 lives, +5 diamonds, +4 lives, +1 split, +1 throw, +5
		// lives, +1 track. For example, day 3 takes lives from 8 to 12.
		for (int day = 1; day <= 7; day++)
		{
			OpenSignIn(day, 0);
			Host.Click("prize");
			Assert.Equal(after[day - 1], new[] { common.getLife(), common.getDiamond(), common.GetSplitBulletCount(), common.GetItemCount(), common.GetTrackBulletCount() });
		}
	}

	[Fact]
	public void RepairCostsFiveDiamondsAndTheGiftPackComesOncePerCycle()
	{
		Common common = Common.instance;
		// Days 2 and 3 are claimed, day 1 is missed and today is day 4; 4 diamonds is one short of
		// the repair price.
		common.setIsSignByDay(2, 1);
		common.setIsSignByDay(3, 1);
		common.setDiamond(4);
		OpenSignIn(4, 0);
		Assert.True(Host.Exists("repair"));
		Host.Click("repair");
		Assert.Equal("亲，钻石不够啦~", Host.Info());
		Assert.Equal(0, common.getIsSignByDay(1));
		common.setDiamond(5);
		Host.Click("repair");
		// With 5 diamonds the repair claims day 1, spends all 5 and pays day 1's lives, reaching
		// 8; no missed day is left, so repair hides.
		Assert.Equal(new[] { 1, 0, 8 }, new[] { common.getIsSignByDay(1), common.getDiamond(), common.getLife() });
		Engine.Step();
		Assert.False(Host.Exists("repair"));

		Host.Click("gift");
		// The gift is refused until all seven days are claimed.
		Assert.Equal("亲，签满七天才可以点我哟~", Host.Info());
		for (int day = 4; day <= 7; day++) common.setIsSignByDay(day, 1);
		Host.Click("gift");
		// The gift adds 10 lives (8 to 18), 10 diamonds and 5 split bullets, and sets the gift
		// counter to 1. A second click in the same cycle gives nothing.
		Assert.Equal(new[] { 18, 10, 5, 1 }, new[] { common.getLife(), common.getDiamond(), common.GetSplitBulletCount(), common.getSignGift() });
		Host.Click("gift");
		Assert.Equal("仅需一元即可在商店购买签到特惠包", Host.Info());
		Assert.Equal(18, common.getLife());
	}

	[Fact]
	public void RepairingTheLastMissedDayHidesTheRepairButton()
	{
		Common common = Common.instance;
		// Only day 1 is missed and today is day 7, so one repair of 5 leaves 5 of the 10 diamonds.
		for (int day = 2; day <= 7; day++) common.setIsSignByDay(day, 1);
		common.setDiamond(10);
		OpenSignIn(7, 0);
		Host.Click("repair");
		Engine.Step();
		Assert.False(Host.Exists("repair"));
		Assert.Equal(5, common.getDiamond());
	}

	[Fact]
	public void AfterDaySevenTheCycleStartsAgain()
	{
		Common common = Common.instance;
		// A full week with its gift taken, reopened a day after day 7.
		for (int day = 1; day <= 7; day++) common.setIsSignByDay(day, 1);
		common.setSignGift(1);
		OpenSignIn(7, 1);
		// The new cycle starts on day 1 with the gift counter and day flags cleared and a prize to
		// claim.
		Assert.Equal(1, common.getDay());
		Assert.Equal(0, common.getSignGift());
		Assert.Equal(0, common.getIsSignByDay(7));
		Assert.True(Host.Exists("prize"));
	}
}
