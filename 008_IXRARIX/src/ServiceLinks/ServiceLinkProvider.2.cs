/*
 * Returns the service links from the settings of the current user's company, looked up by the
 * company ID as a string, and returns null when there is no user context, no company or no
 * settings entry.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using CacheTypes;
using IXRARIX.Entities;
using RaldaVia.Entities;

namespace ServiceLinks
{
    internal class ServiceLinkProvider : ServiceLinkProviderBase
    {
        protected override IEnumerable<DICTIONARY_SERVICE_LINK> GetServiceLinks()
        {
            COMPANY_SETTINGS settings = UserContext.Current != null && UserContext.Current.Company != null
                ? ((Dictionary2<string, COMPANY_SETTINGS>)CompanySettingsHolder.CurrentHolder).Get(UserContext.Current.Company.ID.Value.ToString())
                : null;
            if (settings != null)
            {
                // Cast is deferred, so an element that is not a DICTIONARY_SERVICE_LINK fails when
                // the caller enumerates it, not here.
                return ((IEnumerable)settings.sicServiceLinks).Cast<DICTIONARY_SERVICE_LINK>();
            }

            return null;
        }
    }
}
