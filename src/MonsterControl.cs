using UnityEngine;

public class MonsterControl : MonoBehaviour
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
	/// Touching anything tagged spine or stone destroys this monster.
	/// </summary>
	void OnCollisionEnter2D(Collision2D collisionInfo)
	{
		if (collisionInfo.collider.tag == "spine")
		{
			Destroy(this.gameObject);
		}

		if (collisionInfo.collider.tag == "stone")
		{
			Destroy(this.gameObject);
		}
	}
}
