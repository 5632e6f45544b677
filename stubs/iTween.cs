// Stand-in for iTween, the third-party tween library: MoveTo with linear easing, as the project calls it.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear }

	Vector3 start, end;
	float time, delay, elapsed;
	bool ignoreTimeScale;
	string oncomplete;
	GameObject oncompleteTarget;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
		return hash;
	}

	// Moves the object to x, y, z over "time" seconds after "delay", then sends "oncomplete" to "oncompletetarget".
	public static void MoveTo(GameObject target, Hashtable args)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.start = target.transform.position;
		tween.end = new Vector3(Value(args, "x"), Value(args, "y"), Value(args, "z"));
		tween.time = Value(args, "time");
		tween.delay = Value(args, "delay");
		tween.ignoreTimeScale = Equals(args["ignoretimescale"], true);
		tween.oncomplete = args["oncomplete"] as string;
		tween.oncompleteTarget = args["oncompletetarget"] as GameObject ?? target;
	}

	static float Value(Hashtable args, string key) { return args[key] == null ? 0 : Convert.ToSingle(args[key]); }

	void Update()
	{
		elapsed += ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
		if (elapsed < delay) return;
		float t = time > 0 ? Math.Min(1, (elapsed - delay) / time) : 1;
		transform.position = start + (end - start) * t;
		if (t < 1) return;
		Destroy(this);
		if (oncomplete != null && oncompleteTarget) oncompleteTarget.SendMessage(oncomplete);
	}
}
