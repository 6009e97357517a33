/*
 * Returns the lookup items of the insurance source tied to the current session's user, found in a
 * shared cache by the user's source id as a string, or null when there is no session, user or
 * cached source.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Lookup
{
    internal class ItemLookupProvider : LookupProviderBase
    {
        protected override IEnumerable<LookupItem> GetItems()
        {
            #region construct
            // Both session and user are checked first so the id lookup never runs without a user.
            InsuranceSource.Record source = AppServices.Session.GetCurrent() != null && AppServices.Session.GetUser(AppServices.Session.GetCurrent()) != null
                ? ((RecordCacheBase<string, InsuranceSource.Record>)SharedCaches.EmptyCast).Find(AppServices.IdConverter.ToId(AppServices.UserFields.GetSourceId(AppServices.Session.GetUser(AppServices.Session.GetCurrent()))).ToString())
                : null;
            if (source != null)
            {
                return ((IEnumerable)AppServices.SourceItems.GetItems(source)).Cast<LookupItem>();
            }
            // Callers get null, not an empty sequence, when no source is found.
            return null;
            #endregion
        }
    }
}
