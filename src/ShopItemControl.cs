/*
 * Handles one shop entry. Start applies any announcement discount to its price, ButtonClick
 * charges for the entry by its cost type, and addProduct grants what it sells by its buy type.
 * Bullets priced in diamonds are paid from the diamond balance at once. Diamond, life and gift
 * purchases either grant at once, fail with a message or go to DoBilling, depending on
 * defines.CARRY_ID. Ad entries instead request or show a video, and Update adds the reward once
 * Common reports a finished video.
 */
using UnityEngine;
using System;
using Umeng;

public class ShopItemControl : MonoBehaviour {

	//currency type in this button
	public int costType;
	//cost 
	public int costNum;
	//buy number
	public int buyType;
	public int buyNum;
	public UILabel priceLabel;
	public bool isAd;
	public int raiseLifeLimitCount;
	public bool isInfiniteLife;
	public GameObject closeObj; //购买技能后，关闭商店
	public GameObject adIcon;
	public int itemId;
	GameObject shopWindow;

	//自定义获得道具数值
	public int diaNum;
	public int lifeNum;
	public int splitNum;
	public int throwNum;
	public int trackNum;

	public string tipString;

	public string billIndex;
	public bool isSignGift;
	private AndroidJavaClass clas;
	private AndroidJavaObject obj;
	// Use this for initialization
	void Start () {

		// offsetTime stays 0 when EndTime is 0, and the discount needs it below 0, so an
		// announcement without an end time gives no discount. Otherwise it holds the seconds past
		// EndTime, which are negative while the announcement runs.
		int offsetTime = 0;
		if (Common.instance.announcementData.EndTime != 0) {
			DateTime dt = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
			offsetTime = (int)((System.DateTime.Now - dt).TotalSeconds) - Common.instance.announcementData.EndTime;
		}						//公告处于开启状态且未过期，且Item在公告折扣列表
		if (Common.instance.announcementData.Open == 1 && offsetTime < 0 && Common.instance.announcementData.DiscountDic.ContainsKey (itemId)) {
			costNum = Common.instance.announcementData.DiscountDic[itemId];
			priceLabel.text = costNum.ToString();
		} 

		UIEventListener.Get(this.gameObject).onClick = this.ButtonClick;
		// On Android, the current activity is kept for the video ad calls in ShowVideoAd. Off
		// Android, obj stays null.
		if (Application.platform == RuntimePlatform.Android) {
			clas = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			obj = clas.GetStatic<AndroidJavaObject>("currentActivity");
			if(itemId == 6 && defines.CARRY_ID == 3){  //电信特殊处理
				priceLabel.text = "RMB 20";
				costNum = 20;
			}
			
		}
	}
	
	// Update is called once per frame
	void Update () {
		// The ad badge shows only on ad entries, and only while a video is loaded.
		if (isAd && adIcon != null && Common.instance.GetRequestVideoAd() == true) {
			adIcon.SetActive(true);
		}else if (adIcon != null){
			adIcon.SetActive(false);
		}


		//追加判断，如果播放视频放完了增加体力
		if (isAd && Application.platform == RuntimePlatform.Android) {
		
			// The finished-video flag is shared on Common.instance and cleared right after the
			// reward, so one video pays out once. Random.Range with int bounds excludes 4.
			if(Common.instance.GetSuccessPlayVideo()){
			    int i = UnityEngine.Random.Range(1,4); //每次体力随机1..3个
				Common.instance.setLife(Common.instance.getLife() + i);
				Umeng.Analytics.Event("WatchedVideoAD");
				Common.instance.SetSuccessPlayVideo(false);
			}
		}
	}

	/// <summary>
	/// Clears the shared UI-press flag whenever this entry is destroyed.
	/// </summary>
	void OnDestroy(){
		Common.instance.setInUIPress(false);
	}
	                      
