// A stand-in for the iTween plug-in: MoveTo slides an object to a target over that many seconds of
// frames, from a component on it, so a new MoveTo on the object takes over from the one under way.
using UnityEngine;

public class iTween : MonoBehaviour
{
	Vector3 from, to;
	int frame, frames;

	public static void MoveTo(GameObject target, Vector3 position, float time)
	{
		var tween = target.GetComponent<iTween>() ?? target.AddComponent<iTween>();
		(tween.from, tween.to, tween.frame, tween.frames) = (target.transform.position, position, 0, (int)MathF.Round(time / Time.deltaTime));
	}

	void Update()
	{
		if (frame == frames) return;
		frame++;
		transform.position = frame == frames ? to : from + (to - from) * ((float)frame / frames);
	}
}
