/*
 * Runs a diamond-priced purchase window for one of three bullet items. Start uses type to choose
 * the icon, the pack size (kept in static addNum) and the description, then shows both the size
 * and a price of 10 on labels. On click, those label texts are parsed back. If Common has enough
 * diamonds, the pack is added to the matching counter, the price is deducted, a success window
 * appears, the main camera is told to use that bullet and shopWindow is destroyed; otherwise a
 * not-enough-diamonds window appears. The press flag is forced on every frame while the window
 * exists, and OnDestroy clears it together with isWindowOpen.
 */
using UnityEngine;

public class EndureWindowControl : MonoBehaviour
{

    public defines.EndureWindowType type;

    public UILabel costDiaNum;

    public UILabel bulletNum;

    public UILabel decLabel;

    public UISprite BulletIcon;

    int buyNum;

    /// <summary>
    /// Static, so all instances share one value and the last Start to run sets it. A type with no
    /// matching case keeps whatever an earlier window left, or 0.
    /// </summary>
    public static int addNum;

    /// <summary>
    /// Destroyed only after a successful purchase. A failed purchase leaves the window open.
    /// </summary>
    public GameObject shopWindow;

    // Use this for initialization
    void Start()
    {
        switch (type)
        {
            case defines.EndureWindowType.EndureWindow_BuyItem:

                BulletIcon.spriteName = "item02";

                addNum = 3;
                decLabel.text = "每组3个";
                break;

            case defines.EndureWindowType.EndureWindow_BuySplitBullet:

                BulletIcon.spriteName = "item03";

                addNum = 5;
                decLabel.text = "每组5个";
                break;

            case defines.EndureWindowType.EndureWindow_BuyTrackBullet:
                BulletIcon.spriteName = "item01";

                addNum = 1;
                decLabel.text = "每组1个";
                break;
            default:
                break;
        }

        // From here on, the label texts are the values the purchase uses: ButtonClick reads both
        // numbers back with int.Parse.
        bulletNum.text = addNum.ToString();
        // Every type costs the same. Example: 25 diamonds become 15 after one purchase. Exactly 10
        // still passes the >= check and leaves 0.
        costDiaNum.text = "10"; //设置价格



        UIEventListener.Get(this.gameObject).onClick = ButtonClick;
    }

    // Update is called once per frame
    void Update()
    {
        // Forced on every frame, so a clear made anywhere else lasts only until the next frame
        // while this window exists.
        Common.instance.setInUIPress(true);
    }

    /// <summary>
    /// Releases the flags that Update keeps forcing, whatever way the window is destroyed.
    /// </summary>
    void OnDestroy()
    {
        Common.instance.setInUIPress(false);
        GameControl.isWindowOpen = false;
    }

