// A stand-in for the iTween animation plug-in. MoveTo slides an object's position from where it is
// to the target over that many seconds of frames, ending exactly there. It works from a component
// on the object, so a new MoveTo on the same object takes over from the one under way.
using UnityEngine;

public class iTween : MonoBehaviour
{
	Vector3 from, to;
	float time, elapsed;

	public static void MoveTo(GameObject target, Vector3 position, float time)
	{
		var tween = target.GetComponent<iTween>() ?? target.AddComponent<iTween>();
		(tween.from, tween.to, tween.time, tween.elapsed) = (target.transform.position, position, time, 0);
	}

	void Update()
	{
		if (elapsed >= time) return;
		elapsed += Time.deltaTime;
		transform.position = elapsed >= time ? to : from + (to - from) * (elapsed / time);
	}
}
