// Stand-in for the iOS haptic feedback plug-in: no device, so it records the feedback triggered.
using System.Collections.Generic;

public class iOSHapticFeedback
{
	public enum iOSFeedbackType { ImpactLight, ImpactMedium, ImpactHeavy }

	public static iOSHapticFeedback Instance { get; } = new iOSHapticFeedback();

	/// <summary>Every feedback triggered, in order.</summary>
	public readonly List<iOSFeedbackType> triggered = new List<iOSFeedbackType>();

	public void Trigger(iOSFeedbackType type) { triggered.Add(type); }
}
