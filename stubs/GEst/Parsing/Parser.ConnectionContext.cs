// Stands in for the framework's Parser.GetConnectionContext: for the scope's time, the server's database work on this
// thread goes to the named connection (a connection string of that name; the server's own when there is none), in a
// transaction of its own apart from the running process's one, committed when the scope closes.
using System;
using System.Configuration;
using GEst.Server.Processing;

namespace GEst.Parsing
{
	public partial class Parser
	{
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
			private readonly IDisposable scope;

			public ConnectionContext(string name)
			{
				connectionName = name;
				scope = ServerProcessor.Isolated(CurrentConnectionString);
			}

			public void Dispose()
			{
				scope.Dispose();
				connectionName = outer;
			}
		}
	}
}
