/*
 * Supplies dictionary service links from the current company's settings, falling back to the base
 * provider's links when no company settings are found.
 */
using System.Collections.Generic;
using System.Linq;
using IXRARIX.Entities;
using RaldaVia.Entities;
using RaldaVia.SDProcessing;
using SettingsRuntime;
using ServiceLinkCore;

namespace ServiceLinks
{
    internal class ServiceLinkProvider : ServiceLinkProviderBase
    {
        protected override IEnumerable<DICTIONARY_SERVICE_LINK> GetServiceLinks()
        {
            // Settings are looked up by the current company id as a string; a missing base or
            // company yields null.
            var compSettings = SD.GetCurrentBase() != null && SD.GetCurrentBase().CurrentCompany != null ? ((SettingsMap<string, COMPANY_SETTINGS>)CompanySettingsHolder.CurrentHolder).GetValue(SD.GetCurrentBase().CurrentCompany.CompanyId.Value.ToString())
                               : null;

            if (compSettings != null)
            {
                return compSettings.GetDICTIONARY_SERVICE_LINKList().Cast<DICTIONARY_SERVICE_LINK>();
            }

            return base.GetServiceLinks();
        }
    }
}
