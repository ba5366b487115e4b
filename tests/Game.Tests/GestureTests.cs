using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class GestureTests : EngineTest
{
	[Fact]
	public void ANativeSwipeMessageRaisesTheSwipeWithItsDirectionAndTextIsRejected()
	{
		var seen = new List<ISN_SwipeDirection>();
		ISN_GestureRecognizer.Instance.OnSwipe += direction => seen.Add(direction);

		Host.Call("ISN_GestureRecognizer.OnSwipeAction", "2");
		ISN_GestureRecognizer.Instance.gameObject.SendMessage("OnSwipeAction", "left");

		Assert.Equal(new[] { ISN_SwipeDirection.Up }, seen);
		Assert.IsType<FormatException>(Engine.errors.Single());
	}
}
