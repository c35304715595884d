/*
 * Runs one level in which shots are fired at objects tagged Monster. Start reads the level number
 * from the scene name, builds one icon per shot, loads the first bullet and, on non-diamond
 * levels, polls for remaining monsters. Each shot goes through item selection (UseThrowBullet and
 * its two siblings), then UseBullet when fired, then CreateBullet to load the next one. Common
 * holds the shared game status and the bullet-in-flight flag. When the monsters are gone, unused
 * shots become points one at a time and LevelClear schedules ShowCalcUI, which saves stars,
 * unlocks and lives; when the shots run out first, the add-bullet board opens and addBullet can
 * resume play.
 */
using UnityEngine;
using System.Collections;

public class GameControl : MonoBehaviour {

	/// <summary>
	/// Score thresholds for one, two and three stars. AddGetPoint and ShowCalcUI test them in
	/// ascending order, so star1Score &lt;= star2Score &lt;= star3Score is needed for the ratings
	/// to come out in order.
	/// </summary>
	public int star1Score;
	public int star2Score;
	public int star3Score;
	/// <summary>
	/// Divisor for the progress bar in AddGetPoint. The division is done in float, so a zero here
	/// gives a non-finite bar value rather than an exception.
	/// </summary>
	public int totalPoint;
	/// <summary>
	/// Tries left on the unlock board. Start sets it to lockNumber and OpenOneLock counts it down.
	/// </summary>
	int lockRemain;
	public int lockNumber = 6;
	public GameObject[] UseItem;
	public UIPanel scorePanel;
	public GameObject uiRoot;
	public UISlider scoreProgressBar;
	public bool isDiamondLevel = false;
	public GameObject LeadObject;
	public string UnlockLevelName = string.Empty;
	
	/// <summary>
	/// Number of shots the level starts with; Start adds one icon per shot through addBullet.
	/// </summary>
	public int bulletCount = 3;
	/// <summary>
	/// Points given for each shot still unused when all monsters are gone.
	/// </summary>
	int bulletScore = 500;
	int getPoint = 0;
	int getDiamond = 0;
	/// <summary>
	/// Set by LevelClear so its end sequence runs once. addBullet clears it to resume play after
	/// more shots are granted.
	/// </summary>
	bool levelEnd = false;
	GameObject pausePanel;
	GameObject bulletPositon;
	/// <summary>
	/// Shots spent so far. Together with mBulletCount it keeps bulletIconArray.Count equal to
	/// mBulletCount - useBulletCount, which is why the icon index is computed after this counter is
	/// incremented.
	/// </summary>
	int useBulletCount = 0;
	UILabel bulletCountLabel;
	int monsterCount;
	GameObject curBullet;
	GameObject UnlockBoard;
	/// <summary>
	/// Static, so the value outlives scene loads; Start only ever sets it to false, when the stored
	/// music setting is 0.
	/// </summary>
	public static bool isMusicOn = true;
	
	GameObject bulletIcon;
	GameObject bulletBar;
	/// <summary>
	/// Shot icons in left-to-right order; the last element is always the next one removed.
	/// </summary>
	ArrayList bulletIconArray;
	int mBulletCount = 0;
	UILabel getScoreLabel;
	public static GameObject nguiRoot;
	GameObject role;
	Animator roleAnime;
	/// <summary>
	/// Static guard that keeps the Android back key from opening a second yes/no window; Start
	/// resets it because a static keeps its value across scene loads.
	/// </summary>
	public static bool isWindowOpen = false;

