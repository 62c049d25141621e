// Part of the NGUI replacement: a plain stand-in written from what the game's scripts call,
// not NGUI. Widgets only hold their values; nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

/// <summary>Base of the drawn widgets: a colour, a depth and a no-op pixel-perfect fit.</summary>
public class UIWidget : MonoBehaviour
{
	public Color color = new Color(1f, 1f, 1f, 1f);
	public int depth;

	/// <summary>The art is blank, so there is no pixel size to fit: the transform is left as it is.</summary>
	public virtual void MakePixelPerfect() { }
}

/// <summary>A sprite: holds its sprite name; its atlas answers every name.</summary>
public class UISprite : UIWidget
{
	public enum Type { Simple, Sliced, Tiled, Filled }

	UIAtlas mAtlas;
	string mSpriteName;

	public virtual Type type { get { return Type.Simple; } }

	/// <summary>The sprite's atlas; where none is set, a blank one on the sprite's own object
	/// (the engine's GetComponent adds it).</summary>
	public UIAtlas atlas
	{
		get
		{
			if (mAtlas == null) mAtlas = gameObject.GetComponent<UIAtlas>();
			return mAtlas;
		}
		set { mAtlas = value; }
	}

	public string spriteName
	{
		get { return mSpriteName; }
		set { mSpriteName = value; }
	}
}

/// <summary>A sliced sprite (UITiledSprite in src derives from it).</summary>
public class UISlicedSprite : UISprite
{
	public override Type type { get { return Type.Sliced; } }
}

/// <summary>A sprite atlas with blank art: GetSprite answers every name.</summary>
public class UIAtlas : MonoBehaviour
{
	public class Sprite
	{
		public string name;
		public Rect outer = new Rect(0f, 0f, 0f, 0f);
		public Rect inner = new Rect(0f, 0f, 0f, 0f);
	}

	readonly Dictionary<string, Sprite> mSprites = new Dictionary<string, Sprite>();

	public Sprite GetSprite(string name)
	{
		string key = name ?? "";
		Sprite sp;
		if (!mSprites.TryGetValue(key, out sp))
		{
			sp = new Sprite { name = key };
			mSprites[key] = sp;
		}
		return sp;
	}
}

/// <summary>A text label: holds its text (never null).</summary>
public class UILabel : UIWidget
{
	string mText = "";

	public string text
	{
		get { return mText; }
		set { mText = value ?? ""; }
	}
}

/// <summary>A textured widget: holds its material (made on first use).</summary>
public class UITexture : UIWidget
{
	Material mMaterial;

	public Material material
	{
		get
		{
			if (mMaterial == null) mMaterial = new Material();
			return mMaterial;
		}
		set { mMaterial = value; }
	}
}

/// <summary>
/// A text input: holds the typed text (never null) and, as NGUI does, shows it on its label
/// (the one set, else a UILabel already on its object), which scripts may read instead.
/// </summary>
public class UIInput : MonoBehaviour
{
	string mText = "";
	public UILabel label;

	public string text
	{
		get { return mText; }
		set
		{
			mText = value ?? "";
			if (label == null) { UILabel[] own = gameObject.GetComponents<UILabel>(); if (own.Length > 0) label = own[0]; }
			if (label != null) label.text = mText;
		}
	}
}

/// <summary>A slider: holds its value, 1 until set.</summary>
public class UISlider : MonoBehaviour
{
	float mValue = 1f;

	public float sliderValue
	{
		get { return mValue; }
		set { mValue = value; }
	}
}

/// <summary>
/// A checkbox: holds isChecked. Start applies startsChecked unless a script has already set
/// isChecked; a click toggles it.
/// </summary>
public class UICheckbox : MonoBehaviour
{
	public bool startsChecked;

	bool mChecked;
	bool mSet;

	public bool isChecked
	{
		get { return mChecked; }
		set { mChecked = value; mSet = true; }
	}

	protected void Start()
	{
		if (!mSet) mChecked = startsChecked;
	}

	public void OnClick()
	{
		if (enabled) isChecked = !isChecked;
	}
}

/// <summary>
/// A sprite animation. The art is blank, so it steps through a set number of frames at
/// framesPerSecond; without loop it stops on the last one and isPlaying turns false.
/// Reset starts it again from the first frame.
/// </summary>
public class UISpriteAnimation : MonoBehaviour
{
	public int framesPerSecond = 30;
	public bool loop = true;
	/// <summary>Stand-in: how many frames the blank animation has.</summary>
	public int frameCount = 7;

	bool mActive = true;
	int mIndex;
	float mDelta;

	public bool isPlaying { get { return mActive; } }

	public void Reset()
	{
		mActive = true;
		mIndex = 0;
		mDelta = 0f;
	}

	protected void Update()
	{
		if (!mActive || framesPerSecond <= 0) return;
		mDelta += Time.deltaTime;
		float rate = 1f / framesPerSecond;
		while (mDelta >= rate)
		{
			mDelta -= rate;
			mIndex++;
			if (mIndex >= frameCount)
			{
				if (loop) mIndex = 0;
				else { mIndex = frameCount - 1; mActive = false; return; }
			}
		}
	}
}
