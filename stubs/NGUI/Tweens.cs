// Part of the NGUI replacement: a plain stand-in written from what the game's scripts call,
// not NGUI. Tweens really move their transform and end exactly on `to`.
using UnityEngine;

/// <summary>
/// A one-shot tween. While enabled, each Update waits out `delay`, then moves from `from` to
/// `to` over `duration` seconds (Time.deltaTime), reading from/to each frame; at the end it
/// sets exactly `to` and disables itself. Enabling it again, or Reset, starts it over.
/// </summary>
public abstract class UITweener : MonoBehaviour
{
	public float delay;
	public float duration = 1f;

	bool mRunning;
	float mElapsed;

	/// <summary>Switching a stopped tween on starts it over from `from`.</summary>
	public new bool enabled
	{
		get { return base.enabled; }
		set
		{
			if (value && !base.enabled) Reset();
			base.enabled = value;
		}
	}

	/// <summary>Starts the tween over from `from` on its next update.</summary>
	public void Reset()
	{
		mRunning = false;
		mElapsed = 0f;
	}

	protected void Update()
	{
		if (!mRunning)
		{
			mRunning = true;
			mElapsed = 0f;
		}
		else
		{
			mElapsed += Time.deltaTime;
		}

		float t = mElapsed - delay;
		if (t < 0f) return;

		if (duration <= 0f || t >= duration)
		{
			Sample(1f);
			mRunning = false;
			mElapsed = 0f;
			enabled = false;
			return;
		}
		Sample(t / duration);
	}

	/// <summary>Applies the tween at factor f (0 = from, 1 = exactly to).</summary>
	protected abstract void Sample(float f);
}

/// <summary>Tweens transform.localPosition.</summary>
public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void Sample(float f)
	{
		transform.localPosition = Vector3.Lerp(from, to, f);
	}
}

/// <summary>Tweens transform.localScale.</summary>
public class TweenScale : UITweener
{
	public Vector3 from = new Vector3(1f, 1f, 1f);
	public Vector3 to = new Vector3(1f, 1f, 1f);

	protected override void Sample(float f)
	{
		transform.localScale = Vector3.Lerp(from, to, f);
	}
}
