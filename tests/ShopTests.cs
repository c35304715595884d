/*
 * Covers the shop window, paid purchases, the announcement offer and the life clock, all through
 * the shared Common.instance. OpenShop and OpenMap build minimal map scenes, and Buy clicks a
 * numbered shop item. StoreLifeClock writes lives, a PlayerPrefs TimeStamp and the seconds left,
 * then sends OnApplicationFocus to GameTimer so it recomputes lives as if the game had been
 * closed. Whether a purchase pays depends on defines.CARRY_ID and on CmBillingAndroid's answer.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The shop, the announcement and lives.</summary>
public class ShopTests : GameTest
{
	/// <summary>
	/// The shop opens from shopLife one step after the click. The level button lets a test reach
	/// the no-lives window.
	/// </summary>
	static void OpenShop()
	{
		Host.Load("LevelSelectScene", () =>
		{
			GameObject panel = Scenes.Obj("Panel", Scenes.Obj("UI Root"));
			Scenes.Button("shopLife", 7, panel);
			Scenes.Button("shopDiamond", 8, panel);
			Scenes.LevelButton(1, 1, panel);
		});
		Host.Click("shopLife");
		Engine.Step();
	}

	/// <summary>
	/// Waits 0.04 s after the click so the purchase has applied.
	/// </summary>
	static void Buy(int item)
	{
		Host.Click("ShopWindow(Clone)/item" + item);
		Engine.Run(0.04f);
	}

	[Fact]
	public void ShopOpensOnceOnItsPageSellsAndClosesByButtonOrBackKey()
	{
		OpenShop();
		// Clicking again while the shop is open keeps a single ShopUIControl.
		Host.Click("shopDiamond");
		Assert.Single(UnityEngine.Object.FindObjectsOfType(typeof(ShopUIControl)));
		Host.Click("ShopWindow(Clone)/close");
		Engine.Step();
		Assert.False(Host.Exists("ShopWindow(Clone)"));

		// Opening from shopDiamond selects tab2. With CARRY_ID 1, item 1 adds 10 diamonds, and
		// Escape closes the shop.
		Host.Click("shopDiamond");
		Assert.True(GameObject.Find("ShopWindow(Clone)/tab2").GetComponent<UIToggle>().value);
		Engine.Step();
		defines.CARRY_ID = 1;
		Buy(1);
		Assert.Equal(10, Common.instance.getDiamond());
		Engine.KeyDown(KeyCode.Escape);
		Engine.Step();
		Assert.False(Host.Exists("ShopWindow(Clone)"));

		Common.instance.setLife(0);
		Host.Click("slBtn1_1");
		Engine.Step();
		// From the no-lives window, goShop replaces it with the shop on tab3. ChangePage(0)
		// selects tab1, so tab n is page n - 1.
		Host.Click("EnsureKeyWindow(Clone)/goShop");
		Engine.Step();
		Assert.False(Host.Exists("EnsureKeyWindow(Clone)"));
		Assert.True(GameObject.Find("ShopWindow(Clone)/tab3").GetComponent<UIToggle>().value);
		GameObject.Find("ShopWindow(Clone)").GetComponent<ShopUIControl>().ChangePage(0);
		Assert.True(GameObject.Find("ShopWindow(Clone)/tab1").GetComponent<UIToggle>().value);
		Assert.False(GameObject.Find("ShopWindow(Clone)/tab3").GetComponent<UIToggle>().value);
	}

	[Fact]
	public void BillingGivesOnlyWhenPaidAndLifeItemsFollowTheirRules()
	{
		Common common = Common.instance;
		OpenShop();
		// Item 1 pays nothing until the billing answers paid. Item 2 with CARRY_ID 5 fails with a
		// SIM message and leaves lives at 5.
		Buy(1);
		Assert.Equal(0, common.getDiamond());
		CmBillingAndroid.Instance.AnswerPaid(true);
		Buy(1);
		Assert.Equal(10, common.getDiamond());
		defines.CARRY_ID = 5;
		Buy(2);
		Assert.Equal("支付失败，缺少SIM卡", Host.Info());
		Assert.Equal(5, common.getLife());

		defines.CARRY_ID = 1;
		// Item 6 raises the life maximum to 10 and item 3 grants infinite life; after that, item 2
		// is refused.
		Buy(6);
		Assert.Equal(10, common.GetLifeMaxCount());
		Buy(3);
		Assert.Equal(new[] { 1, 1 }, new[] { common.GetIsInfiniteLife(), common.getIsMaxLife() });
		Buy(2);
		Assert.Equal("您已拥有无限体力，无需购买。", Host.Info());
		Assert.Equal(5, common.getLife());

		// Item 7 needs a full signed week. With the gift counter at 1 it adds 10 lives and 10
		// diamonds and raises the counter to 2, after which another week is needed.
		Buy(7);
		Assert.Equal("签满七天方可购买", Host.Info());
		for (int day = 1; day <= 7; day++) common.setIsSignByDay(day, 1);
		common.setSignGift(1);
		Buy(7);
		Assert.Equal(new[] { 15, 20, 2 }, new[] { common.getLife(), common.getDiamond(), common.getSignGift() });
		Buy(7);
		Assert.Equal("再次签满七天方可购买", Host.Info());
	}

	[Fact]
	public void VideoAdItemAsksForAnAdThenGivesLivesWhenItHasPlayed()
	{
		OpenShop();
		Assert.False(Host.Exists("ShopWindow(Clone)/item13/adIcon"));
		// The first click only shows the ad icon. The second leaves lives between 6 and 8 and
		// records WatchedVideoAD.
		Buy(13);
		Assert.True(Host.Exists("ShopWindow(Clone)/item13/adIcon"));
		Buy(13);
		Assert.InRange(Common.instance.getLife(), 6, 8);
		Assert.Contains("WatchedVideoAD", Umeng.Analytics.Recorded);
	}

	static void OpenMap()
	{
		Host.Load("LevelSelectScene", () =>
		{
			GameObject panel = Scenes.Obj("Panel");
			SelectLevelPageControl page = panel.AddComponent<SelectLevelPageControl>();
			page.announcementBtn = Scenes.Button("announcement", 13, panel).gameObject;
			page.remainDaysLabel = Scenes.Label("days", panel);
		});
	}

	[Fact]
	public void OpenOfferShowsDaysLeftDiscountPriceAndImage()
	{
		// Common fetches the offer from the configured address when it starts.
		Common started = new GameObject("started").AddComponent<Common>();
		// Within 0.04 s the fetch has completed and marked the offer open.
		Engine.Run(0.04f);
		Assert.Equal(1, started.announcementData.Open);

		OpenMap();
		// The offer has 3 days left and its image is 4 by 2 pixels. Buying closes it and opens the
		// shop with offer prices 4 and 2.
		Assert.Equal("剩余3天", GameObject.Find("Panel/days").GetComponent<UILabel>().text);
		Host.Click("announcement");
		Engine.Run(0.04f);
		Sprite image = GameObject.Find("Announcement(Clone)/image").GetComponent<UI2DSprite>().sprite2D;
		Assert.Equal(new[] { 4, 2 }, new[] { image.texture.width, image.texture.height });
		Engine.Step();
		Host.Click("Announcement(Clone)/buy");
		Engine.Run(0.04f);
		Assert.False(Host.Exists("Announcement(Clone)"));
		Assert.Equal("4", GameObject.Find("ShopWindow(Clone)/item1/price").GetComponent<UILabel>().text);
		Assert.Equal("2", GameObject.Find("ShopWindow(Clone)/item2/price").GetComponent<UILabel>().text);
		// Escape closes the shop without leaving the map.
		Engine.KeyDown(KeyCode.Escape);
		Engine.Step();
		Assert.False(Host.Exists("ShopWindow(Clone)"));
		Assert.Equal("LevelSelectScene", Application.loadedLevelName);
	}

	[Fact]
	public void ClosedOfferHidesTheAnnouncementButton()
	{
		try
		{
			// The offer is refetched as closed, so the map hides the button. The finally block
			// reopens and refetches it, so later tests see an open offer even if the assertion
			// fails.
			Host.Offer(false);
			Common.instance.GetAnnouncementData();
			Engine.Step();
			OpenMap();
			Assert.False(Host.Exists("announcement"));
		}
		finally
		{
			Host.Offer(true);
			Common.instance.GetAnnouncementData();
			Engine.Step();
		}
	}

	/// <summary>
	/// Sets lives and records a close secondsAgo seconds ago with secondsLeft on the clock, then
	/// triggers GameTimer's catch-up.
	/// </summary>
	static void StoreLifeClock(int life, int secondsAgo, int secondsLeft)
	{
		Common.instance.setLife(life);
		PlayerPrefs.SetString("TimeStamp", DateTime.Now.AddSeconds(-secondsAgo).ToString());
		Common.instance.SetTimeLife(secondsLeft);
		GameTimer.instance.gameObject.SendMessage("OnApplicationFocus");
	}

	[Fact]
	public void LivesComeBackWithTimeEvenWhileTheGameIsClosed()
	{
		Host.Load("LevelSelectScene", () =>
		{
			Scenes.Obj("timer").AddComponent<UILabel>().gameObject.AddComponent<LifeTimerLabelControl>();
			Scenes.Obj("lives").AddComponent<UILabel>().gameObject.AddComponent<CurrenyLabelControl>().type = 0;
			Scenes.Obj("diamonds").AddComponent<UILabel>().gameObject.AddComponent<CurrenyLabelControl>().type = 1;
		});
		Engine.Step();
		Common.instance.setDiamond(7);
		// The timer the label made has started. Closed for 1000 s with 100 s left on the clock: a life at 100 s, another at 700 s.
		StoreLifeClock(1, 1000, 100);
		// The lives came at 100 s and 700 s, leaving 300 s of the next 600 s clock, hence 5:00.
		// Lives show 3/5 and diamonds 7.
		Engine.Step();
		Assert.Equal(3, Common.instance.getLife());
		Assert.Equal(new[] { "5:00", "3/5", "7" }, new[] { "timer", "lives", "diamonds" }.Select(name => GameObject.Find(name).GetComponent<UILabel>().text));
		// Infinite life shows MAX and removes the timer label.
		Common.instance.SetIsInfiniteLife(1);
		Engine.Step();
		Assert.Equal("MAX", GameObject.Find("lives").GetComponent<UILabel>().text);
		Assert.False(Host.Exists("timer"));
	}

	[Fact]
	public void LifeClockCountsAcrossTheBoundaryAndStopsAtTheMaximum()
	{
		// With 0 s left a life is due at once, and 599 s leaves 1 s of the next clock. 600 s gives
		// both lives, and 5000 s from 4 lives stops at 5.
		StoreLifeClock(1, 599, 0);
		Assert.Equal(2, Common.instance.getLife());
		Assert.Equal(1, GameTimer.instance.getLifeTime());
		StoreLifeClock(1, 600, 0);
		Assert.Equal(3, Common.instance.getLife());
		StoreLifeClock(4, 5000, 0);
		Assert.Equal(5, Common.instance.getLife());

		// With 2 s left, 2 s of play do not yet add a life. The next second does, and the clock
		// restarts at 600.
		StoreLifeClock(3, 0, 2);
		Engine.Run(2f, 1f);
		Assert.Equal(3, Common.instance.getLife());
		Engine.Run(1f, 1f);
		Assert.Equal(4, Common.instance.getLife());
		Assert.Equal(600, GameTimer.instance.getLifeTime());
		// At the maximum, 1200 s adds nothing.
		Common.instance.setLife(5);
		Engine.Run(1200f, 1f);
		Assert.Equal(5, Common.instance.getLife());
	}

	[Fact]
	public void InfiniteLifeIsTakenBackOutsideItsHoursUnlessBought()
	{
		int hour = DateTime.Now.Hour;
		Common common = Common.instance;
		// A window from this hour to the next grants infinite life at once.
		common.gameObject.SendMessage("TimeLimitMaxLife", hour + "." + (hour + 1));
		Assert.Equal(1, common.GetIsInfiniteLife());
		// The window moves to the next hour and a new Common re-checks it. A bought infinite life
		// stays; a timed one is removed.
		foreach (int bought in new[] { 1, 0 })
		{
			common.setIsMaxLife(bought);
			common.gameObject.SendMessage("TimeLimitMaxLife", (hour + 1) % 24 + "." + ((hour + 1) % 24 + 1));
			new GameObject("started").AddComponent<Common>();
			Engine.Step();
			Assert.Equal(bought, common.GetIsInfiniteLife());
		}
	}
}
