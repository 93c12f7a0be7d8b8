// Stand-in for the tween add-on: moves or scales an object to a target over game time, evenly.
using UnityEngine;

public class iTween : MonoBehaviour {
	bool scale;
	Vector3 from, to;
	float start, length;

	public static void MoveTo(GameObject target, Vector3 position, float time) { Add(target, false, position, time); }
	public static void ScaleTo(GameObject target, Vector3 scale, float time) { Add(target, true, scale, time); }

	static void Add(GameObject target, bool scale, Vector3 to, float time) {
		iTween t = target.AddComponent<iTween>();
		t.scale = scale;
		t.from = scale ? target.transform.localScale : target.transform.position;
		t.to = to;
		t.start = Time.time;
		t.length = time;
	}

	void Update() {
		float k = length > 0f ? (Time.time - start) / length : 1f;
		// The blend here is linear in game time, while the real iTween eases by default, so its
		// in-between values differ.
		Vector3 now = Vector3.Lerp(from, to, k);
		if (scale) transform.localScale = now; else transform.position = now;
		if (k >= 1f) {
			destroyed = true;
			gameObject.components.Remove(this);
		}
	}
}
