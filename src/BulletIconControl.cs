/*
 * Handles the bullet icon: it plays a star sound while music is on, and shows a floating "+score"
 * label from the scoreObj prefab inside the Panel.
 */
using UnityEngine;

public class BulletIconControl : MonoBehaviour
{
		public AudioClip starSound;
		private AudioSource audioSource;
	// Use this for initialization
	void Start ()
	{
		// The AudioSource only exists after Start, so playSound needs Start to have run.
		audioSource = gameObject.AddComponent("AudioSource") as AudioSource;
		audioSource.clip = starSound;
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	public void playSound(){
		if(GameControl.isMusicOn){
			audioSource.Play();
		}
	}

	public void CalcScore (int score)
	{
		Vector2 pos = gameObject.transform.position;
		pos = GameObject.Find ("Panel").transform.InverseTransformPoint (pos);
		
		
		GameObject scoreObj=	(UnityEngine.Object.Instantiate (Resources.Load ("Prefab/scoreObj")) as GameObject);
		UILabel scoreText = scoreObj.GetComponentInChildren<UILabel> ();
		scoreObj.transform.parent = GameObject.Find ("Panel").transform;
		scoreObj.transform.localScale = Vector3.one;
		// The label sits 50 units below the icon in Panel space.
		scoreObj.transform.localPosition = new Vector2(pos.x,pos.y-50);
		scoreText.text = "+" + score;
	}
}
