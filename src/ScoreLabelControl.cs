/*
 * Each time the object is enabled, counts a UILabel up from 0 over 30 frames to the score read
 * from the main camera's GameControl.
 */
using UnityEngine;
using System.Collections;

public class ScoreLabelControl : MonoBehaviour {

	private UILabel scoreLabel;

	private int m_score;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	}


	void OnEnable(){
		scoreLabel = this.GetComponent<UILabel>();
		scoreLabel.text = "0";
		GameControl gc = Camera.main.GetComponent<GameControl>();
		setScore(gc.GetGetedScore());
	}

	void setScore(int score){
		m_score = score;
		StartCoroutine(this.JumpNumber());
	}

	public IEnumerator JumpNumber()
	{
		int result = 0;
		
		int start = 0;
		int end = m_score;
		
		int jumpTimes = 30;
		
		// Integer division is used here. A score of 95 gives delta 3, the 29 steps reach 87, and
		// the last line sets 95. Scores under 30 give delta 0, so the label shows 0 until the
		// final jump.
		int delta = (end - start) / jumpTimes;
	
		result = start;
		
		for (int i = 0; i < jumpTimes - 1; i++ )
		{
			result += delta;
			scoreLabel.text = result.ToString();
			// Yielding a plain value resumes the coroutine on the next frame.
			yield return 1;
		}
		
		result = end;
		scoreLabel.text = result.ToString();
	}
}
