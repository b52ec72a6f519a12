// Stand-in for the NGUI interface library: labels, sprites, and the alpha and scale tweens with their
// finish callbacks. A plain replacement that draws nothing.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text = "";
}

public class UISprite : MonoBehaviour
{
}

public class EventDelegate
{
	public delegate void Callback();

	readonly Callback callback;

	EventDelegate(Callback callback) { this.callback = callback; }

	public static void Add(List<EventDelegate> list, Callback callback) { list.Add(new EventDelegate(callback)); }

	internal void Execute() { callback(); }
}

/// <summary>
/// Moves tweenFactor from 0 (from) to 1 (to) over duration in real time, or back, then runs onFinished.
/// </summary>
public abstract class UITweener : MonoBehaviour
{
	public float duration = 0.3f;
	public float tweenFactor;
	public List<EventDelegate> onFinished = new List<EventDelegate>();
	int direction;

	public void PlayForward() { direction = 1; }
	public void PlayReverse() { direction = -1; }

	void Update() {
		if (direction == 0) return;
		tweenFactor = Math.Clamp(tweenFactor + direction * Time.unscaledDeltaTime / duration, 0, 1);
		apply(tweenFactor);
		if (tweenFactor != (direction > 0 ? 1 : 0)) return;
		direction = 0;
		foreach (EventDelegate d in onFinished.ToArray()) d.Execute();
	}

	protected abstract void apply(float factor);
}

public class TweenAlpha : UITweener
{
	public float from;
	public float to = 1;
	public float value = 1;

	protected override void apply(float factor) { value = from + (to - from) * factor; }
}

public class TweenScale : UITweener
{
	public Vector3 from;
	public Vector3 to = new Vector3(1, 1, 1);

	protected override void apply(float factor) {
		transform.localScale = new Vector3(from.x + (to.x - from.x) * factor, from.y + (to.y - from.y) * factor, from.z + (to.z - from.z) * factor);
	}
}