	// Use this for initialization
	void Start ()
	{
		// Awake has already applied the stored music-off setting; this repeats it and also mirrors
		// it into isMusicOn.
		if(Common.instance.GetMusicOn()==0)
		{
			Common.instance.TurnOnMusic(false);
			isMusicOn = false;
		}
		isWindowOpen = false;
		nguiRoot = GameObject.Find("UI Root 1");
		// The status must be GameStart before the CreateBullet call below so that the first load
		// skips the reload animation.
		Common.instance.SetGameStatus(defines.MainGameStatus.GameStart);
		role = GameObject.Find("catcannon");
		roleAnime = role.GetComponent<Animator>();
		pausePanel = GameObject.Find("pauseboard");
		bulletPositon = GameObject.Find("shootPoint");
		bulletIcon = GameObject.Find("bulletNormal");
		bulletBar = GameObject.Find("bulletBar");
		bulletIconArray = new ArrayList();
		// levelEnd is still false here, so addBullet only adds icons and raises mBulletCount
		// without loading a bullet.
		for(int i = 0; i < bulletCount; i++)
		{
			addBullet();
		}
		// Snapshot of the monsters at start; MonsterDie counts this down.
		monsterCount = GameObject.FindGameObjectsWithTag("Monster").Length;
		// Loads the first bullet, kept inactive for 1.5 s before play begins.
		CreateBullet(1.5f);

		// Falls back to a scene lookup when the inspector field is empty.
		if((!scoreProgressBar)||scoreProgressBar==null) {
			scoreProgressBar = GameObject.Find("levelProcessBar").GetComponent<UISlider>();
		}
		LevelScoreProcessControl pc = scoreProgressBar.GetComponent<LevelScoreProcessControl>();
		pc.setStarPositon(star1Score,star2Score,star3Score);
		Common.instance.setInUIPress(false);
		lockRemain = lockNumber;

		//调度时间 延迟时间 重复频率
		if(!isDiamondLevel)
		{
			// Diamond levels skip the monster poll. On them, CreateBullet running out of shots
			// reaches LevelClear, which ends the level because isDiamondLevel is set.
			InvokeRepeating("CheckMonsterNum",0.0f,0.1f);
		}

		//设置当前关卡信息
		string[] names = Application.loadedLevelName.Split('_');
		// The scene name must have the form prefix_number. For example, "level_15" splits into
		// "level" and "15" and gives level 15; a name without an underscore or with a non-numeric
		// second part throws here.
		int level = int.Parse(names[1]);
		Common.instance.SetCurLevel(level);
		getScoreLabel = GameObject.Find("getScoreLabel").GetComponent<UILabel>();
		getScoreLabel.text = "0";

		//钻石关不显示积分
		if(isDiamondLevel)
		{
			// Diamond levels show no score, replay or item buttons.
			getScoreLabel.gameObject.SetActive(false);
			scoreProgressBar.gameObject.SetActive(false);
			GameObject.Find("LevelLabel").SetActive(false);
			GameObject.Find("BtnReplay").SetActive(false);
			GameObject.Find("BtnItem1").SetActive(false);
			GameObject.Find("BtnItem2").SetActive(false);
			GameObject.Find("BtnItem3").SetActive(false);
		}
		
		

		// On the first visit to level 5, three units are added to the GetItemCount stock and the
		// flag is set so the gift is given once; later visits remove the TipItem hint instead.
		// Level 15 and level 2 repeat this for the track stock (3 units) and the split stock (5
		// units).
		if(Application.loadedLevelName=="level_5")
		{
			if(Common.instance.GetIsGivenThrowBullet()!=1)
			{
				Common.instance.SetItemCount(Common.instance.GetItemCount()+3);
				Common.instance.SetIsGivenThrowBullet();
			}
			else
			{
				GameObject IntroItem = GameObject.Find("TipItem");
				if(IntroItem!=null)
				{
					Destroy(IntroItem);
				}
			}

			// The tip animation plays on every visit; Update destroys LeadObject at the first
			// mouse release.
			Animator anim = LeadObject.GetComponentInChildren<Animator>();
			anim.Play("tip_lv05");
		}
		if(Application.loadedLevelName=="level_15")
		{
			if(Common.instance.GetIsGivenTrackBullet()!=1)
			{
				Common.instance.SetTrackBulletCount(Common.instance.GetTrackBulletCount()+3);
				Common.instance.SetIsGivenTrackBullet();
			}
			else
			{
				GameObject IntroItem = GameObject.Find("TipItem");
				if(IntroItem!=null)
				{
					Destroy(IntroItem);
				}
			}

			Animator anim = LeadObject.GetComponentInChildren<Animator>();
			anim.Play("tip_lv15");
		}

		if(Application.loadedLevelName=="level_2")
		{
			if(Common.instance.GetIsGivenSplitBullet()!=1)
			{
				Common.instance.SetSplitBulletCount(Common.instance.GetSplitBulletCount()+5);
				Common.instance.SetIsGivenSplitBullet();
			}
			else
			{
				GameObject IntroItem = GameObject.Find("TipItem");
				if(IntroItem!=null)
				{
					Destroy(IntroItem);
				}
			}
			
			Animator anim = LeadObject.GetComponentInChildren<Animator>();
			anim.Play("tip_lv02");
		}

		string[] names2 = Application.loadedLevelName.Split('_');
		int levelIndex = int.Parse(names2[1]);
		// Before the level that grants an item, its button is hidden only while the gift flag is
		// unset and the stock is zero or less. For example, on level 3 with no throw gift yet and
		// no stock, BtnItem1 is hidden; once the level 5 gift sets the flag, the button stays
		// visible on every level.
		if(levelIndex<5)
		{
			if(Common.instance.GetIsGivenThrowBullet()!=1)
			{
				if(Common.instance.GetItemCount()<=0)
				{
					GameObject.Find("BtnItem1").SetActive(false);
				}
			}
		}
		if(levelIndex<15)
		{
			if(Common.instance.GetIsGivenTrackBullet()!=1)
			{
				if(Common.instance.GetTrackBulletCount()<=0)
				{
					GameObject.Find("BtnItem2").SetActive(false);
				}
			}
		}
		if(levelIndex<2)
		{
			if(Common.instance.GetIsGivenSplitBullet()!=1)
			{
				if(Common.instance.GetSplitBulletCount()<=0)
				{
					GameObject.Find("BtnItem3").SetActive(false);
				}
			}
		}
		
		
		//预加载分数
		GameObject scoreObject = (GameObject)Instantiate(Resources.Load("Prefab/scoreObj"));
		// Creating and destroying these once, off-screen at (10,10,0), loads their resources
		// before they are first needed in play.
		scoreObject.transform.position = new Vector3(10,10,0);
		Destroy(scoreObject);

		//怪死亡时的特效预加载，清理场景
		GameObject monsterDieEffect = (GameObject)Instantiate(Resources.Load("Prefab/Particle/ParticleDieOrange"));
		monsterDieEffect.transform.position = new Vector3(10, 10, 0);
		Destroy(monsterDieEffect);
	}
	
