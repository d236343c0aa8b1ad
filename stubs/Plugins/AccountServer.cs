// Stand-in for the game's account server (a game's server, not rebuilt): an HttpListener on
// 127.0.0.1 at a free port. ".../tool/signup" issues the next user id; ".../tool/status_check?...
// &usrId=N" answers result_code "0" for an id it has issued and "1" for any other. The ids it
// issues are kept in a file, as a server keeps its users.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

public class AccountServer
{
	HttpListener _Listener = new HttpListener();
	HashSet<string> _Issued = new HashSet<string>();
	string _StoreFile;

	/// <summary>The base URL, ending in "/".</summary>
	public string url { get; private set; }

	/// <summary>The issued ids are kept in aStoreFile, one a line, so that a later run knows them.</summary>
	public AccountServer(string aStoreFile)
	{
		_StoreFile = aStoreFile;
		if (File.Exists(aStoreFile)) _Issued.UnionWith(File.ReadAllLines(aStoreFile));
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		url = "http://127.0.0.1:" + port + "/";
		_Listener.Prefixes.Add(url);
		_Listener.Start();
		new Thread(Serve) { IsBackground = true }.Start();
	}

	public void Stop() { _Listener.Close(); }

	void Serve()
	{
		while (_Listener.IsListening)
		{
			HttpListenerContext context;
			try { context = _Listener.GetContext(); }
			catch (Exception) { return; }
			string path = context.Request.Url.AbsolutePath, body;
			lock (_Issued)
			{
				if (path.EndsWith("/tool/signup"))
				{
					string id = (_Issued.Count + 1).ToString();
					_Issued.Add(id);
					File.AppendAllText(_StoreFile, id + "\n");
					body = "{\"result_code\":\"0\",\"usrId\":\"" + id + "\"}";
				}
				else if (path.EndsWith("/tool/status_check"))
				{
					bool known = _Issued.Contains(context.Request.QueryString["usrId"] ?? string.Empty);
					body = "{\"result_code\":\"" + (known ? "0" : "1") + "\"}";
				}
				else
				{
					context.Response.StatusCode = 404;
					body = string.Empty;
				}
			}
			byte[] bytes = Encoding.UTF8.GetBytes(body);
			context.Response.ContentType = "application/json";
			context.Response.OutputStream.Write(bytes, 0, bytes.Length);
			context.Response.Close();
		}
	}
}
