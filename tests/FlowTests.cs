/*
 * Drives whole scenes through the host. Each test loads a scene or a built level, clicks buttons
 * or fires shots, and advances game time with Engine.Run. It then checks the loaded scene name,
 * the values stored through Common, UI labels and the recorded analytics events. Each timed assert
 * is paired with a check shortly before the delay ends and one shortly after it.
 */
using cn.sharesdk.unity3d;
using UnityEngine;
using Xunit;

/// <summary>Scenes and their buttons: splash, scene buttons, music, delete save, pause, the result
/// and end boards, share.</summary>
public class FlowTests : GameTest
{
	[Fact]
	public void SplashLoadsTheStartSceneAfterFourSeconds()
	{
		Engine.Load("splash");
		// At 3.9 s the splash must still be showing; another 0.2 s takes the total to 4.1 s, past
		// the four-second switch.
		Engine.Run(3.9f);
		Assert.Equal("splash", Application.loadedLevelName);
		Engine.Run(0.2f);
		Assert.Equal("start", Application.loadedLevelName);
	}

	[Fact]
	public void SceneButtonsLoadTheirScenes()
	{
		// ButtonType numbers: StartGameBtn 3, EndHome 16, ReturnStart 5 and NextBtn 2 wait 0.6 s,
		// CloseAndBackHome 24 does not.
		foreach ((int type, string scene, bool waits) in new[] { (3, "LevelSelectScene", true), (16, "LevelSelectScene", true), (5, "start", true), (24, "LevelSelectScene", false), (2, "LevelSelectScene", true) })
		{
			// The scene is rebuilt on every pass, so each button starts from a fresh level_3.
			Host.Load("level_3", () => Scenes.Button("button", type));
			Host.Click("button");
			if (waits)
			{
				// A waiting button must not have switched by 0.5 s. The further 0.2 s then brings
				// it to 0.7 s, past its 0.6 s delay, while a button that does not wait has already
				// switched within that 0.2 s.
				Engine.Run(0.5f);
				Assert.Equal("level_3", Application.loadedLevelName);
			}
			Engine.Run(0.2f);
			Assert.Equal(scene, Application.loadedLevelName);
		}
		// Once these buttons have run from level_3, the stored lock value for level_4 reads 1.
		Assert.Equal(1, Common.instance.GetLevelLock("level_4"));
	}

	[Fact]
	public void StoredMusicOffMutesEachSceneAndTheSoundButtonSwapsItsSprite()
	{
		Common.instance.SetMusicOn(0);
		// Each script is tried separately with stored music off; every one of them must set the
		// sound object's AudioSource volume to 0 and disable its AudioListener.
		System.Action<GameObject>[] scripts = { go => go.AddComponent<MusicControl>(), go => Scenes.Button("button", 9, go),
			go => go.AddComponent<SelectLevelPageControl>(), go => Scenes.Level(false) };
		foreach (System.Action<GameObject> script in scripts)
		{
			Host.Load("level_1", () =>
			{
				GameObject sound = Scenes.Obj("sound");
				sound.AddComponent<AudioSource>();
				sound.AddComponent<AudioListener>();
				script(sound);
			});
			Assert.Equal(0, GameObject.Find("sound").GetComponent<AudioSource>().volume);
			Assert.False(GameObject.Find("sound").GetComponent<AudioListener>().enabled);
		}
		Assert.False(GameControl.isMusicOn);

		Common.instance.SetMusicOn(1);
		// With music back on, button type 4 leaves the volume at 1, and a click switches its
		// sprite to the off image.
		Host.Load("start", () => Scenes.Button("sound", 4).gameObject.AddComponent<AudioSource>());
		Assert.Equal(1, GameObject.Find("sound").GetComponent<AudioSource>().volume);
		Host.Click("sound");
		Assert.Equal("btyinyue_close", GameObject.Find("sound").GetComponent<UIButton>().normalSprite);
	}

	[Fact]
	public void DeleteSaveWipesStoredValuesOnlyWhenAskedTo()
	{
		Common.instance.setDiamond(9);
		// With delete at 0 the stored diamonds survive the load; with delete at 1 they are wiped
		// back to 0.
		Host.Load("start", () => Scenes.Obj("save").AddComponent<DeleteSaveControl>().delete = 0);
		Assert.Equal(9, Common.instance.getDiamond());
		Host.Load("start", () => Scenes.Obj("save").AddComponent<DeleteSaveControl>().delete = 1);
		Assert.Equal(0, Common.instance.getDiamond());
	}

	[Fact]
	public void PauseMessageShowsThePauseBoard()
	{
		Host.Level("level_1", false, game => { }, new Vector2(0, 3));
		GameObject board = GameObject.Find("pauseboard");
		// The board is hidden first so that the assert shows the PauseGame message turned it on.
		board.SetActive(false);
		GameObject.Find("Main Camera").SendMessage("PauseGame");
		Assert.True(board.activeSelf);
	}

