/*
 * Makes a stone destroy any Monster it hits, ignoring that collider afterwards. If the monster is
 * named monOnoff or monOnoffB, every object tagged sheild or sheildB is destroyed too.
 */
using UnityEngine;

public class StoneControl : MonoBehaviour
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
		if (collisionInfo.collider.tag == "Monster")
		{
			Physics2D.IgnoreCollision (collisionInfo.collider, collider2D);
			Destroy (collisionInfo.gameObject);
			

			if(collisionInfo.collider.name=="monOnoff"){
				GameObject[] list=GameObject.FindGameObjectsWithTag("sheild");
				foreach(GameObject g in list){
					Destroy(g);
				}
			}else if(collisionInfo.collider.name=="monOnoffB"){
				GameObject[] list=GameObject.FindGameObjectsWithTag("sheildB");
				foreach(GameObject g in list){
					Destroy(g);
				}
			}


		}

	}


}
