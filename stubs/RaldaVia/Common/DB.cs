// Stands in for the framework's data access helpers (RaldaVia.Common.DB, ExecuteFlags, DateTimeEx): the
// provider (System.Data.SqlClient) and the running process's transaction (see ServerProcessor).
using System;
using System.Data;
using System.Data.Common;
using System.Threading;
using GEst.Server.Processing;

namespace RaldaVia.Common
{
    public static partial class DB
    {
        public static DbProviderFactory Provider { get { return System.Data.SqlClient.SqlClientFactory.Instance; } }

        public static IDbTransaction GetTransaction(ref CancellationToken cancellationToken)
        {
            return ServerProcessor.GetTransaction(Provider);
        }
    }

    public enum ExecuteFlags { Default = 0 }

    public static partial class DbCommandExtensions
    {
        public static int ExecuteNonQuery(this IDbCommand command, ExecuteFlags flags, CancellationToken cancellationToken, object state)
        {
            cancellationToken.ThrowIfCancellationRequested();
            return command.ExecuteNonQuery();
        }
    }

    public static partial class DateTimeEx
    {
        public static DateTime Now { get { return DateTime.Now; } }
    }
}
