/*
 * Runs a seven-day sign-in board where each DaySign instance is one button, chosen by buttonType,
 * and all instances share progress through Common.instance. Start works out the current day from
 * the stored day, the last claim date and a signed flag, and restarts the cycle after day seven.
 * It then paints the seven SignItem slots and shows or hides the claim, close and repair buttons.
 * A click claims today's reward, buys a missed day for five diamonds, or grants a weekly bonus
 * once all seven days are claimed. Claim and repair also set PrizeSure.day and open an
 * acknowledgement popup.
 */
using UnityEngine;

public class DaySign : MonoBehaviour
{

	//上一次登录时间
    private System.DateTime lastTime;
    //当前时间
    private System.DateTime myTime;
    //此按钮
    private UIButton button;
    //是签到类型
    public defines.DaySignButton buttonType;
    //签到按钮
    public GameObject prizeBtn;
    //退出按钮
    public GameObject closeBtn;
    //补签按钮
    public GameObject repairBtn;
    //应该是第几天，默认第一天
    private int onDay = 1;

	// Use this for initialization
	void Start () {
        button = this.GetComponent<UIButton>();
        // Starts from the stored day; the setDay call at the end of Start writes back whatever
        // advance or wrap happens below.
        onDay = Common.instance.getDay();
        myTime = System.DateTime.Today;
        // A daily claim stores this text with myTime.ToString(), so it parses back in the same
        // current-culture format; when it comes from a claim, both values are midnight dates and
        // the span below counts whole calendar days.
        lastTime = System.DateTime.Parse(Common.instance.getLastTime());
        //求出两次登录相差的天数
        System.TimeSpan daySpan = myTime.Subtract(lastTime);
        // lastTime is rewritten only by a daily claim, so clearing the flag stops later openings
        // before the next claim from adding the same gap again. Example: day 3 claimed, opened two
        // days later, onDay becomes 5 and day 4 stays unclaimed, later offered for repair.
        if (daySpan.Days > 0 && Common.instance.getIsSign())
        {
            //如果已签到，onDay += 相差天数
            onDay += daySpan.Days;
            Common.instance.setIsSign(false);
        }
        //如果应该是第几天 > 7,置1
        if (onDay > 7)
        {
            // Example: onDay 6 and three days away gives 9, so the cycle restarts at day 1, the
            // weekly bonus becomes available again and all seven claim flags are cleared.
            onDay = 1;
            Common.instance.setSignGift(0);
            //并把每天的领取状态置0
            for (int j = 1; j < 8; j++)
            {
                Common.instance.setIsSignByDay(j, 0);
            }
        }
        // Gives each slot one of four looks: claimed (tick shown, item_back2), missed before today
        // (tick hidden, item_back2), today unclaimed (item_back1) or a later day (item_back3); the
        // child paths assume slots named SignItem1 to SignItem7.
        for (int i = 1; i < 8; i++)
        {
            string OKString = "SignItem" + i + "/OK";
            string BackString = "SignItem" + i + "/ItemBack";
            string BackgroundString = "SignItem" + i + "/ItemBg";
            //判断是否已领取
            if (Common.instance.getIsSignByDay(i) == 1)
            {
                //领取过的话，设置对勾不透明，背景框颜色淡蓝
                GameObject.Find(OKString).GetComponent<UISprite>().color = new Color(1, 1, 1, 1);
                GameObject.Find(BackString).GetComponent<UISprite>().color = new Color(1, 1, 1, 1);
                GameObject.Find(BackgroundString).GetComponent<UISprite>().spriteName = "item_back2";
            }
            else
            {
                //如过不是现在的日期
                if (i < onDay)
                {
                    //设置对勾透明
                    GameObject.Find(OKString).GetComponent<UISprite>().color = new Color(1, 1, 1, 0);
                    GameObject.Find(BackString).GetComponent<UISprite>().color = new Color(1, 1, 1, 1);
                    GameObject.Find(BackgroundString).GetComponent<UISprite>().spriteName = "item_back2";
                }
                else if (i > onDay)
                {
                    GameObject.Find(BackString).GetComponent<UISprite>().color = new Color(1, 1, 1, 0);
                    GameObject.Find(OKString).GetComponent<UISprite>().color = new Color(1, 1, 1, 0);
                    GameObject.Find(BackgroundString).GetComponent<UISprite>().spriteName = "item_back3";
                }
                else if (i == onDay)
                {
                    GameObject.Find(BackString).GetComponent<UISprite>().color = new Color(1, 1, 1, 0);
                    GameObject.Find(OKString).GetComponent<UISprite>().color = new Color(1, 1, 1, 0);
                    GameObject.Find(BackgroundString).GetComponent<UISprite>().spriteName = "item_back1";
                }
            }
        }
        if (buttonType == defines.DaySignButton.DayPrize)
        {
            // The claim button replaces the close button only while today's slot is unclaimed.
            if (Common.instance.getIsSignByDay(onDay) == 0)
            {
                //激活签到按钮
                prizeBtn.SetActive(true);
                //关闭退出按钮
                closeBtn.SetActive(false);
                string BackgroundString = "SignItem" + onDay + "/ItemBg";
                GameObject.Find(BackgroundString).GetComponent<UISprite>().spriteName = "item_back1";
            }
            else
            {
                prizeBtn.SetActive(false);
                closeBtn.SetActive(true);
            }
        }
        // Example for the repair button: days 1 and 2 claimed, day 3 not, onDay 5 gives a first
        // gap of 3, which is below 5, so it shows; a first gap of 0 means every day is claimed.
        if (buttonType == defines.DaySignButton.Repair)
        {
            //如果首个未签到小于应签到，并且首个未签到大于0
            if (getFirstUnSignDay() < onDay && getFirstUnSignDay() > 0)
            {
                //激活补签按钮
                repairBtn.SetActive(true);
            }
            else
            {
                repairBtn.SetActive(false);
            }
        }
        // Stores the possibly advanced or wrapped day; ButtonClick reads it back through getDay
        // instead of using onDay.
        Common.instance.setDay(onDay);
        // Assignment replaces any onClick handler already set on this object rather than adding to
        // it.
        UIEventListener.Get(this.gameObject).onClick = new UIEventListener.VoidDelegate(ButtonClick);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// 签到触发事件
    /// </summary>
    private void ButtonClick(GameObject Button)
    {
        //保存压级第几天
        int day = Common.instance.getDay();
        // Paths for today's slot, repainted by the shared tail after a claim; the repair branch
        // rebuilds two of them for the day it repairs.
        string OKString = "SignItem" + day + "/OK";
        string BackString = "SignItem" + day + "/ItemBack";
        string BackgroundString = "SignItem" + day + "/ItemBg";

        //如果按下的是签到游戏按钮
        if (this.buttonType == defines.DaySignButton.SignGift)
        {
            //如果七天都已签到，并且签到特惠包使用次数 == 0
            if (getFirstUnSignDay() == 0 && Common.instance.getSignGift() == 0)
            {
                Common.instance.setLife(Common.instance.getLife() + 10);
                Common.instance.setDiamond(Common.instance.getDiamond() + 10);
                Common.instance.SetSplitBulletCount(Common.instance.GetSplitBulletCount() + 5);
                GameObject infoWindow = NGUITools.AddChild(GameObject.Find("Panel"),
                    (GameObject)Resources.Load("Prefab/UI/pub_InfoWindow"));
                UILabel label = infoWindow.GetComponentInChildren<UILabel>();
                label.text = "签到特惠包：体力+10，钻石+10，分裂弹+5";
                // Flag 1 blocks a second grant; Start sets it back to 0 only when the week wraps
                // past day seven.
                Common.instance.setSignGift(1);

                Umeng.Analytics.Event("DaySign", "签到特惠包");
            }
            //否则，如果已领取签到特惠包
            else if (Common.instance.getSignGift() == 1)
            {
                GameObject infoWindow = NGUITools.AddChild(GameObject.Find("Panel"),
                    (GameObject)Resources.Load("Prefab/UI/pub_InfoWindow"));
                UILabel label = infoWindow.GetComponentInChildren<UILabel>();
                label.text = "仅需一元即可在商店购买签到特惠包";
            }
            else
            {
                // Reached while some day is still unclaimed and the bonus flag is 0.
                GameObject infoWindow = NGUITools.AddChild(GameObject.Find("Panel"),
                    (GameObject)Resources.Load("Prefab/UI/pub_InfoWindow"));
                UILabel label = infoWindow.GetComponentInChildren<UILabel>();
                label.text = "亲，签满七天才可以点我哟~";
            }
            // Returns before the shared tail, so this button never repaints slots, changes the
            // last claim date or opens the acknowledgement popup.
            return;
        }
        //否则，如果是补签按钮
        else if (this.buttonType == defines.DaySignButton.Repair)
        {
            if (getFirstUnSignDay() != 0)
            {
                // repairUnSignDay takes five diamonds, or shows a shortage message and returns
                // false, in which case no day is marked.
                if(repairUnSignDay())
                {
                    // Every getFirstUnSignDay call here runs before the flag is set further down,
                    // so all of them name the same repaired day; setting it earlier would shift
                    // them to the next gap.
                    OKString = "SignItem" + getFirstUnSignDay() + "/OK";
                    GameObject.Find(OKString).GetComponent<UISprite>().color = new Color(1, 1, 1, 1);
                    BackgroundString = "SignItem" + getFirstUnSignDay() + "/ItemBg";
                    GameObject.Find(BackgroundString).GetComponent<UISprite>().spriteName = "item_back2";
                    // The day number is cast to defines.DayTipe, so the reward is the case whose
                    // enum value equals that number, and a number matching no case gives nothing;
                    // the table matches the daily claim's.
                    switch ((defines.DayTipe)getFirstUnSignDay())
                    {
                        case defines.DayTipe.Monday:
                            Common.instance.setLife(Common.instance.getLife() + 3);
                            break;
                        case defines.DayTipe.Tuesday:
                            Common.instance.setDiamond(Common.instance.getDiamond() + 5);
                            break;
                        case defines.DayTipe.WensDay:
                            Common.instance.setLife(Common.instance.getLife() + 4);
                            break;
                        case defines.DayTipe.ThursDay:
                            Common.instance.SetSplitBulletCount(Common.instance.GetSplitBulletCount() + 1);
                            break;
                        case defines.DayTipe.Friday:
                            Common.instance.SetItemCount(Common.instance.GetItemCount() + 1);
                            break;
                        case defines.DayTipe.Saturday:
                            Common.instance.setLife(Common.instance.getLife() + 5);
                            break;
                        case defines.DayTipe.Sunday:
                            Common.instance.SetTrackBulletCount(Common.instance.GetTrackBulletCount() + 1);
                            break;
                        default:
                            break;
                    }

                    // PrizeSure.Start reads this static to copy the repaired slot's item image and
                    // count.
                    PrizeSure.day = getFirstUnSignDay();
                    NGUITools.AddChild(GameObject.Find("Panel"), (GameObject)Resources.Load("Prefab/UI/pub_Ack"));
                    Common.instance.setIsSignByDay(getFirstUnSignDay(), 1);
                }
                Umeng.Analytics.Event("DaySign", "补签");
                // After marking, the first gap is rechecked; once it reaches today, or is 0
                // (all claimed), nothing earlier is left to repair and the button hides.
                if (getFirstUnSignDay() >= day || getFirstUnSignDay() == 0)
                {
                    repairBtn.SetActive(false);
                }
                return;
            }
            // No gap means every day is claimed, so nothing is charged.
            return;
        }
        //否则，如果是签到按钮
        else if (this.buttonType == defines.DaySignButton.DayPrize)
        {
            //设置签到按钮失效
            prizeBtn.SetActive(false);
            //设置退出按钮有效
            closeBtn.SetActive(true);
            //根据是第几天领取奖励
            Common.instance.setIsSignByDay(day, 1);
            // Same day-to-reward table as the repair branch, applied to today's stored day after
            // its flag is set.
            switch ((defines.DayTipe)day)
            {
                case defines.DayTipe.Monday:
                    Common.instance.setLife(Common.instance.getLife() + 3);
                    break;
                case defines.DayTipe.Tuesday:
                    Common.instance.setDiamond(Common.instance.getDiamond() + 5);
                    break;
                case defines.DayTipe.WensDay:
                    Common.instance.setLife(Common.instance.getLife() + 4);
                    break;
                case defines.DayTipe.ThursDay:
                    Common.instance.SetSplitBulletCount(Common.instance.GetSplitBulletCount() + 1);
                    break;
                case defines.DayTipe.Friday:
                    Common.instance.SetItemCount(Common.instance.GetItemCount() + 1);
                    break;
                case defines.DayTipe.Saturday:
                    Common.instance.setLife(Common.instance.getLife() + 5);
                    break;
                case defines.DayTipe.Sunday:
                    Common.instance.SetTrackBulletCount(Common.instance.GetTrackBulletCount() + 1);
                    break;
                default:
                    break;
            }

            //开启播放Animator动画
            Animator animator = GameObject.Find("SignAnimator").GetComponent<Animator>();
            if (Common.instance.getIsSignByDay(day) == 1)
            {
                animator.Play("Sign");
            }
        }
        // Reached by the claim button only.
        Umeng.Analytics.Event("DaySign", "第" + day + "天");
        // Shows today's slot as claimed: tick and back opaque with the item_back2 frame.
        GameObject.Find(BackgroundString).GetComponent<UISprite>().spriteName = "item_back2";
        GameObject.Find(BackString).GetComponent<UISprite>().color = new Color(1, 1, 1, 1);
        GameObject.Find(OKString).GetComponent<UISprite>().color = new Color(1, 1, 1, 1);
        // Saving today's midnight date is what Start subtracts on the next opening to advance
        // onDay.
        Common.instance.setLastTime(myTime.ToString());
        // Points PrizeSure at today's slot for the acknowledgement popup.
        PrizeSure.day = Common.instance.getDay();
        NGUITools.AddChild(GameObject.Find("Panel"), (GameObject)Resources.Load("Prefab/UI/pub_Ack"));
    }

    /// <summary>
    /// 获得首个未签到的天数
    /// </summary>
    /// <returns>返回首个未签到的天数，全部已签到返回0</returns>
    public static int getFirstUnSignDay()
    {
        // Ascending scan, so the earliest gap wins: flags 1,1,0,0,... return 3; since days start
        // at 1, the return value 0 can only mean all seven are claimed.
        for (int j = 1; j < 8; j++)
        {
            if (Common.instance.getIsSignByDay(j) == 0)
            {
                return j;
            }
        }
        return 0;
    }

    /// <summary>
    /// 补签物品
    /// </summary>
    private bool repairUnSignDay()
    {
        // A repair costs five diamonds; exactly five is enough, because only fewer than five is
        // refused.
        if (Common.instance.getDiamond() < 5)
        {
            GameObject infoWindow = NGUITools.AddChild(GameObject.Find("Panel"),
                (GameObject)Resources.Load("Prefab/UI/pub_InfoWindow"));
            UILabel label = infoWindow.GetComponentInChildren<UILabel>();
            label.text = "亲，钻石不够啦~";
            return false;
        }
        else
        {
            // Deducts before returning true, so the caller grants the day only after payment.
            Common.instance.setDiamond(Common.instance.getDiamond() - 5);
            return true;
        }
    }
}
