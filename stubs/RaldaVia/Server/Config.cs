// Stands in for the framework's server settings (RaldaVia.Server.Config): the folder of the files received from the clients,
// appSettings "FilesDirectory" (default: Files beside the server).
using System;
using System.Configuration;
using System.IO;

namespace RaldaVia.Server
{
	public static partial class Config
	{
		public static string getFilesDirectory()
		{
			return ConfigurationManager.AppSettings["FilesDirectory"] ?? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Files");
		}
	}
}
