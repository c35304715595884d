/*
 * Holds the game-wide constants and enums used by Common and GameTimer: life limits and recovery
 * interval, level and world counts, the billing carrier choice and the promotion data address.
 */
using UnityEngine;

public class defines : MonoBehaviour {

	public const int MAX_LIFE = 5;	//玩家生命最大值
	
	/// <summary>
	/// GameTimer restores one life per this many seconds, so a full refill from 0 to 5 lives takes
	/// 3000 seconds.
	/// </summary>
	public const int RECOVER_LIFE_TIME = 600;	//恢复生命间隔时间（秒）
	
	public const int MAX_LEVEL = 100;	//最大关数
	
	public const int MAX_WORLD = 5;	//最大世界数
	
	/// <summary>
	/// GetLevelWorldLock puts level n in world (n-1)/15+1 and asks for 45 stars per earlier world.
	/// </summary>
	public const int PER_WORLD_LEVLE_COUNT = 15; //每个世界关数

	public const bool AD_ON = true;	//广告开关

	public const int PER_LEVEL_COST_LIFE = 1;	//每关消耗生命

	/// <summary>
	/// Common picks the billing path by this value: 2 and 3 call the Android activity, and 4 uses
	/// CmBillingAndroid.
	/// </summary>
	public static int CARRY_ID = 4;	//运营商

	public static string DISCOUNT_URL = "http://203.0.113.10/discount.json";	//促销信息地址
	
	public enum MainGameStatus{		//游戏状态
		GameStart = 0,		//游戏开始
		GamePrepare,		//游戏准备
		GamePlay,			//游戏进行
		GameClear,			//游戏成功
		GameEnd,			//游戏失败
	}
	
	/// <summary>
	/// BillingResultCallBack dispatches on these values; diamond, life and gift all go to
	/// ShopItemControl.addProduct.
	/// </summary>
	public enum PayType
	{
		diamond = 0,
		unclockOneWorld = 1,
		unclockAllWorld = 2,
		life = 3,
		gift = 4
	};
		
	public enum YesOrNoWindowType{
		MainGameHome = 0,	//返回主界面
		MainGameReplay,		//再玩一次
		MainGameAddBullet,		//增加子弹
		MainGameQuit,				//退出游戏
	}
		
	public enum EndureWindowType{
		EndureWindow_BuyItem = 0,		//购买道具
		EndureWindow_BuyTrackBullet = 1,		//购买道具
		EndureWindow_BuySplitBullet = 2,		//购买道具	
	}

	public enum GiftType
	{
		PlayFun = 0,
		GoLevel = 1,
		Login = 2,
		ThrowBullet = 3,
		TrackBullet = 4,
		SplitBullet = 5

	}
	public enum DayTipe
	{
		Monday = 1,
		Tuesday = 2,
		WensDay = 3,
		ThursDay = 4,
		Friday = 5,
		Saturday = 6,
		Sunday = 7

	}
	public enum DaySignButton
	{
		DayPrize = 1,
		Repair = 2,
		SignGift = 3
		
	}
	public enum CurrencyType
	{
		life = 0,
		diamond = 1,
		bullet = 2,
		gift = 3
	}
	
	
	// Use this for initialization
	void Start () {
	
	}

	// Update is called once per frame
	void Update () {
	
	}
}