	void ButtonClick( GameObject button) {
	
		if (isAd) {
            Umeng.Analytics.Event("UIClickVideoAD");
			ShowVideoAd();
			return;
		}

		// When buyType is 0 and infinite life is already on, the click only shows a notice.
		if (buyType == 0 && Common.instance.GetIsInfiniteLife() == 1) {
			GameObject infoWindow = NGUITools.AddChild (GameObject.Find("Panel"), (GameObject)Resources.Load ("Prefab/UI/pub_InfoWindow"));
			UILabel infoText = infoWindow.GetComponentInChildren<UILabel> ();
			infoText.text = "您已拥有无限体力，无需购买。";
			return;
		}


		//set gain need to new var
		defines.CurrencyType costCurrency = (defines.CurrencyType)(costType);
		// costType picks how the entry is paid for. The bullet case pays with diamonds; the other
		// three cases depend on CARRY_ID.
		switch(costCurrency)
		{
				
		// With enough diamonds, the cost is taken before addProduct adds the bullet. Otherwise a
		// notice shows, closeObj is destroyed and the main camera receives GameLose.
		case defines.CurrencyType.bullet:
			//pay for continue
			if(Common.instance.getDiamond() >= costNum){
				//reduce the cost
				Common.instance.setDiamond(Common.instance.getDiamond() - costNum);
				addProduct();
			}else{
				
				GameObject infoWindow = NGUITools.AddChild (GameObject.Find("Panel"), (GameObject)Resources.Load ("Prefab/UI/pub_InfoWindow"));
				UILabel infoText = infoWindow.GetComponentInChildren<UILabel> ();
				infoText.text = "钻石不足";

				GameObject.Destroy(closeObj);
				GameObject.Find("Main Camera").SendMessage("GameLose");
			}
			break;
		case defines.CurrencyType.diamond:
				// CARRY_ID 1 records the payment and grants the item at once. CARRY_ID 5 shows a
				// payment failure and buys nothing. Any other id calls DoBilling with billIndex,
				// stores this object and the pay type on Common.instance, and does not grant the
				// item here.
				if(defines.CARRY_ID == 1){
					Umeng.GA.Pay(costNum,Umeng.GA.PaySource.移动,"Life",buyNum,costNum);
					addProduct();
				}else if(defines.CARRY_ID == 5){
					GameObject infoWindow = NGUITools.AddChild (GameObject.Find("Panel"), (GameObject)Resources.Load ("Prefab/UI/pub_InfoWindow"));
					UILabel infoText = infoWindow.GetComponentInChildren<UILabel> ();
					infoText.text = "支付失败，缺少SIM卡";
				}else{
					Common.instance.DoBilling(billIndex);
					Common.instance.payItemObj = this.gameObject;
					Common.instance.payType = defines.PayType.diamond;
				}

			break;
		case defines.CurrencyType.life:
				// Uses the same three-way CARRY_ID split as the diamond case, with the life pay
				// type.
				if(defines.CARRY_ID == 1){
					Umeng.GA.Pay(costNum,Umeng.GA.PaySource.移动,"Life",buyNum,costNum);
					addProduct();
				}else if(defines.CARRY_ID == 5){
					GameObject infoWindow = NGUITools.AddChild (GameObject.Find("Panel"), (GameObject)Resources.Load ("Prefab/UI/pub_InfoWindow"));
					UILabel infoText = infoWindow.GetComponentInChildren<UILabel> ();
					infoText.text = "支付失败，缺少SIM卡";
				}else{
					Common.instance.DoBilling(billIndex);
					Common.instance.payItemObj = this.gameObject;
					Common.instance.payType = defines.PayType.life;
					break;
				}
			break;
		case defines.CurrencyType.gift:
			//礼包特殊处理
			if(isSignGift){
				// A sign-in gift can be bought only when getFirstUnSignDay returns 0 and
				// getSignGift is not 2.
				if (DaySign.getFirstUnSignDay() != 0)
				{
					GameObject infoWindow = NGUITools.AddChild (GameObject.Find("Panel"), (GameObject)Resources.Load ("Prefab/UI/pub_InfoWindow"));
					UILabel infoText = infoWindow.GetComponentInChildren<UILabel> ();
					infoText.text = "签满七天方可购买";
					break;
				} else if (Common.instance.getSignGift()==2)
				{
					GameObject infoWindow = NGUITools.AddChild (GameObject.Find("Panel"), (GameObject)Resources.Load ("Prefab/UI/pub_InfoWindow"));
					UILabel infoText = infoWindow.GetComponentInChildren<UILabel> ();
					infoText.text = "再次签满七天方可购买";
					break;
				}


			}
				// Gifts that pass those checks follow the same CARRY_ID split as diamonds and
				// lives.
				if(defines.CARRY_ID == 1){
					Umeng.GA.Pay(costNum,Umeng.GA.PaySource.移动,"Life",buyNum,costNum);
					addProduct();
				}else if(defines.CARRY_ID == 5){
					GameObject infoWindow = NGUITools.AddChild (GameObject.Find("Panel"), (GameObject)Resources.Load ("Prefab/UI/pub_InfoWindow"));
					UILabel infoText = infoWindow.GetComponentInChildren<UILabel> ();
					infoText.text = "支付失败，缺少SIM卡";
				}else{
					Common.instance.DoBilling(billIndex);
					Common.instance.payItemObj = this.gameObject;
					Common.instance.payType = defines.PayType.gift;
					break;
				}
			break;
		default:
			break;
		}

	}



