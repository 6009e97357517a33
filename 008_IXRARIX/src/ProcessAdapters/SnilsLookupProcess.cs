/*
 * Serves ITI_9: Execute passes the lpuCode and snils parameters to clq.peq and writes a Response
 * XML holding either a Result with the returned text or an Error with the exception text. A
 * SocketException instead sends a Fault to the output, yet the Response text is still written
 * afterwards. The private helpers create a TCP socket and exchange one framed text message over
 * it, reading until an end marker appears.
 */
namespace ProcessAdapters
{
	public class SnilsLookupProcess : ProcessCore.ProcessHandlerBase
	{
		public override System.Collections.Generic.List<ProcessModel.ProcessDescriptor> GetProcessList()
		{
			System.Collections.Generic.List<ProcessModel.ProcessDescriptor>
				processes = Services2.bag.lnb(this);
			processes.Add(new ProcessModel.ProcessDescriptor("ITI_9", (string)null));
			return processes;
		}

		/// <summary>
		/// Builds an IPv4 TCP stream socket, passes 120000 to both ckf.pbj and ckf.pbk for it, then
		/// hands it with host and port to ckg.pbm.
		/// </summary>
		private static System.Net.Sockets.Socket CreateSocket(string host, int port)
		{
			System.Net.Sockets.Socket
				socket = new System.Net.Sockets.Socket(System.Net.Sockets.AddressFamily.InterNetwork,
				               System.Net.Sockets.SocketType.Stream,
				               System.Net.Sockets.ProtocolType.Tcp);
			Services2.ckf.pbj(socket, 120000);
			Services2.ckf.pbk(socket, 120000);
			Services2.ckg.pbm(socket, host, port);
			return socket;
		}

		private static string SendRequest(string host, int port, string message)
		{
			// The message is placed between the pbo(11) text and the pbo(28) plus pbo(13) text,
			// then turned into bytes by xz.hpb with xy.hoz() and sent in one call.
			string
				request =
			Services2.xc.hlm(
			Services2.ckh.pbo(11).ToString(), message,
			Services2.ckh.pbo(28).ToString(),
			Services2.ckh.pbo(13).ToString());
			byte[]
				requestBytes =
				Services2.xz.hpb(
				Services2.xy.hoz(), request);
			System.Net.Sockets.Socket
				socket =
			Services2.cki.pbq(host, port);
			// This socket, obtained from cki.pbq, gets 6000 in the same two calls where
			// CreateSocket uses 120000.
			Services2.ckf.pbj(socket, 6000);
			Services2.ckj.pbt(socket, requestBytes, requestBytes.Length, System.Net.Sockets.SocketFlags.None);
			int
				received = 0;
			Services2.ckf.pbk(socket, 6000);
			// The reply is read in chunks through a 65536-byte buffer until the end marker
			// arrives or the connection is closed.
			byte[]
				buffer = new byte[65536];
			System.IO.MemoryStream
				data = new System.IO.MemoryStream();
			// The pbo(28) text that closes the request is also the marker searched for in the
			// reply.
			string
				endMarker = Services2.ckh.pbo(28).ToString();
			while ((received = Services2.ckj.b8529f091e1b400d9549d9cdc661cb4e(socket, buffer, buffer.Length, System.Net.Sockets.SocketFlags.None)) > 0)
			{
				data.Write(buffer, 0, received);
				// Everything received so far is decoded again after each chunk, so a marker split
				// across two chunks is still found. Only the first data.Length bytes of GetBuffer
				// hold data, because the underlying array can be larger.
				if (Services2.abe.iaa(
				Services2.xy.hoz(), data.GetBuffer(), 0, (int)data.Length).Contains(endMarker))
					break;
			}
			// The reply is returned with its marker included; a reply cut short by a closed
			// connection is returned as it stands.
			string
				response =
				Services2.abe.iaa(
				Services2.xy.hoz(), data.GetBuffer(), 0, (int)data.Length);
			Services2.ckk.pbv(socket);
			return response
				;
		}

		public override void Execute(RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput output)
		{
			System.Text.StringBuilder
				response = new System.Text.StringBuilder();
			using (System.IO.StringWriter stringWriter = new System.IO.StringWriter(response))
			using (System.Xml.XmlTextWriter writer = new System.Xml.XmlTextWriter(stringWriter))
			{
				Services2.clp.ab2da7a8ffb94d8f8b98e62315a235e0(writer, "Response");
				string
					result = "";
				try
				{
					string
						lpuCode =
					Services2.bai.d59113371c674690a4d8418a15b1a51a(process, "lpuCode") as string;
					string
						snils =
					Services2.bai.d59113371c674690a4d8418a15b1a51a(process, "snils") as string;
					string
						status = "";
					string
						message = "";
					// peq fills result, status and message, and only result is written into the
					// XML.
					Services2.clq.peq(lpuCode, snils, out result, out status, out message);
					Services2.clp.ab2da7a8ffb94d8f8b98e62315a235e0(writer, "Result");
					Services2.clp.pen(writer, result);
					Services2.acl.ido(writer); }
				catch (System.Net.Sockets.SocketException socketException) { Services2.bdn.lzo(output, "Fault", new System.Exception(
				Services2.tt.be44f80f01f44eefbc57252e9d635264(socketException), socketException)); }
				catch (System.Exception exception)
				{
				Services2.aaq.hyv(
				Services2.FileNameBuilder.hqx("ITI_9 Exception: ",
				Services2.ExceptionFormatter.hfp(exception)),
				"ITI_9",
				RaldaVia.Common.Logging.LogLevel.Error);
					Services2.clp.ab2da7a8ffb94d8f8b98e62315a235e0(writer, "Error");
				Services2.clp.pen(writer,
				Services2.ExceptionFormatter.hfp(exception));
				Services2.acl.ido(writer); }
				Services2.acl.ido(writer);
			}
			Services2.bdn.lzo(output, process,
			Services2.ExceptionFormatter.hfp(response));
		}
	}
}
