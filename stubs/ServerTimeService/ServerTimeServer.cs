// Stand-in for the game's server-time service (own code): on 127.0.0.1 it answers any GET with
// <serverTime>UNIX-SECONDS</serverTime> of now, shifted by a number of days to show another day.
// The game's URL stays as written and reaches it through a proxy setting (WWW_PROXY), so the
// request comes in proxy form; any request line gets the same answer.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

public class ServerTimeServer
{
	private readonly TcpListener listener;
	private readonly int shiftDays;

	public ServerTimeServer(int port, int shiftDays)
	{
		this.shiftDays = shiftDays;
		listener = new TcpListener(IPAddress.Loopback, port);
		listener.Start();
		Task.Run(acceptLoop);
	}

	public int port { get { return ((IPEndPoint)listener.LocalEndpoint).Port; } }

	public void Stop()
	{
		listener.Stop();
	}

	private async Task acceptLoop()
	{
		while (true)
		{
			TcpClient client;
			try
			{
				client = await listener.AcceptTcpClientAsync();
			}
			catch (Exception)
			{
				return;
			}
			_ = Task.Run(() => answer(client));
		}
	}

	private void answer(TcpClient client)
	{
		using (client)
		using (NetworkStream stream = client.GetStream())
		{
			StreamReader reader = new StreamReader(stream, Encoding.ASCII);
			while (!string.IsNullOrEmpty(reader.ReadLine()))
			{
			}
			long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds() + shiftDays * 86400L;
			byte[] body = Encoding.ASCII.GetBytes("<serverTime>" + now + "</serverTime>");
			byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Type: text/xml\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n");
			stream.Write(head, 0, head.Length);
			stream.Write(body, 0, body.Length);
		}
	}

	/// <summary>
	/// Arguments: the port (8090) and the days to shift the clock by (0).
	/// </summary>
	public static void Main(string[] args)
	{
		ServerTimeServer server = new ServerTimeServer(args.Length > 0 ? int.Parse(args[0]) : 8090, args.Length > 1 ? int.Parse(args[1]) : 0);
		Console.WriteLine("Server time stand-in on http://127.0.0.1:" + server.port);
		Thread.Sleep(Timeout.Infinite);
	}
}
