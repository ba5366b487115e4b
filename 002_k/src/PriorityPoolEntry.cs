/*
 * Holds one weighted choice for PriorityPool: an enum value, a current priority, an average
 * desired distance, an optional remaining count and a guaranteed flag. It serialises these fields
 * under fixed keys. Reset sets the priority to minus the distance and lowers remaining only when
 * it is positive, so the default -1 is never counted down.
 */
using System.Runtime.Serialization;
using Newtonsoft.Json;

public class PriorityPoolEntry<T> : ISerializable where T : struct
{
	public readonly T enumValue;
	public int priority;
	public readonly int averageDesiredDistance;
	public readonly bool guaranteed;
	public int remaining = -1;

	/// <summary>
	/// Calls Reset, so priority starts at -averageDesiredDistance; distance 200 gives priority
	/// -200, and remaining stays -1.
	/// </summary>
	public PriorityPoolEntry(T enumValue, int averageDesiredDistance)
	{
		this.enumValue = enumValue;
		this.averageDesiredDistance = averageDesiredDistance;

		Reset();
	}
	
	/// <summary>
	/// Unlike the two-argument form, this keeps the given priority and does not call Reset.
	/// </summary>
	public PriorityPoolEntry(T enumValue, int averageDesiredDistance, int initialPriority)
	{
		this.enumValue = enumValue;
		this.averageDesiredDistance = averageDesiredDistance;
		this.priority = initialPriority;
	}

	/// <summary>
	/// Json.NET uses this constructor when deserialising; guaranteed defaults to false.
	/// </summary>
	[JsonConstructor]
	public PriorityPoolEntry(T enumValue, int averageDesiredDistance, int initialPriority, int remaining, bool guaranteed = false)
	{
		this.enumValue = enumValue;
		this.averageDesiredDistance = averageDesiredDistance;
		this.priority = initialPriority;
		this.remaining = remaining;
		this.guaranteed = guaranteed;
	}

	public PriorityPoolEntry()
	{

	}
	
	private PriorityPoolEntry(SerializationInfo info, StreamingContext context)
	{
		// The enum value is read as an int and cast to T.
		enumValue = (T)info.GetValue("enum", typeof(int));
		averageDesiredDistance = ((int)info.GetValue("averageDesiredDistance", typeof(int)));
		priority = ((int)info.GetValue("priority", typeof(int)));
		remaining = ((int)info.GetValue("remaining", typeof(int)));
		guaranteed = ((bool)info.GetValue("guaranteed", typeof(bool)));
	}

	public void Reset()
	{
		// Only count down if there already is a remaining count.
		if(remaining > 0)
			remaining--;

		// Pushes the entry back to a negative priority whose size is its distance.
		this.priority = -averageDesiredDistance;
	}
	
	public void GetObjectData(SerializationInfo info, StreamingContext context)
	{
		info.AddValue("enum", enumValue);
		info.AddValue("averageDesiredDistance", averageDesiredDistance);
		info.AddValue("priority", priority);
		info.AddValue("remaining", remaining);
		info.AddValue("guaranteed", guaranteed);
	}
}
