/*
 * Keeps one persistent Common object as the game's shared state store. Short-lived flags are kept
 * in fields, while lives, diamonds, level progress, sign-in data and item counts are read and
 * written straight through PlayerPrefs keys. The static constructor creates the object on first
 * use of the class, so Awake runs then: it seeds lives on first launch and sets up the Android
 * activity and carrier billing. Start clears time-limited infinite life, sets up ShareSDK and
 * downloads promotion data into announcementData. Purchases go out through DoBilling and come back
 * to BillingResultCallBack, which acts on payItemObj according to payType, so both must be set
 * before buying.
 */
using UnityEngine;
using System;
using System.Collections;
using LitJson;
using System.Collections.Generic;
using cn.sharesdk.unity3d;

public class Common : MonoBehaviour {
	
	public	static Common instance;
	public	AnnouncementModel announcementData = new AnnouncementModel();
	private	bool isSoundOn = true;//音效开关
	private bool inUnlockBoard = false;//在解锁世界板子
	private	bool inUIPress = false;//在UIbutton上响应press
	private bool isBulletFly = false;//子弹正在飞行
	private bool isSign = true;//签到是否打开
	private	bool isHasVideoAd = false;//是否有可播放视频
	private bool isSucessPlayAd = false;//是否成功播放了视频
	private bool isShopOpen = false;//是否打开商店
	private int buyWorldId;//购买官卡的World ID
	private bool isTrack =false;//是否在追踪云朵
	private bool isSplit = false;//是否在分裂
	private bool IsShareInit = false; //share 是否初始化过
	/// <summary>
	/// Object whose ShopItemControl or ButtonControl receives a successful purchase;
	/// BillingResultCallBack reads it together with payType, so the two describe the pending
	/// purchase.
	/// </summary>
	public GameObject payItemObj;
	public defines.PayType payType;
	/// <summary>
	/// Runs once, on the first use of the Common type. AddComponent calls Awake at once, and
	/// DontDestroyOnLoad keeps the object and its fields across scene loads.
	/// </summary>
	static Common () {
		GameObject common = new GameObject ("Common");//创建一个新的对象
		DontDestroyOnLoad (common);//保存不清除
		Common.instance = common.AddComponent<Common> ();//添加脚本并赋值给自己
		
	}
	
	public void SetGameStatus(defines.MainGameStatus status){
		gameStatus = status;
	}
	
	void Awake () {
		//创建的时候没有记录就将生命设置成满的
		if (PlayerPrefs.GetInt ("firstStart", 0) == 0) {
			setLife (defines.MAX_LIFE);
			setLastTime (System.DateTime.Today.ToString());
			PlayerPrefs.SetInt ("firstStart", 1);
		}
		if (Application.platform == RuntimePlatform.Android) {
			// obj is the current Android activity. DoBilling and BillingResultCallBack call into
			// it for carriers 2 and 3, and it stays null on other platforms.
			clas = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
			obj = clas.GetStatic<AndroidJavaObject> ("currentActivity");
			if (defines.CARRY_ID == 4) {
			
				CmBillingAndroid.Instance.InitializeApp ();
				// For carrier 4 the MusicOn value is copied from the billing SDK on every launch,
				// replacing whatever was saved before.
				if (CmBillingAndroid.Instance.IsMusicEnabled ()) {
					SetMusicOn (1);
				} else {
					SetMusicOn (0);
				}
				
			}
		}
	}
	
	private defines.MainGameStatus gameStatus;

	public defines.MainGameStatus GetGameStatus()
	{
		return gameStatus;
	}

	//子弹是否正在飞行
	public void setBulletFly(bool isFly)
	{
		isBulletFly = isFly;
	}
	
	public bool getBulletFly()
	{
		return isBulletFly;
	}


	// 设置Share否已经初始化过
	public void setIsInit(bool IsInit)
	{
		IsShareInit = IsInit;
	}
	