	////add product 
	public void addProduct(){
		
		// Grants the entry by its buyType and is called from ButtonClick on immediate payments. A
		// non-empty tipString first shows a notice. Amount fields left at 0 add nothing.
		if (tipString != string.Empty) {
			GameObject infoWindow = NGUITools.AddChild (GameObject.Find("Panel"), (GameObject)Resources.Load ("Prefab/UI/pub_InfoWindow"));
			UILabel infoText = infoWindow.GetComponentInChildren<UILabel> ();
			infoText.text = tipString;
		}
		// buyType is read as the same CurrencyType enum as costType.
		switch((defines.CurrencyType)(buyType))
		{
			//maybe life buy
			case defines.CurrencyType.life:
                //性能统计
                Umeng.Analytics.Event("PayFoLife", buyNum.ToString());
                //raise life limitation
				if(raiseLifeLimitCount > 0){
					// A positive raiseLifeLimitCount raises the stored life maximum before the
					// lives are added.
					Common.instance.SetLifeMaxCount(Common.instance.GetLifeMaxCount() + raiseLifeLimitCount);
				}
				//set infinite life
				if(isInfiniteLife){
					// Infinite life sets both the max-life flag and the infinite-life flag. After
					// that, ButtonClick refuses entries whose buyType is 0.
					Common.instance.setIsMaxLife(1);
					Common.instance.SetIsInfiniteLife(1);
				}
			
				// The payment record is sent only for CARRY_ID 2, 3 or 4, each with its own pay
				// source. Id 1 already recorded the payment in ButtonClick.
				if(defines.CARRY_ID == 2){
					Umeng.GA.Pay(costNum,Umeng.GA.PaySource.联通,"Life",buyNum,costNum);
				}else if(defines.CARRY_ID == 3){
					Umeng.GA.Pay(costNum,Umeng.GA.PaySource.电信,"Life",buyNum,costNum);
				}else if(defines.CARRY_ID == 4){
					Umeng.GA.Pay(costNum,Umeng.GA.PaySource.移动,"Life",buyNum,costNum);
				}

				Common.instance.setLife(Common.instance.getLife() + buyNum);
				break;
			//maybe diamond buy
			case defines.CurrencyType.diamond:
                //性能统计
                Umeng.Analytics.Event("PayForDiamond", buyNum.ToString());
                Common.instance.setDiamond(Common.instance.getDiamond() + buyNum);
				if(defines.CARRY_ID == 2){
					Umeng.GA.Pay(costNum,Umeng.GA.PaySource.联通,"Diamond",buyNum,costNum);
				}else if(defines.CARRY_ID == 3){
					Umeng.GA.Pay(costNum,Umeng.GA.PaySource.电信,"Diamond",buyNum,costNum);
				}else if(defines.CARRY_ID == 4){
					Umeng.GA.Pay(costNum,Umeng.GA.PaySource.移动,"Diamond",buyNum,costNum);
				}

				break;
			//maybe bullet buy
			case defines.CurrencyType.bullet:
				//bullet from game center
				GameObject.Find("Main Camera").SendMessage("addBullet");
				// Bullet purchases also log a buy event and a continue event, then destroy
				// closeObj.
				Umeng.GA.Buy("bullet",1,1);
				Umeng.Analytics.Event("PayForContinue");
				GameObject.Destroy(closeObj);
				break;
			case defines.CurrencyType.gift:
			//添加体力，钻石，并判断是否签到礼包购买成功
					if (isSignGift == true && Common.instance.getSignGift()==1)
					{
						// Buying the sign-in gift moves its state from 1 to 2, which makes
						// ButtonClick refuse it while the state stays 2.
						Common.instance.setSignGift(2);
					}           
                // A gift adds each of its own amounts; throwNum goes to the general item count.
                Common.instance.setLife(Common.instance.getLife() + lifeNum);
				Common.instance.setDiamond(Common.instance.getDiamond() + diaNum);
				Common.instance.SetSplitBulletCount(Common.instance.GetSplitBulletCount() + splitNum);
				Common.instance.SetTrackBulletCount(Common.instance.GetTrackBulletCount() + trackNum);
				Common.instance.SetItemCount(Common.instance.GetItemCount() + throwNum);

			// itemId only picks the analytics label. Ids outside 7 to 12 are logged with the same
			// label as id 8.
			switch(itemId){
			case 7:
				if(defines.CARRY_ID == 2){
						Umeng.GA.Pay(costNum,Umeng.GA.PaySource.联通,"签到特惠包",buyNum,costNum);
					}else if(defines.CARRY_ID == 3){
						Umeng.GA.Pay(costNum,Umeng.GA.PaySource.电信,"签到特惠包",buyNum,costNum);
					}else if(defines.CARRY_ID == 4){
						Umeng.GA.Pay(costNum,Umeng.GA.PaySource.移动,"签到特惠包",buyNum,costNum);
					}
                    Umeng.Analytics.Event("PayForGift", "签到特惠包");
					break;
				case 8:
					if(defines.CARRY_ID == 2){
						Umeng.GA.Pay(costNum,Umeng.GA.PaySource.联通,"畅玩包",buyNum,costNum);
					}else if(defines.CARRY_ID == 3){
						Umeng.GA.Pay(costNum,Umeng.GA.PaySource.电信,"畅玩包",buyNum,costNum);
					}else if(defines.CARRY_ID == 4){
						Umeng.GA.Pay(costNum,Umeng.GA.PaySource.移动,"畅玩包",buyNum,costNum);
					}
                    Umeng.Analytics.Event("PayForGift", "畅玩包");
					break;
			case 9:
				if(defines.CARRY_ID == 2){
						Umeng.GA.Pay(costNum,Umeng.GA.PaySource.联通,"闯关包",buyNum,costNum);
					}else if(defines.CARRY_ID == 3){
						Umeng.GA.Pay(costNum,Umeng.GA.PaySource.电信,"闯关包",buyNum,costNum);
					}else if(defines.CARRY_ID == 4){
						Umeng.GA.Pay(costNum,Umeng.GA.PaySource.移动,"闯关包",buyNum,costNum);
					}
                    Umeng.Analytics.Event("PayForGift", "闯关包");
					break;
			case 10:
				if(defines.CARRY_ID == 2){
						Umeng.GA.Pay(costNum,Umeng.GA.PaySource.联通,"分裂弹礼包",buyNum,costNum);
					}else if(defines.CARRY_ID == 3){
						Umeng.GA.Pay(costNum,Umeng.GA.PaySource.电信,"分裂弹礼包",buyNum,costNum);
					}else if(defines.CARRY_ID == 4){
						Umeng.GA.Pay(costNum,Umeng.GA.PaySource.移动,"分裂弹礼包",buyNum,costNum);
					}
                    Umeng.Analytics.Event("PayForGift", "分裂弹礼包");
					break;
			case 11:
				if(defines.CARRY_ID == 2){
						Umeng.GA.Pay(costNum,Umeng.GA.PaySource.联通,"穿透弹礼包",buyNum,costNum);
					}else if(defines.CARRY_ID == 3){
						Umeng.GA.Pay(costNum,Umeng.GA.PaySource.电信,"穿透弹礼包",buyNum,costNum);
					}else if(defines.CARRY_ID == 4){
						Umeng.GA.Pay(costNum,Umeng.GA.PaySource.移动,"穿透弹礼包",buyNum,costNum);
					}
                    Umeng.Analytics.Event("PayForGift", "穿透弹礼包");
					break;
			case 12:
				if(defines.CARRY_ID == 2){
						Umeng.GA.Pay(costNum,Umeng.GA.PaySource.联通,"追踪弹礼包",buyNum,costNum);
					}else if(defines.CARRY_ID == 3){
						Umeng.GA.Pay(costNum,Umeng.GA.PaySource.电信,"追踪弹礼包",buyNum,costNum);
					}else if(defines.CARRY_ID == 4){
						Umeng.GA.Pay(costNum,Umeng.GA.PaySource.移动,"追踪弹礼包",buyNum,costNum);
					}
                    Umeng.Analytics.Event("PayForGift", "追踪弹礼包");
					break;	
			default:
				if(defines.CARRY_ID == 2){
						Umeng.GA.Pay(costNum,Umeng.GA.PaySource.联通,"畅玩包",buyNum,costNum);
					}else if(defines.CARRY_ID == 3){
						Umeng.GA.Pay(costNum,Umeng.GA.PaySource.电信,"畅玩包",buyNum,costNum);
					}else if(defines.CARRY_ID == 4){
						Umeng.GA.Pay(costNum,Umeng.GA.PaySource.移动,"畅玩包",buyNum,costNum);
					}
                    Umeng.Analytics.Event("PayForGift", "畅玩包");
				break;
			}
				break;

				
			default:
				break;
		}
	}

	/// <summary>
	/// obj is set only on Android, so elsewhere nothing happens. Without a loaded video, a click
	/// only requests one, and a later click shows it.
	/// </summary>
	void ShowVideoAd()
	{
		//视频广告只在Android上有
		if(obj == null)
			return;
		if(Common.instance.GetRequestVideoAd() == false)
		{
			Debug.Log("ShowVideoAd() isHasVideoAd false :");
			obj.Call("RequestVideoAd");
		}else{
			Debug.Log("ShowVideoAd() isHasVideoAd true :");
			obj.Call("ShowVideo");
		}
		
	}

}
