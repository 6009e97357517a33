/*
 * Gets the service links from the current session company's settings, looking them up in the
 * settings cache by the company id's text. Without a session or company, or when the cache has no
 * entry, it returns null rather than an empty sequence.
 */
namespace ServiceLinks
{
    using IXRARIX.Entities;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using RaldaVia.Entities;

    internal class ServiceLinkProvider : ServiceLinkProviderBase
    {
        protected override IEnumerable<RaldaVia.Entities.DICTIONARY_SERVICE_LINK> GetServiceLinks()
        {
            IXRARIX.Entities.COMPANY_SETTINGS companySettings = (BillingServices.SessionAccessor.GetCurrent() != null && BillingServices.SessionCompanyAccessor.GetCompany(BillingServices.SessionAccessor.GetCurrent()) != null) ? ((CacheBase<string, IXRARIX.Entities.COMPANY_SETTINGS>)IXRARIX.Entities.CompanySettingsHolder.CurrentHolder).Get(BillingServices.NullableHelper.GetValue(BillingServices.CompanyIdAccessor.GetId(BillingServices.SessionCompanyAccessor.GetCompany(BillingServices.SessionAccessor.GetCurrent()))).ToString()) : null;
            if (companySettings != null)
            {
                // Cast is deferred, so a link of the wrong type throws only when the sequence is
                // enumerated.
                return BillingServices.CompanySettingsAccessor.GetServiceLinks(companySettings).Cast<DICTIONARY_SERVICE_LINK>();
            }
            return null;
        }
    }
}
