using System;
using System.Configuration;
using System.IO;

namespace RaldaVia.Update.Server {
	/// <summary>
	/// Settings of the update server, read from the appSettings of its exe.config.
	/// </summary>
	public static class Configuration {
		/// <summary>
		/// The address HttpService listens on, e.g. http://127.0.0.1:8085/; null when HTTP is off.
		/// </summary>
		public static string HttpHostUrl {
			get { return ConfigurationManager.AppSettings["HttpHostUrl"]; }
		}

		/// <summary>
		/// The folder of versions: one subfolder per application, one subfolder per version in it.
		/// </summary>
		public static string VersionsFolder {
			get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ConfigurationManager.AppSettings["VersionsFolder"] ?? "versions"); }
		}
	}
}
