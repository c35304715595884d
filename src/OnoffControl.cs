using UnityEngine;

public class OnoffControl : MonoBehaviour
{
		// Use this for initialization
		void Start ()
		{
		
		}
	
		// Update is called once per frame
		void Update ()
		{
		
		}

		/// <summary>
		/// Collisions reach this object but cause no action here.
		/// </summary>
		void OnCollisionEnter2D (Collision2D collisionInfo)
		{
		
		}
}
