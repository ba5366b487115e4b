// Stand-in for the iOS haptic feedback plug-in: no device, so a feedback does nothing.

public class iOSHapticFeedback
{
	public enum iOSFeedbackType { ImpactLight, ImpactMedium, ImpactHeavy }

	public static iOSHapticFeedback Instance { get; } = new iOSHapticFeedback();

	public void Trigger(iOSFeedbackType type) { }
}
