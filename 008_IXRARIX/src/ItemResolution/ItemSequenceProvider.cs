namespace ItemResolution
{
    using ar;
    using __n242648fc6da222a26aa02594;
    using __ncd6d6f397a26704042c9a5af;
    using __nada5d45895c35b72bd32039d;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using __n7e1d3462fa6dae969f50377c;
    using __n1636da766633314dd8d539e9;
    internal class ItemSequenceProvider : ItemProviderBase
    {
        protected override IEnumerable<Item> GetItems()
        {
            var reportRow = Session.Current() != null && Resolver.Resolve(Session.Current()) != null ? ((Registry<string, Record>)RegistryFactory.Records).Get(Formatter.Format(
                Converter.Convert(Resolver.Resolve(Session.Current()))).ToString()) : null;

            return reportRow != null
                ? ((IEnumerable)SequenceHelper.AsSequence(reportRow)).Cast<Item>()
                : null;
        }
    }
}
