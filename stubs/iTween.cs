// Stand-in for the iTween animation plug-in: MoveTo along a path at a speed or to a point in a time,
// and ShakePosition, moving the transform for real over the engine loop's time (linear easing).
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear }

	static readonly System.Random shakes = new System.Random();
	Vector3[] points;
	Vector3 shakeAmount;
	float duration, elapsed;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		Vector3[] path = (Vector3[])args["path"];
		Begin(target, path, Length(path) / System.Convert.ToSingle(args["speed"]));
	}

	public static void MoveTo(GameObject target, Vector3 position, float time)
	{
		Begin(target, new[] { target.transform.position, position }, time);
	}

	/// <summary>Random offsets within the amount, back at the start position when the time is up.</summary>
	public static void ShakePosition(GameObject target, Vector3 amount, float time)
	{
		iTween tween = Begin(target, new[] { target.transform.position }, time);
		tween.shakeAmount = amount;
	}

	static iTween Begin(GameObject target, Vector3[] path, float time)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.points = path;
		tween.duration = time;
		return tween;
	}

	static float Length(Vector3[] path)
	{
		float length = 0;
		for (int i = 1; i < path.Length; i++) length += Vector3.Distance(path[i - 1], path[i]);
		return length;
	}

	void Update()
	{
		elapsed += Engine.deltaTime;
		bool done = elapsed >= duration;
		if (points.Length == 1)
		{
			Vector3 offset = Vector3.Scale(shakeAmount, new Vector3(Next(), Next(), Next()));
			transform.position = done ? points[0] : points[0] + offset;
		}
		else
		{
			float left = (done ? 1 : elapsed / duration) * Length(points);
			int i = 1;
			for (; i < points.Length - 1 && left > Vector3.Distance(points[i - 1], points[i]); i++) left -= Vector3.Distance(points[i - 1], points[i]);
			float segment = Vector3.Distance(points[i - 1], points[i]);
			transform.position = segment == 0 ? points[i] : points[i - 1] + (points[i] - points[i - 1]) * Mathf.Min(left / segment, 1);
		}
		if (done) Destroy(this);
	}

	static float Next() { return (float)(shakes.NextDouble() * 2 - 1); }
}
