using System.Collections.Generic;
using System.Linq;

namespace Providers
{
    internal class EntryProvider : ItemProviderBase
    {
        protected override IEnumerable<ResultItem> GetItems()
        {
            // Short-circuit guards skip the lookup when nothing is current or the scope resolves
            // to null; the descriptor stays null then.
            var descriptor = Host.CurrentScope.GetCurrent() != null && Host.ScopeResolver.Resolve(Host.CurrentScope.GetCurrent()) != null ? DescriptorRegistry.Map.Find(Host.KeyFormatter.Format(Host.ValueAccessor.GetValue(Host.ScopeResolver.Resolve(Host.CurrentScope.GetCurrent()))).ToString()) : null;
            if (descriptor != null)
                return Host.SequenceBuilder.Build(descriptor).Cast<ResultItem>();
            // Returns null, not an empty sequence, when no descriptor matches.
            return null;
        }
    }
}