	public bool getIsInit()
	{
		return IsShareInit;
	}

	/// <summary>
	/// 设置 子弹 是否在 追踪
	/// </summary>
	/// <param name="isTrackBullet">If set to <c>true</c> track bullet flag.</param>
	public void setIsTrack(bool isTrackBullet)
	{
		isTrack = isTrackBullet;
	}
	
	public bool getIsTrack()
	{
		return isTrack;
	}

	/// <summary>
	/// 设置是否 子弹在 分裂
	/// </summary>
	/// <param name="isSplitBullet">Is split bullet.</param>
	public void setIsSplit(bool isSplitBullet)
	{
		isSplit = isSplitBullet;
	}
	
	public bool getIsSplit()
	{
		return isSplit;
	}

	//签到
	public void setIsSign(bool flag)
	{
		isSign = flag;
	}
	
	public bool getIsSign()
	{
		return isSign;
	}
	
	//签到赠送道具
	public void setSignGift(int signGift)
	{
		PlayerPrefs.SetInt("SignGift", signGift);
	}
	
	public int getSignGift()
	{
		return PlayerPrefs.GetInt("SignGift",0);
	}
	
	/// <summary>
	/// 丢弃子弹道具是否已经赠送获得
	/// </summary>
	/// <returns>The is wish throw bullet.</returns>
	public int GetIsGivenThrowBullet()
	{
		return PlayerPrefs.GetInt("IsGivenThrowBullet",0);
	}
	
	public void SetIsGivenThrowBullet(){
		PlayerPrefs.SetInt("IsGivenThrowBullet",1);
	}

	/// <summary>
	/// 追踪子弹道具是否已经赠送获得
	/// </summary>
	/// <returns>The is wish throw bullet.</returns>
	public int GetIsGivenTrackBullet()
	{
		return PlayerPrefs.GetInt("IsGivenTrackBullet",0);
	}
	
	public void SetIsGivenTrackBullet(){
		PlayerPrefs.SetInt("IsGivenTrackBullet",1);
	}

	/// <summary>
	/// 分裂炸弹道具是否已经赠送获得
	/// </summary>
	/// <returns>The is wish throw bullet.</returns>
	public int GetIsGivenSplitBullet()
	{
		return PlayerPrefs.GetInt("IsGivenSplitBullet",0);
	}
	
	public void SetIsGivenSplitBullet(){
		PlayerPrefs.SetInt("IsGivenSplitBullet",1);
	}

	/// <summary>
	/// 是否看了剧情漫画
	/// </summary>
	public void SetIsPlayedStory()
	{
		PlayerPrefs.SetInt("PlayedStory", 1);
	}
	
	public int GetIsPlayedStory()
	{
		return PlayerPrefs.GetInt("PlayedStory",0);
	}
	
	/// <summary>
	/// 确保生命无限界面弹出后不能再弹出
	/// </summary>
	public void setIsMaxLife(int flag)
	{
		PlayerPrefs.SetInt("IsMaxLife", flag);
	}
	
	public int getIsMaxLife()
	{
		return PlayerPrefs.GetInt("IsMaxLife",0);
	}
	
	//在解锁世界板子
	public void setUnlockBoard(bool inUnlock)
	{
		inUnlockBoard = inUnlock;
	}
	
	public bool getUnlockBoard()
	{
		return inUnlockBoard;
	}
	
	//按钮按下状态
	public void setInUIPress(bool UIPress)
	{
		inUIPress = UIPress;
	}
	
	public	bool getInUIPress()
	{
		return	inUIPress;
	}
	
	//判断是否在主界面商店打开时弹出生命
	
	
	public bool getShopOpen()
	{
		return isShopOpen;
	}
	
	public void setShopOpen(bool isOpen)
	{
		isShopOpen = isOpen;
	}
	
