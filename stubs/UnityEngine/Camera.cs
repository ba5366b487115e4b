// Stand-in for Unity's Camera: held settings and a plain perspective projection between world,
// viewport and screen (the screen is Screen.width by Screen.height pixels; the camera looks along
// its transform's forward).
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		/// <summary>The first enabled camera on an active object tagged "MainCamera".</summary>
		public static Camera main { get { return FindObjectsOfType<Camera>().FirstOrDefault(c => c.CompareTag("MainCamera")); } }

		public Color backgroundColor { get; set; } = new Color(0.19f, 0.3f, 0.47f, 0);
		/// <summary>The vertical field of view, in degrees.</summary>
		public float fieldOfView { get; set; } = 60;
		public float aspect { get { return (float)Screen.width / Screen.height; } }
		public RenderTexture targetTexture { get; set; }

		/// <summary>No renderer: nothing is drawn.</summary>
		public void Render() { }

		/// <summary>Pixel x, y and a distance z in front of the camera, to a world point.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			float h = p.z * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			float vx = p.x / Screen.width * 2 - 1, vy = p.y / Screen.height * 2 - 1;
			return transform.position + transform.rotation * new Vector3(vx * h * aspect, vy * h, p.z);
		}

		/// <summary>A world point to pixel x, y and its distance z in front.</summary>
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			var v = WorldToViewportPoint(p);
			return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
		}

		/// <summary>A world point to viewport x, y (0..1 across the view) and its distance z in front.</summary>
		public Vector3 WorldToViewportPoint(Vector3 p)
		{
			var l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			float h = l.z * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			if (h == 0) return new Vector3(0.5f, 0.5f, 0);
			return new Vector3(l.x / (h * aspect) * 0.5f + 0.5f, l.y / h * 0.5f + 0.5f, l.z);
		}
	}
}
