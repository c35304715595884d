// Stand-in on this machine for the game's discount server, which is not rebuilt: it serves files
// (discount.json and its image) over HTTP on loopback, for the example and the tests.
using System.Collections.Generic;
using System.Net;
using System.Threading;

public class LocalServer
{
	readonly HttpListener listener = new HttpListener();
	/// <summary>The served files by path, such as "/discount.json".</summary>
	public readonly Dictionary<string, byte[]> Files = new Dictionary<string, byte[]>();
	public readonly string Url;

	public LocalServer(int port)
	{
		Url = "http://127.0.0.1:" + port + "/";
		listener.Prefixes.Add(Url);
		listener.Start();
		new Thread(Serve) { IsBackground = true }.Start();
	}

	void Serve()
	{
		while (true)
		{
			HttpListenerContext context = listener.GetContext();
			byte[] body;
			Files.TryGetValue(context.Request.Url.AbsolutePath, out body);
			context.Response.StatusCode = body == null ? 404 : 200;
			if (body != null) context.Response.OutputStream.Write(body, 0, body.Length);
			context.Response.Close();
		}
	}
}