	[Fact]
	public void ClearingLevelOneAddsUnusedShotsShowsThreeStarsAndUnlocksLevelTwo()
	{
		Engine.Load("LevelSelectScene");
		Engine.Step();
		Host.Click("slBtn1_1");
		// The 2.4 s covers the button delay and the level load before the monster can be looked
		// up.
		Engine.Run(2.4f);
		GameObject monster = GameObject.FindWithTag("Monster");
		Host.Hit(Host.Fire(monster.transform.position), monster);
		// Unused shots turn into points one at a time: at 0.4 s, then 0.8 s apart; the board comes
		// 2.2 s after.
		Engine.Run(0.7f);
		// By 0.7 s after the hit, the first leftover shot (counted at 0.4 s) has been added and
		// the label reads 1500; the 4.3 s that follow let the rest finish and the board appear.
		Assert.Equal("1500", GameObject.Find("getScoreLabel").GetComponent<UILabel>().text);
		Engine.Run(4.3f);

		GameObject board = GameObject.Find("LevelClearLayerNew(Clone)");
		Assert.True(board.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("winBoard_3star"));
		Assert.Equal("2000", GameObject.Find("LevelClearLayerNew(Clone)/score").GetComponent<UILabel>().text);
		Assert.Equal("第1关", GameObject.Find("LevelClearLayerNew(Clone)/levelName").GetComponent<UILabel>().text);
		Assert.Equal(3, Common.instance.GetLevelState("level_1"));
		Assert.Equal(-1, Common.instance.GetLevelState("level_2"));
		Assert.Equal(4, GameObject.Find("Share").GetComponent<ShareControl>().type);
		Assert.False(GameObject.Find("BtnBack").GetComponent<UIButtonScale>().enabled);
		Assert.Contains("FinishLevel level_1", Umeng.Analytics.Recorded);
	}

	[Fact]
	public void StarsFollowTheThresholdsStoredStarsNeverDropAndALossCostsALife()
	{
		// One shot, left unused, adds 500 to the monster's score; stars at 1000, 1500 and 2000.
		foreach ((int monsterScore, string result) in new[] { (1500, "winBoard_3star"), (500, "winBoard_1star"), (1000, "winBoard_2star") })
		{
			// Worked sums: 1500 + 500 = 2000 gives three stars, 500 + 500 = 1000 one star, and
			// 1000 + 500 = 1500 two stars. The stored state stays 3 after the weaker results.
			GameObject board = Finish(monsterScore, "LevelClearLayerNew(Clone)");
			Assert.True(board.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName(result));
			Assert.Equal(3, Common.instance.GetLevelState("level_1"));
		}
		// A monster score of 0 gives the lose board, and that loss leaves 4 lives.
		Assert.NotNull(Finish(0, "LoseBoard(Clone)"));
		Assert.Equal(4, Common.instance.getLife());
		Assert.Contains("FailLevel level_1", Umeng.Analytics.Recorded);
	}

	static GameObject Finish(int monsterScore, string board)
	{
		Host.Level("level_1", false, game =>
		{
			// A single bullet means the hit below uses the level's only shot or leaves one unused,
			// depending on the level's rules.
			game.bulletCount = 1;
			GameObject.FindWithTag("Monster").GetComponent<ScoreControl>().hitScore = monsterScore;
		}, new Vector2(0, 3));
		Host.Hit(GameObject.FindWithTag("Bullet"), GameObject.FindWithTag("Monster"));
		Engine.Run(4f);
		return GameObject.Find(board);
	}

	[Fact]
	public void EndBoardButtonsReplayForALifeOrGoHome()
	{
		Common common = Common.instance;
		common.setLife(2);
		Host.Load("level_3", () => { Scenes.Button("replay", 15); Scenes.Button("loseReplay", 19); Scenes.Button("diamondHome", 18); });
		// Each replay costs one life, 2 → 1. With 0 lives the scene stays and the shortage message
		// shows, while infinite life lets both replay buttons reload without taking any life.
		Assert.True(Reloads("replay"));
		Assert.Equal(1, common.getLife());

		common.setLife(0);
		Assert.False(Reloads("replay"));
		Assert.Equal("体力不足!", Host.Info());
		common.SetIsInfiniteLife(1);
		Assert.True(Reloads("replay"));
		Assert.True(Reloads("loseReplay"));
		Assert.Equal(0, common.getLife());

		common.SetlevelState("level_3", 2);
		Host.Click("diamondHome");
		// diamondHome resets level_3's stored state from 2 to 0 at once, then loads the level
		// select within 0.7 s.
		Assert.Equal(0, common.GetLevelState("level_3"));
		Engine.Run(0.7f);
		Assert.Equal("LevelSelectScene", Application.loadedLevelName);
	}

	/// <summary>Clicks the button; true when the scene loaded again.</summary>
	static bool Reloads(string button)
	{
		GameObject before = GameObject.Find(button);
		Host.Click(button);
		// 0.04 s lets the end-of-frame scene load run. The GameObject found before the click is
		// expected to test false once its scene has been replaced.
		Engine.Run(0.04f);
		return !before;
	}

	[Fact]
	public void FirstSuccessfulShareGivesTenDiamondsLaterOnesOnlyAnEvent()
	{
		// Common set sharing up when it started.
		Assert.Equal("Share", ShareSDK.callbackObjectName);
		Assert.Equal(4, ShareSDK.platformConfigs.Count);
		Host.Load("level_1", () => Scenes.Obj("Share", Scenes.Obj("UI Root")).AddComponent<ShareControl>().type = 4);
		Host.Click("Share");
		// The first share adds 10 diamonds and shows the reward message. The second adds nothing,
		// and only a "Share" event follows "ShareDiamond".
		Assert.Equal(10, Common.instance.getDiamond());
		Assert.Equal("恭喜你获得10钻奖励", Host.Info());
		Host.Click("Share");
		Assert.Equal(10, Common.instance.getDiamond());
		Assert.Equal(new[] { "ShareDiamond", "Share" }, Umeng.Analytics.Recorded);
	}
}
