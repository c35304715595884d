// The start: does the engine's part and plays the game's main path. It serves the discount data
// from this machine, loads the splash scene and advances frames; from the start scene it clicks
// the start button, then level 1 on the level map, aims at the monster, releases, delivers the
// bullet's contact with the monster and runs until the result board shows.
using System;
using System.IO;
using System.Linq;
using UnityEngine;

LocalServer server = new LocalServer(18080);
foreach (string file in new[] { "discount.json", "announcement.png" })
	server.Files["/" + file] = File.ReadAllBytes(Path.Combine(AppContext.BaseDirectory, "served", file));
defines.DISCOUNT_URL = server.Url + "discount.json";
Scenes.Register();

string shown = null;
void Frames(float seconds)
{
	for (int i = (int)Math.Ceiling(seconds / 0.02f - 1e-4); i > 0; i--)
	{
		Engine.Step(0.02f);
		if (Application.loadedLevelName != shown) Console.WriteLine("scene: " + (shown = Application.loadedLevelName));
	}
}

Engine.Load("splash");
Frames(4.1f);
GameObject.Find("StartGameBtn").SendMessage("OnClick");
Frames(0.7f);
GameObject.Find("slBtn1_1").SendMessage("OnClick");
// level_1 loads 0.6 s later; its first bullet is in play 1.5 s after that.
Frames(2.3f);

GameObject monster = GameObject.FindWithTag("Monster");
Console.WriteLine("aim at the monster at " + (Vector2)monster.transform.position);
Engine.Pointer(monster.transform.position);
Engine.Press();
Frames(0.1f);
Engine.Release();
Frames(0.02f);
GameObject bullet = GameObject.FindWithTag("Bullet");
for (int i = 0; i < 200 && Vector2.Distance(bullet.transform.position, monster.transform.position) > 0.5f; i++) Frames(0.02f);
Console.WriteLine("the bullet hits the monster at " + (Vector2)bullet.transform.position);
Engine.Contact(bullet, monster, ((Vector2)(bullet.transform.position - monster.transform.position)).normalized);

LevelClearControl board = null;
for (int i = 0; i < 300 && board == null; i++)
{
	Frames(0.1f);
	board = (LevelClearControl)UnityEngine.Object.FindObjectsOfType(typeof(LevelClearControl)).FirstOrDefault();
}
Frames(1f);

Animator boardAnimation = board.GetComponent<Animator>();
int stars = new[] { 3, 2, 1 }.FirstOrDefault(n => boardAnimation.GetCurrentAnimatorStateInfo(0).IsName("winBoard_" + n + "star"));
Console.WriteLine("result board: " + board.name);
Console.WriteLine("score: " + board.GetComponentInChildren<ScoreLabelControl>().GetComponent<UILabel>().text);
Console.WriteLine("stars: " + stars);
Console.WriteLine("level_1 state: " + Common.instance.GetLevelState("level_1") + " (stars won)");
Console.WriteLine("level_2 state: " + Common.instance.GetLevelState("level_2") + " (-1: unlocked, not yet played)");
Console.WriteLine("lives: " + Common.instance.getLife() + ", diamonds: " + Common.instance.getDiamond());
