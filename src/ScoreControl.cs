/*
 * Awards points or diamonds once when a scoring object is hit by a Bullet, stone or Iron, or by a
 * bomb through CalcScore with isInBomb. It places a floating "+N" label over the object, spawns a
 * hit particle for point objects, reports the amount to the Main Camera and destroys
 * Monster-tagged objects.
 */
using UnityEngine;

public class ScoreControl : MonoBehaviour
{
	public int hitScore;
	public bool isDiamond;
	/// <summary>
	/// Set on the first scoring hit, so later hits add nothing.
	/// </summary>
	private bool isAddScore;
	public GameObject dieEffect;
	public int diamondNum=1;
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	void OnCollisionEnter2D (Collision2D collisionInfo)
	{
		// ice, BallonBroken and Bomb objects never score from collisions, though CalcScore can
		// still be called on them directly.
		if(this.tag == "ice" || this.tag == "BallonBroken" || this.tag == "Bomb" ){
			return;
		}

		// In track mode bullets pass through: collisions between this collider and the bullet are
		// disabled from then on.
		if (Common.instance.getIsTrack() && collisionInfo.collider.tag == "Bullet")
		{
			Physics2D.IgnoreCollision(collisionInfo.collider, collider2D, true);
			return;
		}
		CalcScore (collisionInfo.collider.gameObject, false);
	}

	public void CalcScore (GameObject collider, bool isInBomb)
	{
		if (isAddScore)
			return;
		if (collider.tag == "Bullet" || collider.tag == "stone" || collider.tag == "Iron" || isInBomb){
			isAddScore = true;
			Vector2 pos = gameObject.transform.position;
			// Goes from world to screen with the game camera, then from screen to world with the
			// UI camera, so the label lands over the object.
			pos = Camera.main.WorldToScreenPoint (pos);
			Vector2 pos2 = GameObject.Find ("Camera").GetComponent<UICamera>().camera.ScreenToWorldPoint(pos);
			
			pos2 = GameObject.Find ("Panel").transform.InverseTransformPoint (pos2);

			GameObject scoreObj ;
			if(isDiamond){
				scoreObj=	(UnityEngine.Object.Instantiate (Resources.Load ("Prefab/UI/RewardDiamond")) as GameObject);
			}else{
				scoreObj=	(UnityEngine.Object.Instantiate (Resources.Load ("Prefab/scoreObj")) as GameObject);
			}

			UILabel scoreText = scoreObj.GetComponentInChildren<UILabel> ();
			scoreObj.transform.parent = GameObject.Find ("Panel").transform;
			scoreObj.transform.localScale = Vector3.one;
			scoreObj.transform.localPosition = pos2;
			if(!isDiamond){

				scoreText.text = "+" + hitScore;
			}else{
				scoreText.text = "+" + diamondNum;
			}


			if(!isDiamond){
				// 增加击中物体特效
				GameObject dieObj ;
				if(!dieEffect){
					 dieObj = (UnityEngine.Object.Instantiate (Resources.Load ("Prefab/Particle/ParticleDieOrange")) as GameObject);
				}else{
					 dieObj = (UnityEngine.Object.Instantiate (dieEffect) as GameObject);
				}
				dieObj.transform.position = gameObject.transform.position;
				dieObj.transform.localScale = Vector2.one*3;
			}

			if(!isDiamond){
				GameObject.Find ("Main Camera").SendMessage ("AddGetPoint", hitScore, SendMessageOptions.DontRequireReceiver);
			}else{
				GameObject.Find ("Main Camera").SendMessage ("AddGetDiamond", diamondNum, SendMessageOptions.DontRequireReceiver);

			}

			
			if (this.tag == "Monster"){
				isAddScore = true;
				GameObject.Find ("Main Camera").SendMessage ("MonsterDie", SendMessageOptions.DontRequireReceiver);
				Destroy (gameObject);
			}
		}
	}
}