	public void Awake()
	{
		// Awake runs before Start, so the stored music-off setting is applied before the first
		// frame.
		if(Common.instance.GetMusicOn()==0)
		{
			Common.instance.TurnOnMusic(false);
		}
	}

	// Update is called once per frame
	void Update ()
	{
		if (Input.GetMouseButtonUp(0))
		{
			// Any left-button release removes the hint object; the null check skips Destroy once
			// it is gone.
			if(LeadObject != null)
			{
				Destroy(LeadObject);
			}
		}

		if (Application.platform == RuntimePlatform.Android)
		{
			if(Input.GetKeyDown(KeyCode.Escape))
			{
				// The back key opens one confirmation window of type 0; isWindowOpen blocks
				// further windows until it is reset.
				if(isWindowOpen)
				{
					return;
				}
				isWindowOpen = true;
				GameObject yesOrNoWindow = (GameObject)Instantiate(Resources.Load("Prefab/UI/pub_YesOrNoWindow"));
				YesOrNoWindowControl yesOrNoWindowControl = yesOrNoWindow.GetComponent<YesOrNoWindowControl>();
				yesOrNoWindowControl.type = 0;
				yesOrNoWindowControl.InitInfo();
			}
		}
	}

	/// <summary>
	/// Runs every 0.1 s on non-diamond levels. Each poll that finds no Monster-tagged object calls
	/// MonsterDie once, so with monsterCount still at 3 and no monsters left, the end sequence
	/// starts on the third empty poll, about 0.2 s after the first.
	/// </summary>
	void CheckMonsterNum()
	{
		if(GameObject.FindGameObjectsWithTag("Monster").Length<=0)
		{
			MonsterDie();
		}
	}

	void MonsterDie()
	{
		// The end sequence starts once the count reaches zero or below, and the poll stops then.
		// Diamond levels go straight to LevelClear. Other levels start clearing bullets at 0.5 s
		// and turning unused shots into points at 0.4 s.
		monsterCount--;

		if(monsterCount<=0)
		{	
			CancelInvoke("CheckMonsterNum");
			if(isDiamondLevel)
			{
				LevelClear();
				return ;
			}
			Invoke("DeleteBullet",0.5f);
			Invoke("AddRemainBulletScore",0.4f);
		}
	}
	/// <summary>
	/// Scores one leftover shot per call and reschedules itself 0.8 s later. Example: mBulletCount
	/// 3 and useBulletCount 1 leave two icons; the counter rises to 2, index 1 (the last icon) is
	/// taken and 500 points are added. The next call takes index 0, and the one after that finds
	/// none left and calls LevelClear. Two leftover shots therefore give 1000 points and reach
	/// LevelClear 1.6 s after the first call.
	/// </summary>
	void AddRemainBulletScore()
	{
		if(mBulletCount-useBulletCount>0)
		{
			useBulletCount++;
			GameObject child = (GameObject)bulletIconArray[mBulletCount-useBulletCount];
			Animator anime = child.GetComponent<Animator>();
			// Unlike in UseBullet, the icon is not destroyed; it plays its animation and is only
			// dropped from the list.
			anime.Play("bulletImg");
			bulletIconArray.RemoveAt(mBulletCount-useBulletCount);
			AddGetPoint(bulletScore);

			BulletIconControl bulletIcon = child.GetComponent<BulletIconControl>();
			bulletIcon.playSound();
			bulletIcon.CalcScore(bulletScore);
			Invoke("AddRemainBulletScore",0.8f);
		}
		else
		{
			LevelClear();
		}
	}
	/// <summary>
	/// Adds points and refreshes the bar, the label and the stars. For example, with totalPoint
	/// 4000 and getPoint 1000 the bar reads 0.25.
	/// </summary>
	void AddGetPoint(int point)
	{
		getPoint  += point;
		float result = (float)getPoint/(float)totalPoint;
		scoreProgressBar.value = result;
		getScoreLabel.text = getPoint.ToString();

		
		LevelScoreProcessControl pc = scoreProgressBar.GetComponent<LevelScoreProcessControl>();

		// Each threshold is tested on its own, so lightStar is called again on every later gain
		// for each star already reached.
		if(getPoint>=star1Score)
		{
			pc.lightStar(1);
		}
		if(getPoint>=star2Score)
		{
			pc.lightStar(2);
		}
		if(getPoint>=star3Score)
		{
			pc.lightStar(3);
		}
	}

