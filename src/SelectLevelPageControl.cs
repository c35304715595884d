/**
 * 
 * set diffierent world offset
 * 
 */
using UnityEngine;
using System;
using Umeng;

public class SelectLevelPageControl : MonoBehaviour {

	private AndroidJavaClass clas;
	private AndroidJavaObject obj;

	public GameObject hasAdIcon;
	public GameObject announcementBtn;
	public UILabel remainDaysLabel;

    
	/// <summary>
	/// Local x positions of the map scroll view, one per world, indexed by world minus 1. The clip
	/// offset uses the same values negated.
	/// </summary>
	float[] worldOffset = new float[]{
		0,
		-1215,
		-2311,
        -3440,
        -4531
		
	};

	public UIScrollView scoreView;
	public UIPanel scorePanel;

    private GameObject DiamondTip;

	public void Awake(){
		if(Common.instance.GetMusicOn() == 0)
			Common.instance.TurnOnMusic(false);
	}
	
	// Use this for initialization
	void Start () {

		if(Common.instance.GetMusicOn() == 0 )
			Common.instance.TurnOnMusic(false);

		Common.instance.setShopOpen(false) ;

		//公告时间重置处理
		if (announcementBtn != null) {
			// offsetTime is the seconds elapsed since the local-time epoch minus EndTime, so a
			// positive value means the announcement has ended. When EndTime is 0 both values stay
			// 0, and only the Open flag decides whether the button shows.
			int offsetTime = 0; //公告距离结束的时间
			int lastDays = 0; //公告剩余时间
			if(Common.instance.announcementData.EndTime != 0){
				DateTime dt = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
				offsetTime = (int)((System.DateTime.Now - dt).TotalSeconds) - Common.instance.announcementData.EndTime;
				System.DateTime endTime = GetTime(Common.instance.announcementData.EndTime.ToString());
				// The cast truncates, so 2.9 days left shows as 2.
				lastDays = (int)(endTime - DateTime.Now).TotalDays;
			}
			if(Common.instance.announcementData.Open != 1 || offsetTime >0){
				announcementBtn.SetActive(false);
			}else{
				remainDaysLabel.text = "剩余"+lastDays.ToString()+"天";
			}
		}

		// On Android, a video ad is requested up front through the current activity when none is
		// ready yet.
		if (Application.platform == RuntimePlatform.Android) {
			//预加载广告
			clas = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			obj = clas.GetStatic<AndroidJavaObject>("currentActivity");
			if(Common.instance.GetRequestVideoAd() == false){
				obj.Call("RequestVideoAd");
			}

		}

		// At progress 15, 30, 45 or 60, a speech tip is added for the matching diamond level if it
		// has not been played; at 75 the last tip always shows. Update removes the tip on the
		// first mouse press.
		if(Common.instance.GetCurLevel () == 15 && Common.instance.GetLevelDiamondPlayed("level_201") == 0){
			DiamondTip = NGUITools.AddChild(GameObject.Find("Panel"),(GameObject)Resources.Load("Prefab/Tips/DiamondTip1"));
			Animator animator = DiamondTip.GetComponentInChildren<Animator>();
			animator.Play("sty_Talk1");
		}else if(Common.instance.GetCurLevel () == 30 && Common.instance.GetLevelDiamondPlayed("level_202") == 0){
			DiamondTip = NGUITools.AddChild(GameObject.Find("Panel"),(GameObject)Resources.Load("Prefab/Tips/DiamondTip2"));
			Animator animator = DiamondTip.GetComponentInChildren<Animator>();
			animator.Play("sty_Talk2");
		}else if(Common.instance.GetCurLevel () == 45 && Common.instance.GetLevelDiamondPlayed("level_203") == 0){
			DiamondTip = NGUITools.AddChild(GameObject.Find("Panel"),(GameObject)Resources.Load("Prefab/Tips/DiamondTip3"));
			Animator animator = DiamondTip.GetComponentInChildren<Animator>();
			animator.Play("sty_Talk3");
		}else if(Common.instance.GetCurLevel () == 60 && Common.instance.GetLevelDiamondPlayed("level_204") == 0){
			DiamondTip = NGUITools.AddChild(GameObject.Find("Panel"),(GameObject)Resources.Load("Prefab/Tips/DiamondTip4"));
			Animator animator = DiamondTip.GetComponentInChildren<Animator>();
			animator.Play("sty_Talk4");
		}else if (Common.instance.GetCurLevel () == 75)
		{
			DiamondTip = NGUITools.AddChild(GameObject.Find("Panel"),(GameObject)Resources.Load("Prefab/Tips/DiamondTip5"));
			Animator animator = DiamondTip.GetComponentInChildren<Animator>();
			animator.Play("sty_Talk5");
		}
		

		
	}

	/// <summary>
	/// Uses the same progress cap and world formula as RoleMapControl to jump the map to the
	/// current world's page.
	/// </summary>
	void UpdateWorldOffset(){
	
		int currentLevel = Common.instance.GetLevelProcess();
		if (currentLevel>75)
		{
			currentLevel = 75;
		}
		//initial first;
		int world = (currentLevel-1)/defines.PER_WORLD_LEVLE_COUNT +1;
		
		scoreView.transform.localPosition = new Vector2(worldOffset[world-1],0);
		scorePanel.clipOffset = new Vector2(-worldOffset[world-1],0);
		scoreView.UpdatePosition();
	}

	/// <summary>
	/// timeStamp holds seconds. Appending seven zeros multiplies it by 10^7 to get 100-nanosecond
	/// ticks, so 60 becomes 600000000 ticks, one minute after the local-time epoch. A non-numeric
	/// string makes long.Parse throw.
	/// </summary>
	public DateTime GetTime(string timeStamp)
	{
		DateTime dtStart = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));  
		long lTime = long.Parse(timeStamp + "0000000");
		TimeSpan toNow = new TimeSpan(lTime);
		return dtStart.Add(toNow);
	}
	// Update is called once per frame
	void Update () {

		if (hasAdIcon != null) {
			if(Common.instance.GetRequestVideoAd() == true){
				hasAdIcon.SetActive(false);
			}else{
				hasAdIcon.SetActive(false);
			}
		}
		// The Android back key returns to the start scene unless the shop is open; in that case
		// ShopUIControl closes the shop instead.
		if (Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape)) {
			if(Common.instance.getShopOpen()){
				return;
			}
			ReturnStart();
		}
        // GetMouseButton stays true while the button is held, so any touch or click dismisses the
        // diamond tip.
        if (Input.GetMouseButton(0))
        {
            if (DiamondTip != null)
            {
                GameObject.Destroy(DiamondTip);
            }
        }
	}
	private void ReturnStart(){
		
		Application.LoadLevel("start");

	}

	private void SetShowWorld(int worldId){

	}

}
