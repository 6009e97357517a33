/*
 * Orders F014_DENY_REASON items by their Osn value through the error-code comparer.
 */
using IXRARIX.Entities.ViewModels;

namespace IXRARIX.Entities.ViewModels.Comparators
{
    public class F014DenyReasonComparer : ErrorCodeComparer<F014_DENY_REASON>
    {
        public F014DenyReasonComparer()
            : base(dr => dr.Osn.Value)
        {
        }
    }
}
