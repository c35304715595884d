/*
 * Plays the SignGo animation on the SignAnimator object when the current sign-in day has not been
 * signed yet.
 */
using UnityEngine;

public class SignAnimatorControl : MonoBehaviour {

	private int onDay = 1;
	private GameObject dayButton;
	private Animator roleAnime;

	private System.DateTime lastTime;
	private System.DateTime myTime;
	


	// Use this for initialization
	void Start () {
		dayButton = GameObject.Find ("SignAnimator");
		roleAnime = dayButton.GetComponent<Animator> ();
			// DateTime.Parse throws if the stored last time is not a readable date.
			onDay = Common.instance.getDay ();
			myTime = new System.DateTime (System.DateTime.Now.Year, System.DateTime.Now.Month, System.DateTime.Now.Day);
			lastTime = System.DateTime.Parse (Common.instance.getLastTime ());
			//计算距离今天的间隔差
			System.TimeSpan ts1 = myTime.Subtract (lastTime);
			// Whole days since the stored date are added to the stored day. Past 7 the count
			// restarts at 1 rather than wrapping, so day 5 plus 4 days gives 1, not 2.
			if (ts1.Days >0 ) {
			onDay += ts1.Days; //如果返回相距天数 //onDay += 天数差
			lastTime = myTime;
			}
			if (onDay > 7 ) {
			onDay =1 ;
			}
			if (Common.instance.getIsSignByDay(onDay) ==0) {
				roleAnime.Play("SignGo");
			}


		
	}
	// Update is called once per frame
	void Update () {
	
	}
}
