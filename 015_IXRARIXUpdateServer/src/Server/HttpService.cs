using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using RaldaVia.Update.Common;
using RaldaVia.Update.Common.Logging;

namespace RaldaVia.Update.Server {
	/// <summary>
	/// Answers the HTTP update client: GET checkupdates?version=&amp;appname= gives an XML bool,
	/// GET getupdatefrom?version=&amp;appname= gives the zip package.
	/// </summary>
	public class HttpService {
		private HttpListener listener;

		public void StartService(Uri uri) {
			string prefix = uri.ToString();
			listener = new HttpListener();
			listener.Prefixes.Add(prefix.EndsWith("/") ? prefix : prefix + "/");
			listener.Start();
			new Thread(Listen) { IsBackground = true }.Start(listener);
			TraceWrapper.WriteLine("HTTP service started on " + uri, "UpdateServer", LogLevel.Information);
		}

		public void StopService() {
			if (listener != null) {
				listener.Close();
				listener = null;
			}
		}

		private void Listen(object state) {
			HttpListener listener = (HttpListener)state;
			while (listener.IsListening) {
				HttpListenerContext context;
				try {
					context = listener.GetContext();
				}
				catch (Exception) {
					return;
				}
				ThreadPool.QueueUserWorkItem(Answer, context);
			}
		}

		private void Answer(object state) {
			HttpListenerContext context = (HttpListenerContext)state;
			HttpListenerResponse response = context.Response;
			try {
				string command = context.Request.Url.Segments[context.Request.Url.Segments.Length - 1].ToLowerInvariant();
				string appName = context.Request.QueryString["appname"];
				Version version = new Version(context.Request.QueryString["version"]);
				string updateId;
				byte[] package = UpdateServer.GetPackage(appName, version, out updateId);
				byte[] data;
				if (command == "checkupdates") {
					response.ContentType = "text/xml";
					data = Encoding.UTF8.GetBytes("<?xml version=\"1.0\" encoding=\"utf-8\"?><boolean>" + (package != null ? "true" : "false") + "</boolean>");
				}
				else if (command == "getupdatefrom" && package != null) {
					response.ContentType = "application/zip";
					data = package;
				}
				else {
					response.StatusCode = (int)HttpStatusCode.NotFound;
					data = new byte[0];
				}
				response.ContentLength64 = data.Length;
				response.OutputStream.Write(data, 0, data.Length);
			}
			catch (Exception ex) {
				TraceWrapper.WriteLine(ex.ToString(), "UpdateServer", LogLevel.Error);
				response.StatusCode = (int)HttpStatusCode.InternalServerError;
			}
			finally {
				response.Close();
			}
		}
	}
}
