/*
 * Turns a click on an NGUI button into one game action, chosen by the integer buttonType set on
 * each prefab. The actions open confirmation, shop, info or sign windows, load scenes (mostly
 * after a 0.6 s Invoke), forward bullet use to the main camera with SendMessage, or start a
 * world-unlock purchase. Start hooks both click and press on the button object, and both handlers
 * write Common's UI-press flag. GameControl.isWindowOpen and Common's shop-open flag stop a second
 * window from opening. UnlockWorld buttons store the pending purchase in Common, and
 * UnclockWorldSuccess unlocks the worlds and logs the payment.
 */
using System.Collections.Generic;
using LitJson;
using System;
using UnityEngine;


/// <summary>
/// 所有按钮的动作逻辑处理
/// </summary>
public class ButtonControl : MonoBehaviour {

    /// <summary>
    /// The object whose NGUI click and press events Start routes to ButtonClick and ButtonPress.
    /// </summary>
    public GameObject button;



    //enum值要跟预制体的buttonType一一对应
    enum ButtonType
    {
        /// <summary>
        /// Values count up from zero in declaration order. Inserting or reordering a member shifts
        /// every later value and changes what existing prefab buttonType integers mean.
        /// </summary>
        ReplayBtn,
        HomeBtn,
        NextBtn,
        StartGameBtn,
        SoundBtn,
        ReturnStart,
        AddBullet,
        ShopLife,
        ShopDiamond,
        CloseObj,
        UnlockWorld,
        UnlockWorldAll,
        UseThrowBullet,
        Announcement,
        AnnouncementBuy,
        EndReplayBtn,
        EndHome,
        CloseAddBullet,
        DiamondLevelHome,
        EndLoseReplayBtn,
        UseTrackBullet,
        UseSplitBullet,
        DaySign,
        GoShop,
        CloseAndBackHome,
    };

    /// <summary>
    /// ButtonClick casts this to ButtonType. A value with no matching member goes to the default
    /// case and does nothing beyond setting the press flag.
    /// </summary>
    public int buttonType;

    /// <summary>
    /// Besides the CloseObj button, it is also destroyed by AnnouncementBuy, CloseAddBullet, GoShop
    /// and both branches of UnclockWorldSuccess.
    /// </summary>
    public GameObject closeObj;     //关闭窗口对象

    string orderId;
    Dictionary<string, string> mProductionInfo = new Dictionary<string, string>();
    
    // Use this for initialization
    public void Awake()
    {

        //记录上次音乐开关状态
        if (Common.instance.GetMusicOn() == 0)
        {
            // Every ButtonControl runs this on Awake, so a stored off setting is applied again
            // whenever a scene containing buttons loads.
            Common.instance.TurnOnMusic(false);

        }

    }
	void Start () {

        // Assignment with = replaces any handler already on the listener instead of adding to it,
        // so only this component receives the button's clicks and presses.
        UIEventListener.Get(button).onClick = ButtonClick;
        UIEventListener.Get(button).onPress = ButtonPress;
	}

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Copies the touch state into Common: true while the button is held down, false on release.
    /// </summary>
    void ButtonPress(GameObject button, bool isPress)
    {
        if (isPress)
        {
            Common.instance.setInUIPress(true);
        }
        else
        {
            Common.instance.setInUIPress(false);

        }
    }