    void ButtonClick(GameObject button)
    {



        switch (type)
        {
            case defines.EndureWindowType.EndureWindow_BuyItem:
                if (Common.instance.getDiamond() >= int.Parse(costDiaNum.text))
                {
                    GameObject donebox = NGUITools.AddChild(GameObject.Find("Panel"), (GameObject)Resources.Load("Prefab/UI/pub_InfoWindow"));

                    UILabel labelView = donebox.GetComponentInChildren<UILabel>();
                    labelView.text = "购买成功，穿透弹+" + bulletNum.text + "个。";
                    Umeng.GA.Buy("ThrowBullet", int.Parse(bulletNum.text), 3);
                    // The item count is raised before diamonds are deducted, and both are written
                    // back through Common's setters.
                    Common.instance.SetItemCount(Common.instance.GetItemCount() + int.Parse(bulletNum.text));
                    Common.instance.setDiamond(Common.instance.getDiamond() - int.Parse(costDiaNum.text));
                    Common.instance.setInUIPress(false);
                    GameControl.isWindowOpen = false;

                    // Unlike the use-bullet buttons in ButtonControl, this message carries an
                    // argument of 1.0.
                    GameObject.Find("Main Camera").SendMessage("UseThrowBullet", 1.0F);
                    Destroy(shopWindow);
                }
                else
                {
                    // The flags are cleared, but the window stays open, so Update sets the press
                    // flag again on the next frame.
                    GameObject notEnouphBox = NGUITools.AddChild(GameObject.Find("Panel"), (GameObject)Resources.Load("Prefab/UI/pub_InfoWindow"));
                    UILabel notEnouphBoxLabel = notEnouphBox.GetComponentInChildren<UILabel>();
                    notEnouphBoxLabel.text = "钻石数量不足。";
                    Common.instance.setInUIPress(false);
                    GameControl.isWindowOpen = false;

                }
                break;
            case defines.EndureWindowType.EndureWindow_BuyTrackBullet:
                if (Common.instance.getDiamond() >= int.Parse(costDiaNum.text))
                {
                    GameObject donebox = NGUITools.AddChild(GameObject.Find("Panel"), (GameObject)Resources.Load("Prefab/UI/pub_InfoWindow"));

                    UILabel labelView = donebox.GetComponentInChildren<UILabel>();
                    labelView.text = "购买成功，追踪弹+" + bulletNum.text + "个。";
                    Umeng.GA.Buy("TrackBullet", int.Parse(bulletNum.text), 10);
                    Common.instance.SetTrackBulletCount(Common.instance.GetTrackBulletCount() + int.Parse(bulletNum.text));
                    Common.instance.setDiamond(Common.instance.getDiamond() - int.Parse(costDiaNum.text));
                    Common.instance.setInUIPress(false);
                    GameControl.isWindowOpen = false;

                    GameObject.Find("Main Camera").SendMessage("UseTrackBullet", 1.0F);

                    Destroy(shopWindow);
                }
                else
                {
                    GameObject notEnouphBox = NGUITools.AddChild(GameObject.Find("Panel"), (GameObject)Resources.Load("Prefab/UI/pub_InfoWindow"));
                    UILabel notEnouphBoxLabel = notEnouphBox.GetComponentInChildren<UILabel>();
                    notEnouphBoxLabel.text = "钻石数量不足。";
                    Common.instance.setInUIPress(false);
                    GameControl.isWindowOpen = false;
                }
                break;
            case defines.EndureWindowType.EndureWindow_BuySplitBullet:
                if (Common.instance.getDiamond() >= int.Parse(costDiaNum.text))
                {
                    GameObject donebox = NGUITools.AddChild(GameObject.Find("Panel"), (GameObject)Resources.Load("Prefab/UI/pub_InfoWindow"));

                    UILabel labelView = donebox.GetComponentInChildren<UILabel>();
                    labelView.text = "购买成功，分裂弹+" + bulletNum.text + "个。";
                    Umeng.GA.Buy("SplitBullet", int.Parse(bulletNum.text), 2);
                    Common.instance.SetSplitBulletCount(Common.instance.GetSplitBulletCount() + int.Parse(bulletNum.text));  //购买分裂子弹
                    Common.instance.setDiamond(Common.instance.getDiamond() - int.Parse(costDiaNum.text));
                    Common.instance.setInUIPress(false);
                    GameControl.isWindowOpen = false;

                    GameObject.Find("Main Camera").SendMessage("UseSplitBullet", 1.0F);  //使用分裂子弹

                    Destroy(shopWindow);
                }
                else
                {
                    GameObject notEnouphBox = NGUITools.AddChild(GameObject.Find("Panel"), (GameObject)Resources.Load("Prefab/UI/pub_InfoWindow"));
                    UILabel notEnouphBoxLabel = notEnouphBox.GetComponentInChildren<UILabel>();
                    notEnouphBoxLabel.text = "钻石数量不足。";
                    Common.instance.setInUIPress(false);
                    GameControl.isWindowOpen = false;
                }
                break;
            default:
                break;
        }
    }
}
