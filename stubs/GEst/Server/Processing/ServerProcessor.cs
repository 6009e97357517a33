// Stands in for the framework's server transaction scope (GEst.Server.Processing.ServerProcessor): one per
// process run on the server thread (processes run inside it join it); a transaction on the settings' connection string is opened only when a
// handler asks for one, committed when the run completes and rolled back otherwise;
// the outermost run's commit writes the store's data file (Apartment.DataFile.cs) after a save or delete.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Threading;

namespace GEst.Server.Processing
{
    public partial class ServerProcessor : IDisposable
    {
        [ThreadStatic]
        private static ServerProcessor current;

        private readonly ServerProcessor outer;
        private readonly Dictionary<DbProviderFactory, IDbTransaction> transactions = new Dictionary<DbProviderFactory, IDbTransaction>();
        private bool completed;

        public ServerProcessor()
        {
            outer = current;
            current = this;
        }

        public static ServerProcessor Current { get { return current; } }

        /// <summary>
        /// The SQL Server transaction of the running process (Microsoft.Data.SqlClient).
        /// </summary>
        public static IDbTransaction GetTransaction(out CancellationToken cancellationToken)
        {
            cancellationToken = CancellationToken.None;
            return GetTransaction(Microsoft.Data.SqlClient.SqlClientFactory.Instance);
        }

        public static IDbTransaction GetTransaction(DbProviderFactory factory)
        {
            if (current == null)
                throw new InvalidOperationException("Нет выполняемого на сервере процесса");
            return current.Open(factory);
        }

        private IDbTransaction Open(DbProviderFactory factory)
        {
            if (outer != null)
                return outer.Open(factory);
            IDbTransaction transaction;
            if (!transactions.TryGetValue(factory, out transaction))
            {
                var connection = factory.CreateConnection();
                connection.ConnectionString = connectionString ?? Configuration.ConnectionString;
                connection.Open();
                transaction = connection.BeginTransaction();
                transactions.Add(factory, transaction);
            }
            return transaction;
        }

        public void Complete()
        {
            foreach (var transaction in transactions.Values)
                transaction.Commit();
            completed = true;
            if (outer == null)
                GEst.Common.Apartment.WriteDataFile();
        }

        public void Dispose()
        {
            foreach (var transaction in transactions.Values)
            {
                var connection = transaction.Connection;
                if (!completed)
                    transaction.Rollback();
                transaction.Dispose();
                connection?.Dispose();
            }
            transactions.Clear();
            current = outer;
        }
    }
}
