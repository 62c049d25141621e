/*
 * Reports Tiled from the overridden type property while keeping all other UISlicedSprite
 * behaviour, and runs in edit mode too.
 */
using UnityEngine;

[ExecuteInEditMode]
public class UITiledSprite : UISlicedSprite
{
	public override Type type { get { return Type.Tiled; } }
}
