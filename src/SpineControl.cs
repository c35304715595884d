/*
 * Lets the spine pass through monsters while scoring them as bomb hits. It also clears every
 * object tagged sheild or sheildB when it touches monOnoff or monOnoffB.
 */
using UnityEngine;

public class SpineControl : MonoBehaviour
{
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

		Debug.Log ("碰撞到的物体的名字是：" + collisionInfo.gameObject.name);
		// The velocity is saved before the contact is handled and restored after a monster hit, so
		// the spine keeps moving as if nothing was struck.
		Vector2 velocity=rigidbody2D.velocity;

		if (collisionInfo.collider.tag == "Monster")
		{
			Physics2D.IgnoreCollision (collisionInfo.collider, collider2D, true);
			ScoreControl c = collisionInfo.collider.gameObject.GetComponent<ScoreControl> ();


			
			if (c)
			{
				c.CalcScore (gameObject, true);
			}
			rigidbody2D.velocity=velocity;
		}

		if(collisionInfo.collider.name=="monOnoff"){
			GameObject[] list=GameObject.FindGameObjectsWithTag("sheild");
			foreach(GameObject g in list){
				Destroy(g);
			}
		}

		if(collisionInfo.collider.name=="monOnoffB"){
			GameObject[] list=GameObject.FindGameObjectsWithTag("sheildB");
			foreach(GameObject g in list){
				Destroy(g);
			}
		}
	}
}
