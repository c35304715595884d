/*
 * Destroys this object once the current state on the Animator's first layer has played through
 * once, that is, when its normalized time reaches 1.
 */
using UnityEngine;

public class ScoreAnimeControl : MonoBehaviour {

	private Animator animator;
	// Use this for initialization
	void Start () {
		animator = GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update () {
		if (animator.GetCurrentAnimatorStateInfo(0).normalizedTime >=1 )
		{
			Destroy(this.gameObject);
		}
	}
}
