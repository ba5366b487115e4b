using System;

/// <summary>
/// Counts up to a duration by Step. On reaching it, finished is set and triggerAction runs once;
/// Reset starts the count again.
/// </summary>
public class TimedVariable {
	public Action triggerAction;
	public bool finished;
	readonly float duration;
	float elapsed;

	public TimedVariable(float duration)
	{
		this.duration = duration;
	}

	/// <summary>
	/// 0 at the start, 1 once finished.
	/// </summary>
	public float progress {
		get {
			return duration <= 0 ? 1f : Math.Min(1f, elapsed / duration);
		}
	}

	public void Step(float deltaTime)
	{
		if (finished)
		{
			return;
		}
		elapsed += deltaTime;
		if (elapsed >= duration)
		{
			finished = true;
			if (triggerAction != null)
			{
				triggerAction();
			}
		}
	}

	public void Reset()
	{
		elapsed = 0;
		finished = false;
	}
}