	void Start () {
		//判断是否在避免时段内
		if (TimeLimit() && instance.getIsMaxLife() != 1) {
			instance.SetIsInfiniteLife (0);
		}
		
		// The first Start initialises sharing at once; if the flag is already set, initialisation
		// runs again after two seconds.
		if (Application.platform == RuntimePlatform.Android && !instance.getIsInit() ) {
			InitShare();
			Debug.Log("分享Awake1");
			instance.setIsInit(true);
		} else if (Application.platform == RuntimePlatform.Android)
		{
		
			Invoke("InitShare",2);
		}
		else{
			Debug.Log("分享else");
		}

		//获取促销信息
		GetAnnouncementData();
	}
	
	
	void InitShare()
	{


		Debug.Log("分享开始1");
		// ShareSDK sends its callbacks to a GameObject named Share; the three credential tables
		// are then bound to Weibo, two WeChat targets and QQ.
		ShareSDK.setCallbackObjectName ("Share");
		ShareSDK.open ("YOUR_SHARESDK_APP_KEY");
		Debug.Log("分享开始2");
		
		Hashtable wechatConf = new Hashtable ();
		wechatConf.Add ("app_key", "YOUR_WECHAT_APP_ID");
		wechatConf.Add ("app_secret", "YOUR_WECHAT_APP_SECRET");
		wechatConf.Add ("redirect_uri", "http://www.sharesdk.cn");
		Debug.Log("分享开始3");
		Hashtable sinaConf = new Hashtable ();
		sinaConf.Add ("app_key", "YOUR_WEIBO_APP_KEY");
		sinaConf.Add ("app_secret", "YOUR_WEIBO_APP_SECRET");
		sinaConf.Add ("redirect_uri", "http://www.sharesdk.cn");
		Debug.Log("分享开始4");
		Hashtable qqConf = new Hashtable ();
		qqConf.Add ("app_key", "YOUR_QQ_APP_ID");
		qqConf.Add ("app_secret", "YOUR_QQ_APP_KEY");
		qqConf.Add ("redirect_uri", "http://www.sharesdk.cn");
		Debug.Log("分享开始5");
		ShareSDK.setPlatformConfig (PlatformType.SinaWeibo, sinaConf);
		ShareSDK.setPlatformConfig (PlatformType.WeChatMoments, wechatConf);
		ShareSDK.setPlatformConfig (PlatformType.WeChatFavorites, wechatConf);
		ShareSDK.setPlatformConfig (PlatformType.QQ, qqConf);
		Debug.Log("分享初始化");

	}
	
	/// <summary>
	/// Returns true when the current hour lies outside the stored window. LimitTime holds
	/// "start.end" in hours, with the end hour excluded: for "20.22", 21:30 gives false and 22:05
	/// gives true. When no window is stored the result is false.
	/// </summary>
	private bool TimeLimit(){
		if (getLimitTime() == string.Empty) {
			return false;
		}
		string[] hours = getLimitTime().Split('.');
		nowTime = System.DateTime.Now;
		if(nowTime.Hour >= int.Parse(hours[0]) && nowTime.Hour < int.Parse(hours[1])){
			return false;
		}
		return true;
	}
	/// <summary>
	/// Stores the window, then turns infinite life on if the current hour is inside it and the
	/// max-life flag is not 1. Start turns it off again once the hour falls outside the window.
	/// </summary>
	private void TimeLimitMaxLife(string value){
		setLimitTime(value);
		if (value == null) {
			return;
		}
		string[] hours = value.Split('.');
		Debug.Log ("TimeLimitMaxLifeInvoke");
		Debug.Log ("value");
		nowTime = System.DateTime.Now;
		if ( instance.getIsMaxLife() != 1 && nowTime.Hour >= int.Parse(hours[0]) && nowTime.Hour < int.Parse(hours[1])) {
			Debug.Log ("TimeLimitMaxLifeInvokeSuccess");
			instance.SetIsInfiniteLife (1);
			
		}
	}
	private void setLimitTime(string time){
		PlayerPrefs.SetString ("LimitTime", time);
	}
	private string getLimitTime(){
		return PlayerPrefs.GetString ("LimitTime");
	}
	