	void AddGetDiamond(int diamond)
	{
		getDiamond +=diamond;
	}

	public int GetGetedScore()
	{
		return getPoint;
	}

	ShareControl shareScript;
	
	/// <summary>
	/// Shows the results board and saves progress. Diamond levels return early; other levels pick a
	/// rating from the monsters left and the score, then record life loss or stars and unlocks.
	/// </summary>
	void ShowCalcUI()
	{
		Common.instance.SetGameStatus(defines.MainGameStatus.GameEnd);
		

		if(isDiamondLevel)
		{
			// Collected diamonds are added to the stored total, the scene is marked as played and
			// the count goes into the first label named LabelNum; no stars, lives or unlocks apply
			// here.
			GameObject winBoard = NGUITools.AddChild(uiRoot,(GameObject) Resources.Load("Prefab/UI/winBoardDiamond"));
			UILabel[] labels = winBoard.GetComponentsInChildren<UILabel>();
			Common.instance.setDiamond(Common.instance.getDiamond()+getDiamond);
			Common.instance.SetLevelDiamondPlayed(Application.loadedLevelName,1);
			for(int i=0;i<labels.Length;i++)
			{
				if(labels[i].name=="LabelNum")
				{
					labels[i].text = getDiamond.ToString();
					break;
				}
			}
			return ;
		}
		int starNumber = 0;
		int type = 0;
		
		// type is 2 for a loss, 3 for one or two stars and 4 for three stars. For example, with
		// thresholds 1000/2000/3000 and getPoint 2500, starNumber is 2 and type is 3. Any monster
		// left means a loss, whatever the score.
		if(monsterCount>0)
		{
			type = 2;
		}
		else if(getPoint<star1Score)
		{
			type = 2;
		}
		else if(getPoint<star2Score)
		{
			starNumber = 1;
			type = 3;
		}
		else if(getPoint<star3Score)
		{
			starNumber = 2;
			type = 3;
		}
		else
		{
			starNumber = 3;
			type = 4;
		}

		GameObject clearBoard;
		if(starNumber>0)
		{
			clearBoard = NGUITools.AddChild(uiRoot,(GameObject) Resources.Load("Prefab/UI/LevelClearLayerNew"));
		}
		else
		{
			clearBoard = NGUITools.AddChild(uiRoot,(GameObject) Resources.Load("Prefab/UI/LoseBoard"));
		}

		Animator anim = clearBoard.GetComponentInChildren<Animator>();

		// An object named Share must exist in the scene; the type chosen above is passed to its
		// ShareControl.
		GameObject share = GameObject.Find("Share");
		shareScript = share.GetComponent<ShareControl>();
		shareScript.type = type;
		LevelClearControl lcc = clearBoard.GetComponentInChildren<LevelClearControl>();

		
		// A loss reports a failed level, plays the lose sound and deducts PER_LEVEL_COST_LIFE from
		// the stored lives unless the infinite-life flag is 1.
		if(monsterCount>0)
		{
            Umeng.GA.FailLevel(Application.loadedLevelName);
            lcc.playLoseSound();
			if(Common.instance.GetIsInfiniteLife()!=1)
			{
				Common.instance.setLife(Common.instance.getLife()-defines.PER_LEVEL_COST_LIFE);
			}
		}
		else if(getPoint<star1Score)
		{
            Umeng.GA.FailLevel(Application.loadedLevelName);
            lcc.playLoseSound();
			if(Common.instance.GetIsInfiniteLife()!=1)
			{
				Common.instance.setLife(Common.instance.getLife()-defines.PER_LEVEL_COST_LIFE);
			}
		}
		else if(getPoint<star2Score)
		{
            Umeng.GA.FinishLevel(Application.loadedLevelName);
			anim.Play("winBoard_1star");
			lcc.playWinSound();
			starNumber = 1;
		}
		else if(getPoint<star3Score)
		{
            Umeng.GA.FinishLevel(Application.loadedLevelName);
			anim.Play("winBoard_2star");
			lcc.playWinSound();
			starNumber = 2;
		}
		else
		{
            Umeng.GA.FinishLevel(Application.loadedLevelName);
			anim.Play("winBoard_3star");
			lcc.playThreeStarWinSound();
			starNumber = 3;
		}
		// A win unlocks the next level only if its state is 0, setting it to -1 and flagging the
		// unlock effect; UnlockLevelName, when set, gets state -1 whatever its current state.
		if(starNumber>0)
		{
			string nextLevelName = Common.instance.GetNextLevelName(Application.loadedLevelName);
			if(Common.instance.GetLevelState(nextLevelName)==0)
			{
				Common.instance.SetLevelUnlockEffect(nextLevelName,1);
				Common.instance.SetlevelState(nextLevelName,-1);
			}
			if(UnlockLevelName != string.Empty)
			{
				Common.instance.SetlevelState(UnlockLevelName,-1);
			}
		}
		if(starNumber!=0)
		{
			// The stored star count is only raised or kept: stored 2 with a new 1 stays 2, and
			// stored 2 with a new 3 becomes 3.
			if(starNumber>=Common.instance.GetLevelState(Application.loadedLevelName))
			{
				Common.instance.SetlevelState(Application.loadedLevelName,starNumber);
			}
		}
	}
	/// <summary>
	/// Runs once per levelEnd cycle. When the monsters are gone, or on a diamond level, it deletes
	/// bullets after 0.1 s and shows results after 2.2 s. Otherwise, when the shots ran out with
	/// monsters left, only the add-bullet board from showLevelClear appears, and levelEnd stays
	/// true until addBullet clears it.
	/// </summary>
	void LevelClear()
	{
		if(!levelEnd)
		{
			showLevelClear();
			levelEnd = true;
			if(monsterCount<=0 || isDiamondLevel)
			{
				Invoke("DeleteBullet",0.1f);
				Invoke("ShowCalcUI",2.2f);
			}
		}
	}
	void DeleteBullet()
	{
		GameObject[] bulletObj = GameObject.FindGameObjectsWithTag("Bullet");
		foreach(GameObject obj in bulletObj)
		{
			Destroy(obj);
		}
	}
	void PauseGame()
	{
		pausePanel.SetActive(true);
	}

