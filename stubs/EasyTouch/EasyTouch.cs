// Stand-in for the EasyTouch plug-in (HedgehogTeam.EasyTouch): no touch screen, so the host fires
// the gestures. EasyTouch.current is the gesture of this frame, never null: an idle one (type None)
// when no gesture was fired for it.
using UnityEngine;

namespace HedgehogTeam.EasyTouch
{
	public class Gesture
	{
		public EasyTouch.EvtType type;
		public Vector2 startPosition;
		public Vector2 deltaPosition;
		public float deltaPinch;
		public float twistAngle;
		public bool isOverGui;
	}

	public static class EasyTouch
	{
		public enum EvtType { None, On_TouchStart, On_TouchDown, On_TouchUp }

		static readonly Gesture idle = new Gesture();
		static Gesture fired;
		static int firedFrame = -1;

		public static Gesture current { get { return Time.frameCount == firedFrame ? fired : idle; } }

		/// <summary>Host: the gesture is current for the next frame. A held touch is one call a frame
		/// (On_TouchStart, then On_TouchDown each frame, then On_TouchUp).</summary>
		public static void Fire(Gesture gesture)
		{
			fired = gesture;
			firedFrame = Time.frameCount + 1;
		}
	}

	public class EasyTouchInput { }
}
