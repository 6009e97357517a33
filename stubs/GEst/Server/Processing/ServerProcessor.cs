// Stands in for the framework's server transaction scope (GEst.Server.Processing.ServerProcessor): one per
// process run on the server thread (processes run inside it join it); a transaction on the settings' connection string is opened only when a
// handler asks for one, committed when the run completes and rolled back otherwise. As the store (Apartment.Root) stands in for
// the database, each run records each object its saves and deletes change there (KernelProcessHandler), as it was:
// when the run fails they are put back (a new one leaves the store) and the holders it reloaded load again. When it
// completes, a process around it that needs a transaction (Process.NeedTransaction) takes the record over, to put back
// if it fails itself; with none around it, what the run changed is kept and the store's data file written (Apartment.DataFile.cs).
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Threading;
using GEst.Common;
using GEst.Common.Fields;

namespace GEst.Server.Processing
{
    public partial class ServerProcessor : IDisposable
    {
        [ThreadStatic]
        private static ServerProcessor current;

        private readonly ServerProcessor outer;
        private readonly RaldaVia.Common.Process process;   // the process run in this scope (none for an isolated one)
        private readonly Dictionary<DbProviderFactory, IDbTransaction> transactions = new Dictionary<DbProviderFactory, IDbTransaction>();
        private bool completed;
        // the run's record: each object as it was before the run changed it in the store (its fields, and whether it was
        // stored), and the holders the run reloaded
        private readonly Dictionary<BaseObject, Prior> priors = new Dictionary<BaseObject, Prior>();
        private readonly List<IReloadableHolder> reloaded = new List<IReloadableHolder>();
        private bool pending;   // the data file waits for the run (Apartment.RunPending)

        public ServerProcessor(RaldaVia.Common.Process process = null)
        {
            this.process = process;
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
            var keeper = Keeper;
            if (keeper == null)
            {
                Settle();
                return;
            }
            foreach (var prior in priors)
                if (!keeper.priors.ContainsKey(prior.Key))
                    keeper.priors.Add(prior.Key, prior.Value);
            keeper.reloaded.AddRange(reloaded.Except(keeper.reloaded));
            if (pending && keeper.pending)
                Apartment.RunPending(false);
            keeper.pending |= pending;
            priors.Clear();
            reloaded.Clear();
            pending = false;
        }

        /// <summary>The nearest run around this one that keeps its record until it is done itself: a process that needs a
        /// transaction, or an isolated scope.</summary>
        private ServerProcessor Keeper
        {
            get
            {
                for (var run = outer; run != null; run = run.outer)
                    if (run.process == null || run.process.NeedTransaction)
                        return run;
                return null;
            }
        }

        /// <summary>The run's changes to the store are kept or put back: the data file waits for it no more.</summary>
        private void Settle()
        {
            priors.Clear();
            reloaded.Clear();
            if (pending)
                Apartment.RunPending(false);
            pending = false;
            Apartment.WriteDataFile();
        }

        /// <summary>A save or delete of the running process is about to change the object in the store.</summary>
        internal static void Changing(BaseObject bo)
        {
            var run = current;
            if (run == null || run.priors.ContainsKey(bo))
                return;
            if (!run.pending)
                Apartment.RunPending(true);
            run.pending = true;
            run.priors[bo] = new Prior(bo);
        }

        /// <summary>A holder loads its table again while a process runs.</summary>
        internal static void Reloading(IReloadableHolder holder)
        {
            var run = current;
            if (run != null && !run.reloaded.Contains(holder))
                run.reloaded.Add(holder);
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
            if (!completed)
            {
                foreach (Prior prior in priors.Values)
                    prior.Restore();
                var failed = reloaded.ToList();
                Settle();
                foreach (IReloadableHolder holder in failed)
                {
                    try
                    {
                        holder.Load();
                    }
                    catch (Exception ex)
                    {
                        RaldaVia.Common.TraceWrapper.WriteLine("On reload: " + ex, holder.GetType().Name, RaldaVia.Common.Logging.LogLevel.Error);
                    }
                }
            }
        }

        /// <summary>An object as it was in the store before the run changed it.</summary>
        private sealed class Prior
        {
            private readonly BaseObject bo;
            private readonly bool stored;
            private readonly List<Tuple<ObjectField, object, bool, bool>> fields = new List<Tuple<ObjectField, object, bool, bool>>();

            public Prior(BaseObject bo)
            {
                this.bo = bo;
                stored = bo.PrimaryKey != null && Apartment.Root.Find(bo.Description, bo.PrimaryKey) == bo;
                foreach (ObjectField field in bo.Fields)
                    if (!(field is GEst.Common.Collections.ChildList))
                        fields.Add(Tuple.Create(field, field.RawValue, field.IsAssigned, field.IsModified));
            }

            public void Restore()
            {
                if (!stored)
                {
                    // a new one leaves the store and its parents' child lists
                    if (bo.PrimaryKey != null && Apartment.Root.Find(bo.Description, bo.PrimaryKey) == bo)
                        Apartment.Root.Remove(bo);
                    foreach (ParentField parent in bo.Fields.OfType<ParentField>().Where(f => f.RawValue != null).ToList())
                        parent.Value = null;
                    return;
                }
                foreach (var field in fields)
                    field.Item1.Restore(field.Item2, field.Item3, field.Item4);
                Apartment.Root.Add(bo);
            }
        }
    }
}