	bool isUsThrowBullet = false;
	bool isUsTrackBullet = false;
	bool isUsSplitBullet = false;
	/// <summary>
	/// Returns at once while a bullet is in flight. A normal shot spends one shot icon, using the
	/// same index rule as AddRemainBulletScore. An item shot spends one unit of that item's stock
	/// and leaves useBulletCount unchanged, so it costs no shot. The Common track and split flags
	/// tell the fired bullet which kind it is.
	/// </summary>
	void UseBullet()
	{
		if(Common.instance.getBulletFly())
		{
			return;
		}
		if(!isUsThrowBullet && !isUsTrackBullet && !isUsSplitBullet)
		{
			useBulletCount ++;
			GameObject child = (GameObject)bulletIconArray[mBulletCount-useBulletCount];
			Destroy(child);
			bulletIconArray.RemoveAt(mBulletCount-useBulletCount);
			Common.instance.setIsTrack(false);
			Common.instance.setIsSplit(false);
		}
		else if(isUsThrowBullet)
		{

			Common.instance.SetItemCount(Common.instance.GetItemCount()-1);

			Common.instance.setIsSplit(false);
			Common.instance.setIsTrack(false);
            Umeng.GA.Use("ThrowBullet", 1, 3d);
		}
		else if(isUsTrackBullet)
		{
			Common.instance.SetTrackBulletCount(Common.instance.GetTrackBulletCount()-1);

			Common.instance.setIsSplit(false);
			Common.instance.setIsTrack(true);
            Umeng.GA.Use("TrackBullet", 1, 10d);
		}
		else if(isUsSplitBullet)
		{
			Common.instance.SetSplitBulletCount(Common.instance.GetSplitBulletCount()-1);

			Common.instance.setIsTrack(false);
			Common.instance.setIsSplit(true);
            Umeng.GA.Use("SplitBullet", 1, 2d);
		}

		for (int i = 0; i < UseItem.Length; i++) 
		{
			if(UseItem[i]!=null)
			{
				UseItem[i].SetActive(false);
			}
		}

		// Clearing the selection here makes the next CreateBullet destroy all three item tips.
		// bulletFly, set below, stays true until CreateBullet clears it, which blocks UseBullet
		// and the item toggles in between.
		isUsThrowBullet = false;
		isUsTrackBullet = false;
		isUsSplitBullet = false;

		//是否允许发射下一颗子弹
		Common.instance.setBulletFly(true);
	}
	/// <summary>
	/// Loads the next shot. Every load after the first plays the reload animation, since only the
	/// first runs while the status is still GameStart. While shots remain (useBulletCount &lt;
	/// mBulletCount), an inactive bullet is placed under shootPoint and activated after delayTime;
	/// with none left, LevelClear runs 2.0 s later.
	/// </summary>
	void CreateBullet(float delayTime)
	{
		if(Common.instance.GetGameStatus()!=defines.MainGameStatus.GameStart)
		{
			roleAnime.Play("CannonAnm_bullet1");
		}
		Common.instance.SetGameStatus(defines.MainGameStatus.GamePrepare);
		// Tips are removed for every item not currently selected.
		if(!isUsThrowBullet)
		{
			Destroy(throwBulletTip);
		}
		if(!isUsTrackBullet)
		{
			Destroy(trackBulletTip);
		}
		if(!isUsSplitBullet)
		{
			Destroy(splitBulletTip);
		}
		
		// Clearing bulletFly re-enables firing and the item toggles.
		Common.instance.setBulletFly(false);
		if(useBulletCount<mBulletCount)
		{
			GameObject bulletObj = (GameObject)Instantiate(Resources.Load("Prefab/Bullet"));
			bulletObj.transform.position = bulletPositon.transform.position;
			bulletObj.transform.parent = bulletPositon.transform;
			curBullet = bulletObj;
			curBullet.SetActive(false);
			Invoke("SetGameInPlay",delayTime);
		}
		else
		{
			Invoke("LevelClear",2.0f);
		}
	}
	/// <summary>
	/// Shows the loaded bullet and moves the status to GamePlay.
	/// </summary>
	void SetGameInPlay()
	{
		curBullet.SetActive(true);
		Common.instance.SetGameStatus(defines.MainGameStatus.GamePlay);
		Common.instance.setInUIPress(false);
	}
	void openShop()
	{
		NGUITools.AddChild(uiRoot,(GameObject) Resources.Load("Prefab/UI/ShopWindow"));
	}
	/// <summary>
	/// The unlock board is given lockNumber locks, matching the countdown in OpenOneLock.
	/// </summary>
	void openUnlockBoard()
	{
		UnlockBoard = NGUITools.AddChild(uiRoot,(GameObject) Resources.Load("Prefab/UI/UnLockLevelBoard"));
		UnlockBoardControl board = UnlockBoard.GetComponent<UnlockBoardControl>();
		board.addLock(lockNumber);
	}
	void showLevelClear()
	{
		// On non-diamond levels, monsters left or a score below one star opens the add-bullet
		// board instead of the clear board.
		if(monsterCount>0||getPoint<star1Score)
		{
			if(!isDiamondLevel)
			{
				openAddBulletBoard();
				return ;
			}
		}
		UnlockBoard = NGUITools.AddChild(uiRoot,(GameObject) Resources.Load("Prefab/UI/levelClear"));
	}
	/// <summary>
	/// Shows the lose board, then the results after the same 2.2 s delay that LevelClear uses.
	/// </summary>
	void GameLose()
	{
		UnlockBoard = NGUITools.AddChild(uiRoot,(GameObject) Resources.Load("Prefab/UI/levelLose"));
		Invoke("ShowCalcUI",2.2f);
	}
	void openAddBulletBoard()
	{
		// Every Iron-tagged object must carry a Rigidbody2D; each one's velocity is zeroed before
		// more shots are offered.
		GameObject[] ironArr =  GameObject.FindGameObjectsWithTag("Iron");
		if(ironArr!=null)
		{
			foreach(GameObject iron in ironArr)
			{
                iron.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
			}
		}
		NGUITools.AddChild(uiRoot,(GameObject) Resources.Load("Prefab/UI/EnsureWindow"));
	}

