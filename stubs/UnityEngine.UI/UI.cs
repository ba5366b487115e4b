// Stand-in for Unity's UI library (UnityEngine.UI, and the Canvas, RectOffset and TextAnchor it
// uses): the components hold what the game sets on them, and a Button's onClick calls its
// listeners when the host presses it (button.onClick.Invoke()).
using UnityEngine.Events;

namespace UnityEngine
{
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	public class RectOffset
	{
		public RectOffset(int left, int right, int top, int bottom) { this.left = left; this.right = right; this.top = top; this.bottom = bottom; }
		public int left { get; set; }
		public int right { get; set; }
		public int top { get; set; }
		public int bottom { get; set; }
	}

	public class Canvas : Behaviour
	{
		public Camera worldCamera { get; set; }
	}
}

namespace UnityEngine.UI
{
	[RequireComponent(typeof(RectTransform))]
	public class Graphic : Behaviour
	{
		public Color color { get; set; } = Color.white;
		public Material material { get; set; }
		public bool raycastTarget { get; set; } = true;
		public RectTransform rectTransform { get { return (RectTransform)transform; } }
	}

	public class Image : Graphic
	{
		public Sprite sprite { get; set; }
	}

	public class RawImage : Graphic
	{
		public Texture texture { get; set; }
	}

	public class Text : Graphic
	{
		public string text { get; set; } = "";
	}

	public class Selectable : Behaviour { }

	public class Button : Selectable
	{
		[System.Serializable] public class ButtonClickedEvent : UnityEvent { }
		public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
	}

	public class Slider : Selectable
	{
		public float value { get; set; }
	}

	public class ScrollRect : Behaviour
	{
		/// <summary>The scroll position, 0..1 on each axis.</summary>
		public Vector2 normalizedPosition { get; set; }
	}

	public class HorizontalLayoutGroup : Behaviour
	{
		public RectOffset padding { get; set; } = new RectOffset(0, 0, 0, 0);
		public TextAnchor childAlignment { get; set; }
	}
}
