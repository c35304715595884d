/*
 * Shows the split bullet count, refreshed every 0.1 seconds. The button's UIPlayAnimation is
 * enabled only while the game is not in the GamePlay status.
 */
using UnityEngine;

public class SplitCountControl : MonoBehaviour {

	public UILabel itemNum;
	private UIPlayAnimation BulletAni;

	// Use this for initialization
	void Start () {

		BulletAni = this.GetComponent<UIPlayAnimation> ();
		InvokeRepeating ("UpdateItemNum", 0.1f, 0.1f);
		
	}

	void UpdateItemNum()
	{
		if (itemNum != null) {
			int num = Common.instance.GetSplitBulletCount();
			itemNum.text = num.ToString();
		}
	}
	// Update is called once per frame
	void Update () {

		if (Common.instance.GetGameStatus() == defines.MainGameStatus.GamePlay) {
			BulletAni.enabled = false;
		}else {
			BulletAni.enabled = true;
		}
	
	}
}
