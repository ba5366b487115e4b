/*
 * Marks an attachment point on a car part with its type and local anchor. On Awake, a chassis
 * anchor left at zero defaults to half a unit to one side.
 */
using UnityEngine;

public class Connectable : MonoBehaviour
{
	public ConnectableType type;
	public Vector2 anchor;

	public Connectable connectedTo;

	void Awake()
	{
		if (anchor == Vector2.zero)
		{
			switch (type)
			{
				case ConnectableType.Gun:
					break;
				case ConnectableType.LeftChassis:
					anchor = new Vector2(0.5f, 0f);
					break;
				case ConnectableType.RightChassis:
					anchor = new Vector2(-0.5f, 0f);
					break;
				case ConnectableType.Wheel:
					break;
			}
		}
	}
}
