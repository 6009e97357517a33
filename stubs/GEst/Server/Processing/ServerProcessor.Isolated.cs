// Stands in for the framework's server transaction scope (GEst.Server.Processing.ServerProcessor): a scope apart
// from the running one, on a named connection, committed when it is closed (Parser.GetConnectionContext).
using System;

namespace GEst.Server.Processing
{
    public partial class ServerProcessor
    {
        private string connectionString;

        public static IDisposable Isolated(string connectionName)
        {
            var running = current;
            current = null;
            (string cs, string provider) named;
            var scope = new ServerProcessor
            {
                connectionString = Configuration.ConnectionStrings.TryGetValue(connectionName ?? string.Empty, out named) ? named.cs : null
            };
            return new IsolatedScope(scope, running);
        }

        private sealed class IsolatedScope : IDisposable
        {
            private readonly ServerProcessor scope;
            private readonly ServerProcessor running;

            public IsolatedScope(ServerProcessor scope, ServerProcessor running)
            {
                this.scope = scope;
                this.running = running;
            }

            public void Dispose()
            {
                scope.Complete();
                scope.Dispose();
                current = running;
            }
        }
    }
}