	/// <summary>
	/// Adds one shot. If the level had ended, it also loads a new bullet after 0.2 s and clears
	/// levelEnd so that LevelClear can run again.
	/// </summary>
	void addBullet()
	{
		addBulletPic();
		mBulletCount++;

		if(levelEnd)
		{
			CreateBullet(0.2f);
			levelEnd = false;
		}
	}
	void addBulletPic()
	{
		GameObject childBullet = (GameObject) Instantiate(Resources.Load("Prefab/UI/bulletImg"));
		childBullet.transform.parent = bulletBar.transform;
		// x is taken before mBulletCount is incremented: the first three icons sit at -115, -78
		// and -41.
		childBullet.transform.localPosition = new Vector2(-115+(mBulletCount*37),0);
		childBullet.transform.localScale = new Vector3(1,1,1);
		bulletIconArray.Add(childBullet);
	}

	void OpenOneLock()
	{
		// The integer overload of Random.Range excludes its maximum, so number falls in
		// 0..lockNumber-1 and each call unlocks with a chance of 1 in lockNumber.
		int number = Random.Range(0,lockNumber);
		if(number==0)
		{
			Destroy(UnlockBoard);
			DestroyAllDiamond();
			Common.instance.SetLevelLock(Application.loadedLevelName,0);
			GameObject effect = (GameObject)Instantiate(Resources.Load("Prefab/UI/unlockEffects"));
			effect.transform.parent = GameObject.Find("Panel").transform;
			effect.transform.position = GameObject.Find("Panel").transform.position;
			effect.transform.localScale = new Vector3(1,1,1);
		}
		lockRemain --;
		// lockRemain makes the lockNumber-th call unlock even without a lucky draw; with
		// lockNumber 6, the sixth call always unlocks. number != 0 keeps both branches from
		// running in the same call.
		if(lockRemain<=0 && number!=0)
		{
			Destroy(UnlockBoard);
			DestroyAllDiamond();
			Common.instance.SetLevelLock(Application.loadedLevelName,0);
			GameObject effect = (GameObject)Instantiate(Resources.Load("Prefab/UI/unlockEffects"));
			effect.transform.parent = GameObject.Find("Panel").transform;
			effect.transform.position = GameObject.Find("Panel").transform.position;
			effect.transform.localScale = new Vector3(1,1,1);
		}
	}
    //销毁场景中的所有钻石
	void DestroyAllDiamond()
	{
		GameObject[] diamondArr = GameObject.FindGameObjectsWithTag("RewardDiamond");
		foreach(GameObject diamond in diamondArr)
		{
			Destroy(diamond);
		}
	}

