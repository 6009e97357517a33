/*
 * Narrows the dictionary service links from the base handler to the current company. When
 * LocalConfiguration has a CompanySettingsId, links that are not COMPANY_DICTIONARY_SERVICE pass
 * unchanged and company links pass only if their CompanySettings equals the current settings; with
 * no id, all links are returned.
 */
using System.Collections.Generic;
using RaldaVia.Entities;
using IXRARIX.Entities;
using System.Linq;

namespace IXRARIX.Server
{
    internal class DictionaryUpdateProcessHandler : RaldaVia.Server.DictionaryUpdateProcessHandler
    {
        protected override IEnumerable<DICTIONARY_SERVICE_LINK> AcquireServiceLinks()
        {
            var serviceLinks = base.AcquireServiceLinks();

            var cs = LocalConfiguration.CompanySettingsId.HasValue ?
                CompanySettingsHolder.CurrentHolder[LocalConfiguration.CompanySettingsId.Value]
                : null;

            if (cs != null)
            {
                return serviceLinks.Where(sl =>
                {
                    var cds = cs.Apartment[sl] as COMPANY_DICTIONARY_SERVICE;

                    return (cds != null && GEst.Common.BaseObject.Equals(cds.CompanySettings, cs)) || !(sl is COMPANY_DICTIONARY_SERVICE);
                });
            }
            else
            {
                return serviceLinks;
            }

        }
    }
}
