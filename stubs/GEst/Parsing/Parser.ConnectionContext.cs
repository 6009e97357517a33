// Stands in for the framework's GEst.Parsing.Parser: a connection context by name. While it is open, the server's
// processes run in a transaction of their own on that connection (the settings' connection of that name, else the
// main one), apart from the running process's transaction, and what they save is committed when it closes.
using System;
using GEst.Server.Processing;

namespace GEst.Parsing
{
	public partial class Parser
	{
		public static IDisposable GetConnectionContext(string connectionName)
		{
			return ServerProcessor.Isolated(connectionName);
		}

		/// <summary>The same context, in the form with a second flag that IES's bill import passes (false).</summary>
		public static IDisposable GetConnectionContext(string connectionName, bool flag)
		{
			return GetConnectionContext(connectionName);
		}
	}
}