	/// <summary>
	/// 用于登陆奖励
	/// </summary>
	/// <param name="time">Value.</param>
	
	
	public void setLastTime(string time) {
		PlayerPrefs.SetString ("LastTime", time);
	}
	public string getLastTime(){
		return PlayerPrefs.GetString ("LastTime");
	}
	
	/// <summary>
	/// 永久保存签到的日期循环显示
	/// </summary>
	/// <param name="day">Day.</param>
	public void setDay(int day){
		PlayerPrefs.SetInt("Day", day);
	}
	public int getDay(){
		// Defaults to 1, so the sign-in cycle starts at day 1 before anything is saved.
		return PlayerPrefs.GetInt ("Day", 1);
	}
	
	public void setShareResult()
	{
		PlayerPrefs.SetInt("ShareOnce",1);
	}
	
	public int getShareResult()
	{
		return PlayerPrefs.GetInt("ShareOnce",0);
	}
	
	public void setIsSignByDay(int day, int flag){
		// Each day has its own key, for example day 3 uses Day3Flag; days never set read as 0.
		PlayerPrefs.SetInt("Day"+day+"Flag", flag);
	}
	public int getIsSignByDay(int day){
		return PlayerPrefs.GetInt("Day"+day+"Flag",0);
	}
	
	
	/// <summary>
	/// Negative values are stored as 0. There is no upper clamp here; GameTimer caps lives against
	/// GetLifeMaxCount.
	/// </summary>
	public void setLife(int life){
		if ( life < 0 ) {
			life = 0;
		}
		PlayerPrefs.SetInt ("life", life);
	}
	public int getLife(){
		// Before any save, lives read as MAX_LIFE, so a fresh install starts full.
		return PlayerPrefs.GetInt ("life",defines.MAX_LIFE);
	}
	
	public void setDiamond(int diamond){
		PlayerPrefs.SetInt ("diamond", diamond);
	}
	public int getDiamond(){
		return PlayerPrefs.GetInt ("diamond");
	}
	/// <summary>
	/// Scratch value overwritten by TimeLimit and TimeLimitMaxLife each time they check the hour.
	/// </summary>
	private DateTime nowTime;//临时存储时间
	void Update () {
	}
	
	public void setSoundOn(bool soundOn){
		isSoundOn = soundOn;
	}
	public bool getSoundOn(){
		
		return isSoundOn;
	}
	
	//获取关卡状态(默认0--未完成 1--已完成 -1--锁住)
	public int GetLevelState(string levelName)
	{
		// The level name itself is the PlayerPrefs key. The lock, effect and diamond flags below
		// append a suffix to the same name, so they share one naming space.
		return PlayerPrefs.GetInt(levelName, 0);
	}
	
	//设置关卡状态
	public void SetlevelState(string levelName, int state)
	{
		PlayerPrefs.SetInt(levelName, state);
	}
	
	//设置关卡锁状态
	public void SetLevelLock(string levelName, int isLock)
	{
		PlayerPrefs.SetInt(levelName+"Lock", isLock);
	}
	
	public int GetLevelLock(string levelName)
	{
		return PlayerPrefs.GetInt(levelName+"Lock", 0);
	}
	
	//设置关卡特效状态
	public void SetLevelUnlockEffect(string levelName, int isNeedPlay)
	{
		PlayerPrefs.SetInt(levelName+"UnLockEffect", isNeedPlay);
	}
	
	public int GetLevelUnlockEffect(string levelName)
	{
		return PlayerPrefs.GetInt(levelName+"UnLockEffect", 0);
	}
	
	public void SetLevelDiamondPlayed(string levelName,int played)
	{
		PlayerPrefs.SetInt(levelName+"LevelDiamondPlayed",played);
	}
	
