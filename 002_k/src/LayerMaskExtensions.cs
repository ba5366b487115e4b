/*
 * Tells whether a GameObject's layer bit is set in a mask.
 */
using UnityEngine;

public static class LayerMaskExtensions {
	public static bool IsInLayerMask(LayerMask mask, GameObject go)
	{
		return (mask.value & (1 << go.layer)) != 0;
	}
}
