/*
 * Handles plus (type 1) and minus (type 2) buttons for buying bullets in steps of
 * EndureWindowControl.addNum, at 10 diamonds per step.
 */
using UnityEngine;

public class BulletNumControl : MonoBehaviour
{
		public int type;
		public UILabel bulletNum;
		public UILabel costDiaNum;

		private int buyNum;
		private int diaNum;
	// Use this for initialization
	void Start ()
	{
		UIEventListener.Get (this.gameObject).onClick = this.ButtonClick;
	}

	private void ButtonClick (GameObject button)
	{
		if(type==1){
			buyNum+=EndureWindowControl.addNum;
			bulletNum.text=buyNum.ToString();
			diaNum+=10;
			costDiaNum.text=diaNum.ToString();
		}else if(type==2){
			buyNum-=EndureWindowControl.addNum;
			diaNum -=10;
			costDiaNum.text=diaNum.ToString();
			// Going below one resets to one step for 10 diamonds. With addNum 5, 5 minus 5 gives
			// 0, which resets to 5.
			if(buyNum<1){
				buyNum =EndureWindowControl.addNum;
				costDiaNum.text="10";
			}
			bulletNum.text=buyNum.ToString();
		}

	}



	
	// Update is called once per frame
	void Update ()
	{
		// The labels hold the real totals and are re-read every frame.
		buyNum= int.Parse(bulletNum.text);
		diaNum = int.Parse(costDiaNum.text);
	}

}