	public int GetLevelDiamondPlayed(string levelName)
	{
		return PlayerPrefs.GetInt(levelName+"LevelDiamondPlayed",0);
	}
	
	//设置时间戳
	public void SetTimeStamp()
	{
		// Saved in the current culture's date format; GameTimer reads it back with DateTime.Parse,
		// so both sides rely on the same culture.
		PlayerPrefs.SetString("TimeStamp",DateTime.Now.ToString());
	}
	
	//获取时间戳
	public string GetTimeStamp()
	{
		return PlayerPrefs.GetString("TimeStamp");
	}
	
	//设置生命倒计时
	public void SetTimeLife(int timeLeft)
	{
		PlayerPrefs.SetInt("TimeLeft",timeLeft);
	}
	
	//获取生命倒计时
	public int GetTimeLife()
	{
		return PlayerPrefs.GetInt("TimeLeft",0);
	}
	
	//获取下一关名称
	public string GetNextLevelName(string curLevelName)
	{
		// Expects names shaped like "level_7", which gives "level_8"; a name without a number
		// after an underscore throws.
		string[] curLevelNumber = curLevelName.Split('_');
		int curNumber = int.Parse(curLevelNumber[1]);
		string nextLevelName = "level_" + (curNumber + 1);
		return nextLevelName;
	}
	
	//设置当前世界
	public void SetCurWorld(int nWorld)
	{
		PlayerPrefs.SetInt("curWorld", nWorld);
	}
	
	//获取当前世界
	public int GetCurWorld()
	{
		return PlayerPrefs.GetInt("curWorld",1);
	}
	
	//设置当前关卡
	public void SetCurLevel(int nLevel)
	{
		PlayerPrefs.SetInt("curLevel", nLevel);
	}
	
	//获取当前关卡
	public int GetCurLevel()
	{
		return PlayerPrefs.GetInt("curLevel",1);
	}
	
	//能否播放视频
	public bool GetRequestVideoAd()
	{
		return isHasVideoAd;
	}
	
	//request 的回调
	public void RequestVideoAdBack(string result)
	{
		// Only the exact string "sucess" counts as success; any other reply, including "success",
		// clears the flag.
		if (result == "sucess") {
			isHasVideoAd = true;
		} else {
			isHasVideoAd = false;
		}
	}
	
	//play 回调
	public void SuccessPlayVideo(string result)
	{
		if (result == "sucess") {
			isSucessPlayAd = true;
		} else {
			isSucessPlayAd = false;
		}
	}
	
	//是否成功播放了视频
	public bool GetSuccessPlayVideo()
	{
		return isSucessPlayAd;
	}
	
	public void SetSuccessPlayVideo(bool isSucess)
	{
		isSucessPlayAd = isSucess;
	}
	
	//获取所有关卡获取星星数
	public int GetAllGetStarCount()
	{
		// Adds up the stored state of level_1 through level_100, skipping -1, so each level
		// contributes its saved value as its star count.
		int count = 0;
		for(int i = 1; i <= defines.MAX_LEVEL; i++)
		{
			if(GetLevelState("level_"+i.ToString())!=-1)
			{
				count += GetLevelState("level_"+i.ToString());
			}
		}
		
		return count;
	}
	
	//获取世界解锁情况
	public int GetWorldUnlock(int worldId)
	{
		return PlayerPrefs.GetInt("World"+worldId.ToString()+"Unlock",0);
	}
	
	//设置世界解锁（只有付费会生效）
	public void SetWorldUnlock(int worldId)
	{
		// Only ever writes 1; nothing here clears a purchased world.
		PlayerPrefs.SetInt("World"+worldId.ToString()+"Unlock",1);
	}
	
	//记录购买世界ID
	public void SetBuyWorldId(int worldId)
	{
		buyWorldId = worldId;
	}
	
	//获取购买世界ID
	public int GetBuyWorldId()
	{
		return buyWorldId;
	}
	