    /// <summary>
    /// 按钮事件响应
    /// </summary>
    /// <param name="button">Button.</param>
    void ButtonClick(GameObject button)
    {
        // The flag is set before the switch. Only ReplayBtn, HomeBtn and the three Use*Bullet
        // cases clear it again, and only on their main path; every other case and every early
        // return leaves it set.
        Common.instance.setInUIPress(true);
        Debug.Log("NGUI button name :" + buttonType);
        switch ((ButtonType)buttonType)
        {
            case ButtonType.ReplayBtn:
                // The confirmation window is blocked while another window is open or after the
                // game has ended. It then opens with isWindowOpen set so a second press is
                // rejected.
                if (GameControl.isWindowOpen || Common.instance.GetGameStatus() == defines.MainGameStatus.GameEnd)
                {
                    return;
                }
                else
                {
                    GameControl.isWindowOpen = true;
                    GameObject yesOrNoWindow = (GameObject)Instantiate(Resources.Load("Prefab/UI/pub_ReplayWindow"));
                    YesOrNoWindowControl YesOrNoWindowCon = yesOrNoWindow.GetComponent<YesOrNoWindowControl>();
                    // Type 1 goes with the replay prefab. HomeBtn below uses the same flow with a
                    // different prefab and type 0.
                    YesOrNoWindowCon.type = 1;
                    YesOrNoWindowCon.InitInfo();

                    Common.instance.setInUIPress(false);
                }
                break;
            case ButtonType.HomeBtn:
                if (GameControl.isWindowOpen || Common.instance.GetGameStatus() == defines.MainGameStatus.GameEnd)
                {
                    return;
                }
                else
                {
                    GameControl.isWindowOpen = true;
                    GameObject yesOrNoWindow = (GameObject)Instantiate(Resources.Load("Prefab/UI/pub_YesOrNoWindow"));
                    YesOrNoWindowControl YesOrNoWindowCon = yesOrNoWindow.GetComponent<YesOrNoWindowControl>();
                    YesOrNoWindowCon.type = 0;
                    YesOrNoWindowCon.InitInfo();
                    Common.instance.setInUIPress(false);
                }
                break;
            case ButtonType.EndHome:
                // Invoke finds the method by its name string, so renaming backSelectLevel without
                // changing this text stops the delayed scene load.
                Invoke("backSelectLevel", 0.6F);
                break;
            case ButtonType.NextBtn:
                // The next level is unlocked at once. Only the return to level select waits 0.6 s.
                Nextlevel();
                Invoke("backSelectLevel", 0.6F);
                break;
            case ButtonType.StartGameBtn:
                Invoke("GameStart", 0.6F);
                break;
            case ButtonType.SoundBtn:
                UIButton uiButton = button.GetComponent<UIButton>();
                uiButton.normalSprite = "btyinyue_close";
                break;
            case ButtonType.ReturnStart:
                Invoke("ReturnStart", 0.6F);
                break;
            case ButtonType.AddBullet:
                // SendMessage goes to the object named "Main Camera". With Unity's default options
                // it logs an error if no component there has openAddBulletBoard.
                GameObject.Find("Main Camera").SendMessage("openAddBulletBoard");
                break;
            case ButtonType.ShopLife:
                // Setting the shop-open flag here blocks every later shop button until something
                // clears it. This case parents the shop under "Panel" and keeps its default page.
                if (Common.instance.getShopOpen())
                {
                    return;
                }
                else
                {
                    NGUITools.AddChild(GameObject.Find("Panel"), (GameObject)Resources.Load("Prefab/UI/ShopWindow"));

                    Common.instance.setShopOpen(true);
                    Umeng.Analytics.Event("EnterShop","life");
                }
                break;
            case ButtonType.ShopDiamond:
                if (Common.instance.getShopOpen())
                {
                    return;
                }
                else
                {
                    // Unlike ShopLife, this case parents the shop under "UI Root" and switches it
                    // to page 1.
                    GameObject shopWindow = NGUITools.AddChild(GameObject.Find("UI Root"), (GameObject)Resources.Load("Prefab/UI/ShopWindow"));
                    ShopUIControl shopControl = shopWindow.GetComponent<ShopUIControl>();
                    shopControl.ChangePage(1);

                    Common.instance.setShopOpen(true);

                    Umeng.Analytics.Event("EnterShop","diamond");
                }

                break;
            case ButtonType.CloseObj:
                Destroy(closeObj);
                break;
            case ButtonType.UnlockWorld:
                // CARRY_ID 1 grants the unlock at once with no billing. CARRY_ID 5 only shows a
                // payment-failed info window. Any other value starts billing with code "004" and
                // records this object and the pay type in Common for the pending purchase.
                if (defines.CARRY_ID == 1)
                {
                    UnclockWorldSuccess(false);
                }
                else if (defines.CARRY_ID == 5)
                {
                    GameObject infoBox = NGUITools.AddChild(GameObject.Find("Panel"), (GameObject)Resources.Load("Prefab/UI/pub_InfoWindow"));
                    UILabel infoLabel = infoBox.GetComponentInChildren<UILabel>();
                    infoLabel.text = "支付失败，缺少SIM卡";
                }
                else
                {
                    Common.instance.DoBilling("004");
                    Common.instance.payItemObj = this.gameObject;

                    Common.instance.payType = defines.PayType.unclockOneWorld;
                }

                break;
            // Same three-way split as UnlockWorld, using billing code "005" and the unlock-all pay
            // type.
            case ButtonType.UnlockWorldAll:
                if (defines.CARRY_ID == 1)
                {
                    UnclockWorldSuccess(true);


                }
                else if (defines.CARRY_ID == 5)
                {
                    GameObject infoBox = NGUITools.AddChild(GameObject.Find("Panel"), (GameObject)Resources.Load("Prefab/UI/pub_InfoWindow"));
                    UILabel infoLabel = infoBox.GetComponentInChildren<UILabel>();
                    infoLabel.text = "支付失败，缺少SIM卡";
                }
                else
                {
                    Common.instance.DoBilling("005");
                    Common.instance.payItemObj = this.gameObject;
                    Common.instance.payType = defines.PayType.unclockAllWorld;
                }
                break;
            case ButtonType.UseThrowBullet:
                // Ignored once the game has ended. Otherwise the press flag is cleared before the
                // camera is told to fire.
                if (Common.instance.GetGameStatus() == defines.MainGameStatus.GameEnd)
                {
                    return;
                }
                Common.instance.setInUIPress(false);
                GameObject.Find("Main Camera").SendMessage("UseThrowBullet");
                break;
            case ButtonType.Announcement:
                NGUITools.AddChild(GameObject.Find("Panel"), (GameObject)Resources.Load("Prefab/UI/Announcement"));
                break;
            case ButtonType.AnnouncementBuy:
                // Opens the shop without checking the shop-open flag, then removes the
                // announcement window.
                NGUITools.AddChild(GameObject.Find("Panel"), (GameObject)Resources.Load("Prefab/UI/ShopWindow"));
                Common.instance.setShopOpen(true);
                Destroy(closeObj);
                break;
            case ButtonType.EndReplayBtn:

                // Example: with 1 life and a cost of 1, life drops to 0 and the current scene
                // reloads. The next press then reaches the infinite-life check, which reloads for
                // free when the flag is 1 and otherwise shows the out-of-stamina message.
                if (Common.instance.getLife() >= 1)
                {
                    Common.instance.setLife(Common.instance.getLife() - defines.PER_LEVEL_COST_LIFE);
                    Application.LoadLevel(Application.loadedLevelName);
                }
                else
                {
                    if (Common.instance.GetIsInfiniteLife() == 1)
                    {
                        Application.LoadLevel(Application.loadedLevelName);
                    }
                    else
                    {
                        GameObject lifeBox = NGUITools.AddChild(GameObject.Find("Panel"), (GameObject)Resources.Load("Prefab/UI/pub_InfoWindow"));
                        UILabel infoLabel = lifeBox.GetComponentInChildren<UILabel>();
                        infoLabel.text = "体力不足!";
                    }
                }


                break;
            case ButtonType.EndLoseReplayBtn:

                //去除体力直接继续，现在不逼大家买体力了...
                Application.LoadLevel(Application.loadedLevelName);

                break;
            case ButtonType.CloseAddBullet:
                // The camera is told the game is lost before the add-bullet board is destroyed.
                GameObject.Find("Main Camera").SendMessage("GameLose");
                Destroy(closeObj);
                break;
            case ButtonType.DiamondLevelHome:
                Invoke("backSelectLevel", 0.6F);
                // The level's state is reset to 0 at once, 0.6 s before the scene changes.
                Common.instance.SetlevelState(Application.loadedLevelName, 0);
                break;
            case ButtonType.UseTrackBullet:
                if (Common.instance.GetGameStatus() == defines.MainGameStatus.GameEnd)
                {
                    return;
                }
                Common.instance.setInUIPress(false);
                GameObject.Find("Main Camera").SendMessage("UseTrackBullet");
                break;
            case ButtonType.UseSplitBullet:
                if (Common.instance.GetGameStatus() == defines.MainGameStatus.GameEnd)
                {
                    return;
                }
                Common.instance.setInUIPress(false);
                GameObject.Find("Main Camera").SendMessage("UseSplitBullet");
                break;
            case ButtonType.DaySign:
                NGUITools.AddChild(GameObject.Find("Panel"), (GameObject)Resources.Load("Prefab/UI/SignWindow"));
                break;
            case ButtonType.GoShop:
                if (Common.instance.getShopOpen())
                {
                    return;
                }
                GameObject shopStoreWindow = NGUITools.AddChild(GameObject.Find("Panel"), (GameObject)Resources.Load("Prefab/UI/ShopWindow"));
                ShopUIControl shopStoreControl = shopStoreWindow.GetComponent<ShopUIControl>();
                shopStoreControl.ChangePage(2);
                Common.instance.setShopOpen(true);

                Destroy(closeObj);

                Umeng.Analytics.Event("EnterShop","shop");
                break;
            case ButtonType.CloseAndBackHome:
                // Loads level select at once, with no delay.
                Application.LoadLevel("LevelSelectScene");
                break;
            default:
                break;
        }

    }

