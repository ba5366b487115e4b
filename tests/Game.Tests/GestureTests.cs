/*
 * Sends a native swipe message with argument 2 while console output is captured, and checks that
 * the player prints an upward swipe; the console is restored even when a step throws.
 */
using System;
using System.IO;
using Xunit;

public class GestureTests : EngineTest
{
	[Fact]
	public void ANativeSwipeMessageRaisesTheSwipeWhoseDirectionThePlayerPrints()
	{
		var output = new StringWriter();
		var console = Console.Out;
		Console.SetOut(output);
		try
		{
			StartOnTheHub();
			Host.Load(R.Scene.Garage);
			Host.Command("call ISN_GestureRecognizer.OnSwipeAction 2");
		}
		finally { Console.SetOut(console); }
		Assert.Contains("swipe Up", output.ToString());
	}
}