	//获取已完成关卡
	public int GetLevelProcess()
	{
		// Scans from the last level down and returns the highest level whose state is -1; if no
		// level is -1, the answer is 1.
		int level = 0;
		
		for(int i = defines.MAX_LEVEL; i > 0 ; i--)
		{
			level = GetLevelState("level_"+i.ToString());
			
			if(level == -1)
			{
				return i;
			}
		}
		
		return 1;
	}
	
	//获取道具数量
	public int GetItemCount()
	{
		return PlayerPrefs.GetInt("ItemCount",0);
	}
	
	//更改道具数量
	public void SetItemCount(int count)
	{
		
		PlayerPrefs.SetInt("ItemCount",count);
	}

	//设置当前分裂炸弹数量
	public void SetSplitBulletCount(int count)
	{		
		PlayerPrefs.SetInt("SplitBulletCount",count);
	}
	
	//获取当前分裂炸弹数量
	public int GetSplitBulletCount()
	{
		return PlayerPrefs.GetInt("SplitBulletCount",0);
	}

    //设置当前追踪子弹数量
    public void SetTrackBulletCount(int count)
	{		
		PlayerPrefs.SetInt("TrackBulletCount",count);
	}
	
	//获取当前追踪子弹数量
	public int GetTrackBulletCount()
	{
		return PlayerPrefs.GetInt("TrackBulletCount",0);
	}
	
	//设置玩家生命最大值
	public int GetLifeMaxCount()
	{
		// Cap used by GameTimer when restoring lives; it equals MAX_LIFE until set.
		return PlayerPrefs.GetInt("GetLifeMaxCount",defines.MAX_LIFE);
	}
	public void SetLifeMaxCount(int count)
	{
		PlayerPrefs.SetInt("GetLifeMaxCount",count);
	}
	
	//玩家是否无限生命
	public int GetIsInfiniteLife()
	{
		return PlayerPrefs.GetInt("GetIsInfiniteLife",0);
	}
	public void SetIsInfiniteLife(int count)
	{
		PlayerPrefs.SetInt("GetIsInfiniteLife",count);
	}
	
	//背景音乐开关
	public int GetMusicOn()
	{
		return PlayerPrefs.GetInt("MusicOn",1);
	}
	public void SetMusicOn(int count)
	{
		PlayerPrefs.SetInt("MusicOn",count);
	}
	
	//打开关闭音效
	public void TurnOnMusic(bool isOn)
	{
		// Affects only the listeners and sources that exist at the time of the call; MusicControl
		// calls it again on Awake and Start in each scene.
		AudioListener[] listeners = FindObjectsOfType(typeof(AudioListener)) as AudioListener[];
		for (int i = 0; i < listeners.Length; i++) {
			listeners [i].enabled = isOn;
		}
		AudioSource[] sources = FindObjectsOfType(typeof(AudioSource)) as AudioSource[];
		for (int i = 0; i < sources.Length; i++) {
			if(isOn){
				sources[i].volume = 5;
			}else{
				sources[i].volume = 0;
			}
			
		}
		
	}
	
	
	public bool GetLevelWorldLock(int level)
	{
		// Returns true while the level's world is locked. With 15 levels per world, level 16 is in
		// world 2, which opens at 45 stars (3 stars for each of the 15 levels of every earlier
		// world) or when World2Unlock is 1. World 1 needs 0 stars, so it is never locked.
		int curWorldId = ((level-1) / defines.PER_WORLD_LEVLE_COUNT) + 1;
		int allStarCount = GetAllGetStarCount();
		
		//判断该世界是否可以解锁
		if((allStarCount >= (curWorldId-1) * defines.PER_WORLD_LEVLE_COUNT * 3) || GetWorldUnlock(curWorldId) == 1)
		{
			return false;
		}
		
		return true;
	}
	