	void backSelectLevel()
	{
		Application.LoadLevel("LevelSelectScene");
	}

	GameObject throwBulletTip;
	/// <summary>
	/// A toggle. A second press restores a normal bullet, and a first press with stock loads the
	/// throw bullet; either way the bullet is hidden and re-armed after 1 s. Stock is only checked
	/// here and is spent in UseBullet when the shot is fired.
	/// </summary>
	void UseThrowBullet()
	{

		// Item toggles are ignored with no shots left or while a bullet is in flight.
		if(useBulletCount>=mBulletCount)
		{
			return ;
		}
		if(Common.instance.getBulletFly())
		{
			return;
		}
		Common.instance.setInUIPress(false);
		if(isUsThrowBullet)
		{
			isUsThrowBullet = false;
			if(Common.instance.GetGameStatus()!=defines.MainGameStatus.GameStart)
			{
				roleAnime.Play("CannonAnm_bullet1");
			}
			Common.instance.SetGameStatus(defines.MainGameStatus.GamePrepare);
			BulletControl curBulletScript = curBullet.GetComponent<BulletControl>();
			curBulletScript.SetNormalBullet();
			curBullet.SetActive(false);
			Invoke("SetGameInPlay",1);

			Destroy(throwBulletTip);

			for (int i = 0; i < UseItem.Length; i++) 
			{
				if(UseItem[i]!=null)
				{
					UseItem[i].SetActive(false);
				}
			}
		}
		else
		{
			if(Common.instance.GetItemCount()>0)
			{
				if(Common.instance.GetGameStatus()!=defines.MainGameStatus.GameStart)
				{
					roleAnime.Play("CannonAnm_bullet4");
				}
				Common.instance.SetGameStatus(defines.MainGameStatus.GamePrepare);
				BulletControl curBulletScript = curBullet.GetComponent<BulletControl>();
				curBulletScript.SetThrowBullet();
				Invoke("SetGameInPlay",1);
				curBullet.SetActive(false);
				// The three selection flags are kept exclusive, so UseBullet charges only one
				// item's stock.
				isUsThrowBullet = true;
				isUsSplitBullet = false;
				isUsTrackBullet = false;
				Destroy(throwBulletTip);

				throwBulletTip = NGUITools.AddChild(uiRoot,(GameObject) Resources.Load("Prefab/UI/ItemTip"));
				UILabel label = throwBulletTip.GetComponentInChildren<UILabel>();
				label.text = "穿透弹：穿透普通阻挡，不耗子弹，更易三星";
				throwBulletTip.transform.localPosition = new Vector2(0,200);
				if(trackBulletTip!=null)
				{
					Destroy(trackBulletTip);
				}
				else if(splitBulletTip!=null)
				{
					Destroy(splitBulletTip);
				}

				// Only UseItem[1] is shown for this item; the track item uses index 0 and the
				// split item index 2.
				for (int i = 0; i < UseItem.Length; i++) 
				{
					if(UseItem[i]!=null)
					{
						UseItem[i].SetActive(false);
					}
					if(i==1)
					{
						UseItem[1].SetActive(true);
					}
				}
			}
			else
			{
				// With no stock, a purchase window opens and isWindowOpen is set so that the
				// Android back key opens nothing over it.
				isWindowOpen = true;
				GameObject EnsureWindow = NGUITools.AddChild(uiRoot,(GameObject) Resources.Load("Prefab/UI/pub_EnsureWindow"));
				EndureWindowControl EndureWindow = EnsureWindow.GetComponentInChildren<EndureWindowControl>();
				EndureWindow.type = defines.EndureWindowType.EndureWindow_BuyItem;
			}
		}
	}
	GameObject trackBulletTip;
	/// <summary>
	/// Same flow as UseThrowBullet, using the track stock, the bullet3 cannon animation and marker
	/// UseItem[0].
	/// </summary>
	void UseTrackBullet()
	{

		if(useBulletCount>=mBulletCount)
		{
			return ;
		}
		if(Common.instance.getBulletFly())
		{
			return;
		}
		Common.instance.setInUIPress(false);
		if(isUsTrackBullet)
		{
			isUsTrackBullet = false;
			if(Common.instance.GetGameStatus()!=defines.MainGameStatus.GameStart)
			{
				roleAnime.Play("CannonAnm_bullet1");
			}
			Common.instance.SetGameStatus(defines.MainGameStatus.GamePrepare);
			BulletControl curBulletScript = curBullet.GetComponent<BulletControl>();
			curBulletScript.SetNormalBullet();
			curBullet.SetActive(false);
			Invoke("SetGameInPlay",1);
			Destroy(trackBulletTip);

			for (int i = 0; i < UseItem.Length; i++) 
			{
				if(UseItem[i]!=null)
				{
					UseItem[i].SetActive(false);
				}
			}
		}
		else
		{
			if(Common.instance.GetTrackBulletCount()>0)
			{
				if(Common.instance.GetGameStatus()!=defines.MainGameStatus.GameStart)
				{
					roleAnime.Play("CannonAnm_bullet3");
				}
				Common.instance.SetGameStatus(defines.MainGameStatus.GamePrepare);
				BulletControl curBulletScript = curBullet.GetComponent<BulletControl>();
				curBulletScript.SetTrackBullet();
				Invoke("SetGameInPlay",1);
				curBullet.SetActive(false);
				isUsThrowBullet = false;
				isUsSplitBullet = false;
				isUsTrackBullet = true;
				Destroy(trackBulletTip);

				trackBulletTip = NGUITools.AddChild(uiRoot,(GameObject) Resources.Load("Prefab/UI/ItemTip"));
				UILabel label = trackBulletTip.GetComponentInChildren<UILabel>();
				label.text = "追踪弹：追踪敌人，强力轰炸，更易三星";
				trackBulletTip.transform.localPosition = new Vector2(0,200);
				if(throwBulletTip!=null)
				{
					Destroy(throwBulletTip);
				}
				else if(splitBulletTip!=null)
				{
					Destroy(splitBulletTip);
				}

				for (int i = 0; i < UseItem.Length; i++) 
				{
					if(UseItem[i]!=null)
					{
						UseItem[i].SetActive(false);
					}
					if(i==0)
					{
						UseItem[0].SetActive(true);
					}
				}
			}
			else
			{
				isWindowOpen = true;
				GameObject EnsureWindow = NGUITools.AddChild(uiRoot,(GameObject) Resources.Load("Prefab/UI/pub_EnsureWindow"));
				EndureWindowControl EndureWindow = EnsureWindow.GetComponentInChildren<EndureWindowControl>();
				EndureWindow.type = defines.EndureWindowType.EndureWindow_BuyTrackBullet;
			}
		}
	}
	GameObject splitBulletTip;
	/// <summary>
	/// Same flow as UseThrowBullet, using the split stock, the bullet2 cannon animation and marker
	/// UseItem[2].
	/// </summary>
	void UseSplitBullet()
	{

		if(useBulletCount>=mBulletCount)
		{
			return ;
		}
		if(Common.instance.getBulletFly())
		{
			return;
		}
		Common.instance.setInUIPress(false);
		if(isUsSplitBullet)
		{
			isUsSplitBullet = false;
			if(Common.instance.GetGameStatus()!=defines.MainGameStatus.GameStart)
			{
				roleAnime.Play("CannonAnm_bullet1");
			}
			Common.instance.SetGameStatus(defines.MainGameStatus.GamePrepare);
			BulletControl curBulletScript = curBullet.GetComponent<BulletControl>();
			curBulletScript.SetNormalBullet();
			curBullet.SetActive(false);
			Invoke("SetGameInPlay",1);
			Destroy(splitBulletTip);

			for (int i = 0; i < UseItem.Length; i++) 
			{
				if(UseItem[i]!=null)
				{
					UseItem[i].SetActive(false);
				}
			}
		}
		else
		{
			if(Common.instance.GetSplitBulletCount()>0)
			{
				if(Common.instance.GetGameStatus()!=defines.MainGameStatus.GameStart)
				{
					roleAnime.Play("CannonAnm_bullet2");
				}
				Common.instance.SetGameStatus(defines.MainGameStatus.GamePrepare);
				BulletControl curBulletScript = curBullet.GetComponent<BulletControl>();
				curBulletScript.SetSplitBullet();
				Invoke("SetGameInPlay",1);
				curBullet.SetActive(false);
				isUsThrowBullet = false;
				isUsSplitBullet = true;
				isUsTrackBullet = false;
				Destroy(splitBulletTip);
				
				splitBulletTip = NGUITools.AddChild(uiRoot,(GameObject) Resources.Load("Prefab/UI/ItemTip"));
				UILabel label = splitBulletTip.GetComponentInChildren<UILabel>();
				label.text = "分裂弹：360度无缝隙轰杀敌人，更易三星";
				splitBulletTip.transform.localPosition = new Vector2(0,200);
				if(throwBulletTip!=null)
				{
					Destroy(throwBulletTip);
				}
				else if(trackBulletTip!=null)
				{
					Destroy(trackBulletTip);
				}

				for (int i = 0; i < UseItem.Length; i++) 
				{
					if(UseItem[i]!=null)
					{
						UseItem[i].SetActive(false);
					}
					if(i==2)
					{
						UseItem[2].SetActive(true);
					}
				}
			}
			else
			{

				isWindowOpen = true;
				GameObject EnsureWindow = NGUITools.AddChild(uiRoot,(GameObject) Resources.Load("Prefab/UI/pub_EnsureWindow"));
				EndureWindowControl EndureWindow = EnsureWindow.GetComponentInChildren<EndureWindowControl>();
				EndureWindow.type = defines.EndureWindowType.EndureWindow_BuySplitBullet;
			}
		}
	}
}
