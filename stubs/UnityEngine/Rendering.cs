// Stand-in for Unity's rendering types (Sprite, Material, textures, renderers, CanvasGroup, Gizmos,
// ScreenCapture): no renderer, so drawing state is only held, captured pictures are blank and no
// screenshot is written.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Sprite : Object { }
	public class Material : Object { }

	public enum TextureFormat { RGB24 = 3 }

	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height, TextureFormat format, bool mipChain) { this.width = width; this.height = height; }
		/// <summary>Nothing is rendered, so the pixels stay blank.</summary>
		public void ReadPixels(Rect source, int destX, int destY) { }
		public void Apply(bool updateMipmaps) { }
	}

	public class RenderTexture : Texture
	{
		public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
		public static RenderTexture active { get; set; }
	}

	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
		public Material sharedMaterial { get; set; }
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;
	}

	public class MeshRenderer : Renderer { }

	public class LineRenderer : Renderer
	{
		readonly List<Vector3> positions = new List<Vector3> { Vector3.zero, Vector3.zero };
		public void SetPosition(int index, Vector3 position) { positions[index] = position; }
	}

	public class TrailRenderer : Renderer
	{
		/// <summary>How long, in seconds, the trail lasts.</summary>
		public float time { get; set; } = 5;
	}

	public class CanvasGroup : Behaviour
	{
		public float alpha { get; set; } = 1;
	}

	public static class Gizmos
	{
		public static Color color { get; set; } = Color.white;
		public static void DrawCube(Vector3 center, Vector3 size) { }
	}

	public static class ScreenCapture
	{
		/// <summary>Nothing is rendered, so no file is written.</summary>
		public static void CaptureScreenshot(string filename) { }
	}
}
