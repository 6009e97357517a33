<<<<<<< HEAD
// Stands in for the framework's Parser.GetConnectionContext: for the scope's time, the server's database work on this
// thread goes to the named connection (a connection string of that name; the server's own when there is none).
using System;
using System.Configuration;
=======
// Stands in for the framework's GEst.Parsing.Parser: a connection context by name. While it is open, the server's
// processes run in a transaction of their own on that connection (the settings' connection of that name, else the
// main one), apart from the running process's transaction, and what they save is committed when it closes.
using System;
using GEst.Server.Processing;
>>>>>>> t008b

namespace GEst.Parsing
{
	public partial class Parser
	{
<<<<<<< HEAD
		[ThreadStatic]
		private static string connectionName;

		/// <summary>The connection string the thread's database work uses now.</summary>
		public static string CurrentConnectionString
		{
			get
			{
				var named = connectionName == null ? null : ConfigurationManager.ConnectionStrings[connectionName];
				return named?.ConnectionString ?? GEst.Server.Configuration.ConnectionString;
			}
		}

		public static IDisposable GetConnectionContext(string name, bool transactional = true)
		{
			return new ConnectionContext(name);
		}

		private sealed class ConnectionContext : IDisposable
		{
			private readonly string outer = connectionName;

			public ConnectionContext(string name)
			{
				connectionName = name;
			}

			public void Dispose()
			{
				connectionName = outer;
			}
=======
		public static IDisposable GetConnectionContext(string connectionName)
		{
			return ServerProcessor.Isolated(connectionName);
		}

		/// <summary>The same context, in the form with a second flag that IES's bill import passes (false).</summary>
		public static IDisposable GetConnectionContext(string connectionName, bool flag)
		{
			return GetConnectionContext(connectionName);
>>>>>>> t008b
		}
	}
}
