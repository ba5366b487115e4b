using System.Collections.Generic;
using Xunit;

public class GestureTests : EngineTest
{
	[Fact]
	public void ANativeSwipeMessageRaisesTheSwipeWithItsDirection()
	{
		var seen = new List<ISN_SwipeDirection>();
		ISN_GestureRecognizer.Instance.OnSwipe += direction => seen.Add(direction);

		Host.Call("ISN_GestureRecognizer.OnSwipeAction", "2");

		Assert.Equal(new[] { ISN_SwipeDirection.Up }, seen);
	}
}
