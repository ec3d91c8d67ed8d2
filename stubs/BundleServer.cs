// Stand-in for the package-list server behind checkForApk's URL, which can't be had here: it
// serves the files in bundles/ over HTTP on 127.0.0.1, to WWW pointed at it by http_proxy.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

public class BundleServer {
	TcpListener listener;

	public BundleServer (int port = 0) {
		listener = new TcpListener (IPAddress.Loopback, port);
		listener.Start ();
		new Thread (Serve) { IsBackground = true }.Start ();
	}

	public int port { get { return ((IPEndPoint)listener.LocalEndpoint).Port; } }

	public void Stop () {
		listener.Stop ();
	}

	/// <summary>
	/// Answers each request by the file name at the end of its path, or 404.
	/// </summary>
	void Serve () {
		try {
			while (true) {
				using (TcpClient client = listener.AcceptTcpClient ()) {
					NetworkStream stream = client.GetStream ();
					StreamReader reader = new StreamReader (stream);
					string target = reader.ReadLine ().Split (' ')[1];
					while (reader.ReadLine () != "") {
					}
					string file = Path.Combine (AppContext.BaseDirectory, "bundles", Path.GetFileName (target));
					byte[] body = File.Exists (file) ? File.ReadAllBytes (file) : new byte[0];
					string status = File.Exists (file) ? "200 OK" : "404 Not Found";
					stream.Write (Encoding.ASCII.GetBytes ("HTTP/1.1 " + status + "\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n"));
					stream.Write (body);
				}
			}
		} catch (SocketException) {
			// Stop ends the wait for the next request.
		}
	}
}
