// Part of the NGUI replacement: a plain stand-in written from what the game's scripts call,
// not NGUI. Clicks arrive as OnClick (sent by the player stand-in to the clicked object).
using UnityEngine;

/// <summary>A button: scripts only find it and reach its other components.</summary>
public class UIButton : MonoBehaviour { }

/// <summary>A button's press scaling: scripts only switch it off.</summary>
public class UIButtonScale : MonoBehaviour { }

/// <summary>A button's click sound: holds its volume; audio plays nothing.</summary>
public class UIButtonSound : MonoBehaviour
{
	public float volume = 1f;
}

/// <summary>
/// On a click, while enabled, sends functionName to target (its own object when target is
/// null), passing the clicked object; an empty functionName sends nothing.
/// </summary>
public class UIButtonMessage : MonoBehaviour
{
	public GameObject target;
	public string functionName;

	public void OnClick()
	{
		if (!enabled || string.IsNullOrEmpty(functionName)) return;
		GameObject t = target != null ? target : gameObject;
		t.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
	}
}

/// <summary>Per-object click delegate: Get returns the listener (the engine's GetComponent adds
/// one where there is none); OnClick calls onClick.</summary>
public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);

	public VoidDelegate onClick;

	public static UIEventListener Get(GameObject go)
	{
		return go.GetComponent<UIEventListener>();
	}

	public void OnClick()
	{
		if (onClick != null) onClick(gameObject);
	}
}
