using GEst.Common.Holders;
using IXRARIX.Entities;
using RaldaVia.Common;
using System;

namespace IXRARIX.Server.Holders
{
    /// <summary>
    /// Cache of the search criteria (SEARCH_CRITERIA and its kinds UPDATE_CRITERIA and
    /// DELETE_SCHET_OPTION) that the invoice imports pick by type, keyed by SearchSchetID.
    /// </summary>
    public class SearchCriteriaHolder : BaseObjectHolder<Guid, SEARCH_CRITERIA>
    {
        public static readonly ComponentKey Key = new("IES", "SearchCriteriaHolder");
        protected override Guid GetHashKey(SEARCH_CRITERIA bo) => bo.SearchSchetID.Value;

        public SearchCriteriaHolder()
        {
            Description = "Холдер критериев поиска";
            storedEntity = SEARCH_CRITERIA._Entity;
        }
    }
}
