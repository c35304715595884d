/*
 * Every frame, rewrites this object's UILabel from Common according to type. Life shows "MAX"
 * while the infinite-life flag is 1, otherwise current over maximum, for example "3/5". Diamond
 * shows the plain count. A type with no matching currency leaves the text untouched.
 */
using UnityEngine;

/// <summary>
/// 主界面通用货币显示
/// </summary>
public class CurrenyLabelControl : MonoBehaviour {
    public int type;        //0 生命，1钻石
    UILabel currencyLabel;

	// Use this for initialization
	void Start () {

        currencyLabel = GetComponent<UILabel>();
	}
	
	// Update is called once per frame
	void Update () {
        switch ((defines.CurrencyType)type)
        {
            case defines.CurrencyType.life:
                if (Common.instance.GetIsInfiniteLife() == 1)
                {
                    currencyLabel.text = "MAX";
                }
                else
                {
                    currencyLabel.text = Common.instance.getLife() + "/" + Common.instance.GetLifeMaxCount();

                }
                break;
            case defines.CurrencyType.diamond:
                currencyLabel.text = Common.instance.getDiamond().ToString();
                break;
            default:
                break;
        }
	}
}
