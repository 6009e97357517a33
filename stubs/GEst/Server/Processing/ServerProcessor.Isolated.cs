// Stands in for the framework's server transaction scope (GEst.Server.Processing.ServerProcessor): a scope apart
// from the running one, on the given connection string, committed when it is closed (Parser.GetConnectionContext): what
// it saved stays when the running process fails afterwards (ImportDataHandler's load history of a failed import).
using System;
using System.Linq;

namespace GEst.Server.Processing
{
    public partial class ServerProcessor
    {
        private string connectionString;

        public static IDisposable Isolated(string connectionString)
        {
            var running = current;
            current = null;
            var scope = new ServerProcessor { connectionString = connectionString };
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
                var kept = scope.priors.Keys.ToList();
                scope.Complete();
                scope.Dispose();
                current = running;
                for (var run = running; run != null; run = run.outer)
                    foreach (var bo in kept)
                        run.priors.Remove(bo);
            }
        }
    }
}
