/*
 * Supplies dictionary service links for the current session's company, taken from its company
 * settings.
 */
using System.Collections.Generic;
using System.Linq;
using IXRARIX.Entities;
using RaldaVia.Entities;

namespace DictionaryServiceLinks
{
    internal class CompanySettingsServiceLinkProvider : ServiceLinkProviderBase
    {
        protected override IEnumerable<DICTIONARY_SERVICE_LINK> GetDictionaryServiceLinks()
        {
            // The lookup runs only when a session context and its company exist, with the company
            // id formatted into the holder's string key; otherwise the settings stay null.
            COMPANY_SETTINGS settings = CurrentSession.GetContext() != null && SessionContextExtensions.GetCompany(CurrentSession.GetContext()) != null ? ((SettingsHolder<string, COMPANY_SETTINGS>)CompanySettingsHolder.CurrentHolder).GetValue(CompanyKeyFormatter.Format(CompanyIdReader.GetId(SessionContextExtensions.GetCompany(CurrentSession.GetContext()))).ToString()) : null;
            if (settings != null)
            {
               return CompanyServiceLinks.GetLinks(settings).Cast<DICTIONARY_SERVICE_LINK>();
            }
            else
            {
                // Callers get null, not an empty sequence.
                return null;
            }
        }
    }
}