	//获取 促销信息
	public void GetAnnouncementData(){
		
		// Runs the download as a coroutine on this persistent object, so it keeps running across
		// scene changes.
		StartCoroutine(SetAnnouncementData(defines.DISCOUNT_URL));
	}
	
	
	//获取 促销信息
	IEnumerator SetAnnouncementData(string url)
	{
		WWW www = new WWW (url);
		yield return	www;
		// A failed request leaves announcementData with its previous values. On success the item
		// array becomes a new id-to-price dictionary, and a repeated id makes Add throw.
		if (string.IsNullOrEmpty(www.error))
		{
			string jsonString = www.text;
			
			JsonData json = JsonMapper.ToObject(jsonString);
		
			announcementData.Open = (int)json["opendiscount"];
			announcementData.EndTime = (int)json["endtime"];
			announcementData.ImgUrl = json["imgurl"].ToString();
			announcementData.DiscountDic = new Dictionary<int, int>();
			JsonData jsonDiscount = json["item"];
			for(int i = 0; i < jsonDiscount.Count; i++){
				JsonData discountItem = jsonDiscount[i];
				announcementData.DiscountDic.Add((int)discountItem["id"],(int)discountItem["price"]);	
			}
		}
		

		//销毁WWW资源
		www.Dispose();
		

	}
	
	//支付
		public void DoBilling(string index){
		Debug.Log ("BillId:" + index);
		// index must be a decimal integer string or int.Parse throws. Carriers 2 and 3 get the
		// parsed number, while carrier 4 gets the original string.
		int itemId = int.Parse(index);
		Debug.Log ("itemId:" + itemId);
		if (defines.CARRY_ID == 2) {
			obj.Call ("BuyItem", itemId);
		}else if (defines.CARRY_ID == 3) {
			obj.Call ("BuyItemEgame", itemId);
		}else if (defines.CARRY_ID == 4) {
			// The SDK reports back by sending BillingResultCallBack to the GameObject named
			// Common, the name given in the static constructor.
			CmBillingAndroid.Instance.DoBilling (true, true, index, null, "Common", "BillingResultCallBack");
		}
	}
	
	public void BillingResultCallBack(string args){
		// For carrier 4, args holds '|'-separated fields, and a second field equal to "1" means
		// the payment went through. For carriers 2 and 3 the activity is asked for its last
		// result. Any other carrier never succeeds.
		string[] splitMessage = args.Split('|');
		bool result = false;
		if (defines.CARRY_ID == 4) {
			result = splitMessage[1] == "1";
		}
		else if (defines.CARRY_ID == 2 || defines.CARRY_ID == 3)
		{
			result = obj.Call<int>("getPayResylt") == 1;
		}
		
		// On success the reward goes through payItemObj. Diamond, life and gift purchases call
		// ShopItemControl.addProduct; world purchases call ButtonControl.UnclockWorldSuccess,
		// passing true only for all worlds. A failure does nothing.
		if (result) {
			Debug.Log ("qqqq"+ payType);
			if (payType == defines.PayType.diamond) {
				ShopItemControl script = payItemObj.GetComponent<ShopItemControl>();
				script.addProduct();
			}
			else if(payType == defines.PayType.unclockOneWorld){
				ButtonControl script = payItemObj.GetComponent<ButtonControl>();
				script.UnclockWorldSuccess(false);
			}else if(payType == defines.PayType.unclockAllWorld){
				ButtonControl script = payItemObj.GetComponent<ButtonControl>();
				script.UnclockWorldSuccess(true);
			}else if(payType == defines.PayType.life){
				ShopItemControl script = payItemObj.GetComponent<ShopItemControl>();
				script.addProduct();
			}else if(payType == defines.PayType.gift){
				ShopItemControl script = payItemObj.GetComponent<ShopItemControl>();
				script.addProduct();
			}
		}
	}
	
	private AndroidJavaClass clas;
	public AndroidJavaObject obj;
}
