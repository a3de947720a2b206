// Stand-in for the game's servers (time1/time2/config.cube-service.example) and the public time
// service the code names: one small HTTP server on 127.0.0.1 that answers as a proxy, so runs reach
// it through http_proxy and nothing leaves the machine. The time sources answer today's date in the
// form each caller parses; the config source answers the limits given on the command line.
//   dotnet run --project stubs/Server -- [PORT [YEAR-MONTH-DAY ad limits [HOST to keep down ...]]]
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

public class CubeServer
{
	TcpListener listener;
	public string limits;
	/// <summary>Hosts that answer 503, as a source that is down.</summary>
	public HashSet<string> down = new HashSet<string>();
	public event Action<string> Answered;

	public CubeServer(int port, string limits)
	{
		this.limits = limits;
		listener = new TcpListener(IPAddress.Loopback, port);
	}

	public int Port
	{
		get { return ((IPEndPoint)listener.LocalEndpoint).Port; }
	}

	public void Start()
	{
		listener.Start();
		Task.Run(async () =>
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
				_ = Task.Run(() => Serve(client));
			}
		});
	}

	public void Stop()
	{
		listener.Stop();
	}

	void Serve(TcpClient client)
	{
		using (client)
		{
			NetworkStream stream = client.GetStream();
			StreamReader reader = new StreamReader(stream, Encoding.ASCII);
			string[] request = (reader.ReadLine() ?? string.Empty).Split(' ');
			while (!string.IsNullOrEmpty(reader.ReadLine()))
			{
			}
			Uri uri;
			string body = null;
			if (request.Length == 3 && request[0] == "GET" && Uri.TryCreate(request[1], UriKind.Absolute, out uri))
			{
				body = down.Contains(uri.Host) ? null : Answer(uri.Host, DateTime.Now);
				if (Answered != null)
				{
					Answered(uri.Host + uri.PathAndQuery + " -> " + (body ?? "503"));
				}
			}
			byte[] content = Encoding.UTF8.GetBytes(body ?? string.Empty);
			string head = (body == null ? "HTTP/1.1 503 Service Unavailable" : "HTTP/1.1 200 OK") + "\r\nContent-Type: text/plain\r\nContent-Length: " + content.Length + "\r\nConnection: close\r\n\r\n";
			stream.Write(Encoding.ASCII.GetBytes(head));
			stream.Write(content);
		}
	}

	/// <summary>The body each source answers, or null for a host it does not serve.</summary>
	public string Answer(string host, DateTime now)
	{
		switch (host)
		{
		case "time1.cube-service.example":
		case "time2.cube-service.example":
			return now.Year + "-" + now.Month + "-" + now.Day;
		case "www.hko.gov.hk":
			// Its caller reads the first ten digits after '=' as Unix seconds.
			return "0=" + new DateTimeOffset(now).ToUnixTimeMilliseconds();
		case "config.cube-service.example":
			return limits;
		default:
			return null;
		}
	}

	static void Main(string[] args)
	{
		CubeServer server = new CubeServer(args.Length > 0 ? int.Parse(args[0]) : 8089, args.Length > 1 ? args[1] : "150-40-12");
		for (int i = 2; i < args.Length; i++)
		{
			server.down.Add(args[i]);
		}
		server.Answered += line => Console.WriteLine("answered " + line);
		server.Start();
		Console.WriteLine("cube server stand-in on 127.0.0.1:" + server.Port + " (use http_proxy=http://127.0.0.1:" + server.Port + ")");
		Thread.Sleep(Timeout.Infinite);
	}
}
