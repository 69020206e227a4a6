// Stand-in for the game's stats server: answers the menu's version.php call with the pub lines of
// a data file and serves the pub image. Nothing is counted or stored but the number of requests.
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace StatsStandIn
{
	/// <summary>
	/// A small HTTP server on every address of the given port. It answers whatever host the
	/// request names, also when reached as an HTTP proxy (GET http://www.stats.example/...):
	/// GET /heli/version.php gives the seven lines of version.txt (provider, version, line1,
	/// line2, line3, url, image url) joined with '\n'; GET /heli/pubicon.png gives pubicon.png;
	/// anything else is 404. Both files are read from dataFolder at each request.
	/// </summary>
	public class StatsServer : IDisposable
	{
		private HttpListener listener;
		private Thread loop;
		private string dataFolder;
		private int requests;

		/// <summary>
		/// Requests received so far, answered or not.
		/// </summary>
		public int Requests {
			get { return requests; }
		}

		public StatsServer(int port, string dataFolder)
		{
			this.dataFolder = dataFolder;
			listener = new HttpListener();
			listener.Prefixes.Add("http://+:" + port + "/");
		}

		/// <summary>
		/// Starts listening; requests are answered on a background thread.
		/// </summary>
		public void Start()
		{
			listener.Start();
			loop = new Thread(Serve);
			loop.IsBackground = true;
			loop.Start();
		}

		/// <summary>
		/// Stops listening.
		/// </summary>
		public void Dispose()
		{
			if (listener.IsListening) {
				listener.Stop();
			}
			listener.Close();
			if (loop != null) {
				loop.Join();
			}
		}

		private void Serve()
		{
			while (true) {
				HttpListenerContext context;
				try {
					context = listener.GetContext();
				} catch (HttpListenerException) {
					return;
				} catch (ObjectDisposedException) {
					return;
				} catch (InvalidOperationException) {
					return;
				}
				Interlocked.Increment(ref requests);
				Answer(context);
			}
		}

		private void Answer(HttpListenerContext context)
		{
			HttpListenerResponse response = context.Response;
			string path = context.Request.Url.AbsolutePath;
			byte[] body;
			if (context.Request.HttpMethod == "GET" && path == "/heli/version.php") {
				string[] lines = File.ReadAllLines(Path.Combine(dataFolder, "version.txt"));
				body = Encoding.UTF8.GetBytes(string.Join("\n", lines));
				response.ContentType = "text/plain; charset=utf-8";
			} else if (context.Request.HttpMethod == "GET" && path == "/heli/pubicon.png") {
				body = File.ReadAllBytes(Path.Combine(dataFolder, "pubicon.png"));
				response.ContentType = "image/png";
			} else {
				body = Encoding.UTF8.GetBytes("not found");
				response.StatusCode = 404;
				response.ContentType = "text/plain; charset=utf-8";
			}
			response.ContentLength64 = body.Length;
			response.OutputStream.Write(body, 0, body.Length);
			response.Close();
		}
	}
}
