// Stand-in for the framework's client starter, its holders (RaldaVia.Client.ClientStarter): the cached-data
// holders a schema's client starter registers (IES's FactCalcSettingHolder, CompanySettingsHolder, ...) are
// loaded with the client, before its modules, as the server app starts its handlers; a holder that fails
// to load is logged and left empty.
using System;
using GEst.Common;
using RaldaVia.Common;

namespace RaldaVia.Client
{
    public partial class ClientStarter
    {
        void LoadHolders()
        {
            foreach (ComponentInfo component in Components)
            {
                var holder = component.Instance as IReloadableHolder;
                if (holder == null)
                    continue;
                try
                {
                    holder.Load();
                }
                catch (Exception ex)
                {
                    TraceWrapper.WriteLine("On Start: " + ex, holder.GetType().Name, RaldaVia.Common.Logging.LogLevel.Error);
                }
            }
        }
    }
}
