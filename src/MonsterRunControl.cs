/*
 * Patrols the object horizontally between left and right at the given speed by setting its 2D
 * rigidbody velocity.
 */
using UnityEngine;

public class MonsterRunControl : MonoBehaviour
{
		public float left;
		public float right;
		public float velocity=5;

		private Vector2 m_velocity;
		// Use this for initialization
		void Start ()
		{
				m_velocity = new Vector2 (velocity, 0);
				rigidbody2D.velocity = new Vector2 (velocity, 0);
		}
	
		// Update is called once per frame
		void Update ()
		{
				// The velocity is reapplied every frame, so outside velocity changes are
				// overwritten, vertical motion included.
				rigidbody2D.velocity = m_velocity;
				if (gameObject.transform.position.x > right) {
						rigidbody2D.velocity = new Vector2 (-velocity, 0);
						m_velocity = new Vector2 (-velocity, 0);
				}

				if (gameObject.transform.position.x < left) {
						rigidbody2D.velocity = new Vector2 (velocity, 0);
						m_velocity = new Vector2 (velocity, 0);
				}


		}
}
