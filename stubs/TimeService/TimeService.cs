// Stand-in for the network time service that GetNetTime asks: a small HTTP server on 127.0.0.1
// that answers every GET with two characters, then the milliseconds since 1970 (UTC) of its clock.
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

public static class TimeService
{
	static HttpListener listener;
	static string url;

	/// <summary>The UTC time it answers: the machine's clock unless set.</summary>
	public static Func<DateTime> now = () => DateTime.UtcNow;

	/// <summary>Starts the server once and returns its address.</summary>
	public static string Start()
	{
		if (listener != null) return url;
		var probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		url = "http://127.0.0.1:" + port + "/";
		listener = new HttpListener();
		listener.Prefixes.Add(url);
		listener.Start();
		Task.Run(Serve);
		return url;
	}

	static async Task Serve()
	{
		while (listener.IsListening)
		{
			var context = await listener.GetContextAsync().ConfigureAwait(false);
			long ms = (long)(now() - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalMilliseconds;
			var body = Encoding.ASCII.GetBytes("t=" + ms);
			context.Response.ContentLength64 = body.Length;
			context.Response.OutputStream.Write(body, 0, body.Length);
			context.Response.Close();
		}
	}
}
