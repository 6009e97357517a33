/*
 * An update client that reaches a .NET Remoting IServer at Configuration.ServerUri and supplies
 * the server calls for the UpdateClient base class's overridable steps.
 */
using System;
using System.Runtime.Remoting;
using RaldaVia.Update.Client.Properties;

using ICSharpCode.SharpZipLib.Zip;

namespace RaldaVia.Update.Client {
	public class RemotingUpdateClient : UpdateClient, IUpdateClient {
		IServer server;
		// Методы
		// Конструкторы
		public RemotingUpdateClient() {
		}

		public RemotingUpdateClient(string appName, Version version) : base(appName, version) {
			// GetObject only builds a proxy, and the server is first contacted on the first call
			// through it.
			server = (IServer)Activator.GetObject(typeof(IServer), Configuration.ServerUri);
		}

		protected override DownloadStatus BeginUpdate() {
			DownloadStatus bus = new DownloadStatus();
			server.BeginUpdate(this.AppName, base.AppVersion, out bus.UpdateSize, out bus.UpdateID);
			// A size of zero is treated as no update and yields null instead of a status.
			if (bus.UpdateSize == 0) {
				return null;
			}
			return bus;
		}
		protected override byte[] GetUpdateBlock(int offset, int size) {
			return server.GetUpdateBlock(base.DownloadStatus.UpdateID, offset, size);
		}
		public override bool IsPartialPackagePresentOnServer(DownloadStatus status) {
			return server.IsUpdatePresent(status.UpdateID);
		}
	}
}