    void Onclick()
    {
        Application.LoadLevel("LevelSelectScene");
    }
    void GameStart()
    {
        Application.LoadLevel("LevelSelectScene");
    }

    void backSelectLevel()
    {
        Application.LoadLevel("LevelSelectScene");
    }

    void Replay()
    {
        Application.LoadLevel(Application.loadedLevel);
    }

    /// <summary>
    /// Sets the lock value of the level that Common says follows the current scene to 1. It loads
    /// nothing itself; NextBtn handles the scene change.
    /// </summary>
    void Nextlevel()
    {
        string lastlevelname = Application.loadedLevelName;

        string nextLevelName = Common.instance.GetNextLevelName(lastlevelname);

        Common.instance.SetLevelLock(nextLevelName, 1);
    }

    void ReturnStart()
    {
        Application.LoadLevel("start");
    }

    void ShowVideoAd()
    {


    }



    /// <summary>
    /// isAll selects between unlocking the single world Common recorded and unlocking every world.
    /// Both paths close closeObj and log the payment. CARRY_ID 1 calls this directly from
    /// ButtonClick.
    /// </summary>
    public void UnclockWorldSuccess(Boolean isAll)
    {
        if (!isAll)
        {
            // An id of 0 or less skips the unlock, but the window is still destroyed and the
            // payment is still logged.
            int buyWorldId = Common.instance.GetBuyWorldId();
            if (buyWorldId > 0)
            {
                GameObject world = GameObject.Find("worldlock" + buyWorldId.ToString());
                WorldLockControl wlc = world.GetComponent<WorldLockControl>();
                wlc.unLockWorld();
            }

            Destroy(closeObj);

            Umeng.Analytics.Event("PayForWorld", "5");
            //统计解锁单区付费数据
            if (defines.CARRY_ID == 2)
            {
                // CARRY_ID 2, 3 and 4 each log the same amount under a different PaySource. Any
                // other id sends only the Analytics event.
                Umeng.GA.Pay(5F, Umeng.GA.PaySource.联通, "SingleWorld", 1, 5F);
            }
            else if (defines.CARRY_ID == 3)
            {
                Umeng.GA.Pay(5F, Umeng.GA.PaySource.电信, "SingleWorld", 1, 5F);
            }
            else if (defines.CARRY_ID == 4)
            {
                Umeng.GA.Pay(5F, Umeng.GA.PaySource.移动, "SingleWorld", 1, 5F);
            }
            
        }
        else
        {
            // Starts at 2, so world 1 is never touched. Missing lock objects are skipped. Example:
            // with MAX_WORLD 4, worldlock2 to worldlock4 are searched.
            for (int i = 2; i <= defines.MAX_WORLD; i++)
            {
                GameObject world = GameObject.Find("worldlock" + i.ToString());
                if (world != null)
                {
                    WorldLockControl wlc = world.GetComponent<WorldLockControl>();
                    wlc.unLockWorld();
                }
            }
            Destroy(closeObj);

            Umeng.Analytics.Event("PayForWorld", "10");
            if (defines.CARRY_ID == 2)
            {
                Umeng.GA.Pay(10F, Umeng.GA.PaySource.联通, "WholeWorld", 1, 10F);
            }
            else if (defines.CARRY_ID == 3)
            {
                Umeng.GA.Pay(10F, Umeng.GA.PaySource.电信, "WholeWorld", 1, 10F);
            }
            else if (defines.CARRY_ID == 4)
            {
                Umeng.GA.Pay(10F, Umeng.GA.PaySource.移动, "WholeWorld", 1, 10F);
            }


        }

    }

}
