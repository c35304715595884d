/*
 * Refreshes the item-count label from Common every 0.1 s, starting 0.1 s after Start, and skips
 * the refresh if no label is assigned. Each frame, the button's UIPlayAnimation is switched off
 * during GamePlay and on in any other status.
 */
using UnityEngine;

public class ItemBtnControl : MonoBehaviour {

    public UILabel itemNum;
    UIPlayAnimation BulletAni;
    // Use this for initialization
    void Start () {
        BulletAni = GetComponent<UIPlayAnimation>();
        InvokeRepeating("UpdateItemNum", 0.1f, 0.1f);
	}

    void UpdateItemNum()
    {
        if (itemNum != null)
        {
            int num = Common.instance.GetItemCount();
            itemNum.text = num.ToString();
        }
    }
	
	// Update is called once per frame
	void Update () {
        if (Common.instance.GetGameStatus() == defines.MainGameStatus.GamePlay)
        {
            BulletAni.enabled = false;
        }
        else
        {
            BulletAni.enabled = true;
        }
	}
}
