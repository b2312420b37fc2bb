// Stand-in for iTween, the tweening plug-in, which can't be had here: MoveTo at a linear pace, then
// its "oncomplete" message, as the game asks of it.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {
	public enum EaseType { linear }
	Hashtable args;
	Vector3 start;
	float elapsed;

	public static Hashtable Hash(params object[] pairs) {
		var hash = new Hashtable();
		for (int i = 0; i + 1 < pairs.Length; i += 2) hash[pairs[i]] = pairs[i + 1];
		return hash;
	}

	/// <summary>Moves target to "position" (a Transform or a Vector3) over "time" seconds.</summary>
	public static void MoveTo(GameObject target, Hashtable args) {
		var tween = target.AddComponent<iTween>();
		tween.args = args;
		tween.start = target.transform.position;
	}

	void Update() {
		elapsed += Time.deltaTime;
		float time = Convert.ToSingle(args["time"]);
		float t = elapsed >= time ? 1f : elapsed / time;
		var end = args["position"] is Transform target ? target.position : (Vector3)args["position"];
		transform.position = Vector3.Lerp(start, end, t);
		if (t < 1f) return;
		Destroy(this);
		if (args["oncomplete"] is string message)
			((GameObject)(args["oncompletetarget"] ?? gameObject)).SendMessage(message);
	}
}
