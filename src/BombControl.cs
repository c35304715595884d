using UnityEngine;

/// <summary>
/// Explosion of a track bullet at its target, like the Bomb trigger in BulletControl: everything
/// with a ScoreControl in range scores as a bomb hit, bodies in range are pushed away, and the
/// bullet is removed so it cannot explode again.
/// </summary>
public class BombControl : MonoBehaviour {

	public float radius = 10;//爆炸范围
	public float powerForce = 1000;

	public void Bomb () {
		Vector2 bombPos = transform.position;
		Instantiate(Resources.Load("Prefab/sugarbom"), bombPos, transform.rotation);
		Collider2D[] colliders = Physics2D.OverlapCircleAll(bombPos, radius);
		foreach (Collider2D hit in colliders) {
			if (!hit)
				continue;
			ScoreControl scoreControl = hit.GetComponent<ScoreControl>();
			if (scoreControl != null) {
				scoreControl.CalcScore(gameObject, true);
			}
			if (hit.rigidbody2D) {
				hit.rigidbody2D.AddExplosionForce(powerForce, bombPos, radius);
			}
		}
		iTween.ShakePosition(GameObject.FindWithTag("MainCamera"), new Vector3(0.2f, 0.2f, 0.2f), 0.5f);
		Destroy(gameObject);
	}
}
