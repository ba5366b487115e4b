/*
 * Sets the target frame rate to 30 with battery saver on, else 60.
 */
using UnityEngine;

public class BatterySaver
{
	public static void SetFrameRate()
	{
		if (UserData.BatterySaverEnabled)
		{
			Application.targetFrameRate = 30;
		}
		else
		{
			Application.targetFrameRate = 60;
		}
	}
}
