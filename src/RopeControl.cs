/*
 * When a Bullet hits this rope segment, it follows the hinge chain through connected bodies tagged
 * rope, destroys those segments, and removes the joint where the walk stopped.
 */
using UnityEngine;
using System.Collections.Generic;

public class RopeControl : MonoBehaviour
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
				if (collisionInfo.collider.tag == "Bullet") {
						HingeJoint2D next = GetComponent<HingeJoint2D> ();
						if (!next) {
								return;
						}
						List<GameObject> list = new List<GameObject>();
						// Stops at a missing connected body, at a body not tagged rope, or at a
						// segment with no hinge joint.
						while (true) {
								Rigidbody2D body2 = next.connectedBody;
								if (!body2) {
										break;
								}
								GameObject ropeNext;
								ropeNext = body2.gameObject;
								if (ropeNext.tag != "rope") {
										break;
								}
								list.Add(ropeNext);
								
								next = ropeNext.GetComponent<HingeJoint2D> ();
								if (!next) {
										break;
								}

						}
						// The hit segment itself is not destroyed, only the segments after it.
						for (int i = 0; i < list.Count; i++) {
								Destroy (list [i]);
						}


						Destroy (next);
				}
		}
}
