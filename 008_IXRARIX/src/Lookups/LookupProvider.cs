using System.Collections.Generic;
using System.Linq;

namespace Lookups
{
    internal class LookupProvider : ProviderBase
    {
		protected override IEnumerable<ResultItem> LoadEntries()
        {
            IEnumerable<ResultItem> returnVar = null;
            ServiceHandle service = (RuntimeContext.SessionAccessor.GetCurrentSession() != null && RuntimeContext.UserResolver.GetUser(RuntimeContext.SessionAccessor.GetCurrentSession()) != null) ? SharedCache.Services.Get(RuntimeContext.NameFormatter.Format(RuntimeContext.KeyExtractor.GetKey(RuntimeContext.UserResolver.GetUser(RuntimeContext.SessionAccessor.GetCurrentSession()))).ToString()) : null;

            if (service != null)
            {
                returnVar = RuntimeContext.CollectionConverter.ToCollection(service).Cast<ResultItem>();
            }

            return returnVar;
        }
	}
}
