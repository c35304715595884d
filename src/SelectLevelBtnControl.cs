/*
 * Drives one level button on the level-select map. Start reads the saved state of level_<level>
 * and shows stars, a lock or a perfect marker. ButtonClick decides whether the level may start:
 * locked levels, world locks and spent diamond levels only show feedback. Otherwise the lives are
 * checked, the level is recorded in Common.instance and its scene is loaded.
 */
using UnityEngine;

public class SelectLevelBtnControl :MonoBehaviour {

	//button world level
	public int world;
	public int level;
	
	//button 
	public UILabel btnLabel;
	public UISprite btnLock;
	public GameObject btnBack;
	public GameObject starContainor;
	public GameObject star1;
	public GameObject star2;
	public GameObject star3;
	public GameObject btnPerfect;
	public bool isDiamondLevel; //是否是钻石关卡
	public GameObject diamondObject; //钻石对象
	//level state need get from local config
	int levelState = 0;
	string levelName;
	private bool worldLock = false;

	// Use this for initialization
	void Start () {

		levelName = "level_" + level;
		levelState = Common.instance.GetLevelState(levelName);
		// A diamond level that has already been played is forced to state 0, so the button draws
		// as locked, and its diamond object is removed.
		if (Common.instance.GetLevelDiamondPlayed(levelName) ==1) //钻石已经被挖过
		{
			levelState = 0;
			Object.Destroy(diamondObject);
		}

		UIEventListener.Get(this.gameObject).onClick = this.ButtonClick;

		//set level label
		btnLabel.text = level.ToString();

        // -1 marks the first level as open with no stars. showGetStar ignores this value, and
        // ButtonClick treats any state other than 0 as unlocked.
        if (level == 1) //first level is always open
        {
            if (levelState == 0)
            {
                levelState = -1;
            }
        }
			
		showGetStar();
        if (levelState == 3)
            btnPerfect.SetActive(true);
	}

	void ButtonClick( GameObject button) {
		//钻石关
		if (isDiamondLevel) 
		{
			if (Common.instance.GetLevelDiamondPlayed(levelName) ==1) //钻石已经被挖光
			{
				GameObject infoWindow = NGUITools.AddChild(GameObject.Find("Panel"), (GameObject)Resources.Load("Prefab/UI/pub_InfoWindow"));
				UILabel infoText = infoWindow.GetComponentInChildren<UILabel>();
				infoText.text = "钻石已被挖空。";
				return;
			}
			// A diamond level still at state 0 shows a message saying how to open it, instead of
			// playing the lock animation.
			if(levelState == 0)
			{
				GameObject infoWindow = NGUITools.AddChild(GameObject.Find("Panel"), (GameObject)Resources.Load("Prefab/UI/pub_InfoWindow"));
				UILabel infoText = infoWindow.GetComponentInChildren<UILabel>();
				infoText.text = "通关本幕，可开启钻石奖励关。";
				return;
			}
		}
		
		//point to world lock 
		if (Common.instance.GetLevelWorldLock(level))
			worldLock = true;
		else
			worldLock = false;
			
		Animator animator = GetComponentInChildren<Animator>();
		// A world lock blocks normal levels only; diamond levels pass it.
		if (levelState == 0 || (worldLock && !isDiamondLevel)) {
			//lock level or world lock
			animator.Play("ls_Btnlock");

		}else {
			// A life is needed unless infinite life is on. With none left, the buy window opens
			// and nothing is saved.
			if (Common.instance.GetIsInfiniteLife() != 1 && Common.instance.getLife() < 1) {
				//you have no life,show buy life box
				NGUITools.AddChild(GameObject.Find("Panel"), (GameObject)Resources.Load("Prefab/UI/EnsureKeyWindow"));		
				return;
			}
			
			Debug.Log("NGUI button name :" + levelName);
			// The level is marked with SetLevelLock and the current world is stored before
			// loading. StartLevel first runs after 0.6 seconds and then repeats every second until
			// the scene change removes this object.
			Common.instance.SetLevelLock(levelName,1);
			Common.instance.SetCurWorld(world);
			InvokeRepeating("StartLevel",0.6f,1);
		}
			
	}

	void StartLevel()
	{
        Umeng.GA.StartLevel (levelName);

		Application.LoadLevel(levelName);

	}


	// Update is called once per frame
	void Update () {
	}

	void lockLevel(){
		btnLock.gameObject.SetActive(true);
		btnLabel.gameObject.SetActive(false);
		UISprite sprite = btnBack.GetComponent<UISprite>();
		sprite.enabled = false;
		starContainor.SetActive(false);
	}

	/// <summary>
	/// State 0 draws the lock, and states 1 to 3 turn on that many stars. Any other value, such as
	/// -1, leaves the default look.
	/// </summary>
	void showGetStar(){

		switch (levelState) {

		case 0:
			lockLevel();
			break;
		case 1:
			star1.SetActive (true);
			break;
		case 2:
			star1.SetActive (true);
			star2.SetActive (true);
			break;
		case 3:
			star1.SetActive (true);
			star2.SetActive (true);
			star3.SetActive (true);
			break;
		default:
			break;
		}
	}
}
