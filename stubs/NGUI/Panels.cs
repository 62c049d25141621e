// Part of the NGUI replacement: a plain stand-in written from what the game's scripts call,
// not NGUI. Panels, grids and tables hold their settings; layout does nothing visible.
using UnityEngine;

/// <summary>A panel: holds its clip range.</summary>
public class UIPanel : MonoBehaviour
{
	public Vector4 clipRange;
}

/// <summary>A draggable panel: scripts only switch it on and off.</summary>
public class UIDraggablePanel : MonoBehaviour { }

/// <summary>Marks an object as dragging its panel; nothing to do here.</summary>
public class UIDragPanelContents : MonoBehaviour { }

/// <summary>A grid: repositionNow asks for a Reposition on the next update.</summary>
public class UIGrid : MonoBehaviour
{
	public bool repositionNow;

	/// <summary>Lays out the children: nothing visible in the stand-in.</summary>
	public void Reposition() { }

	protected void Update()
	{
		if (repositionNow)
		{
			repositionNow = false;
			Reposition();
		}
	}
}

/// <summary>A table: lays out as a grid does (nothing visible).</summary>
public class UITable : UIGrid { }
