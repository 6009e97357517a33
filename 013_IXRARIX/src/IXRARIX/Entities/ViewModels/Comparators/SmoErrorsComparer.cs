/*
 * Orders SMO error view items by their Code string through the error-code comparer.
 */
using IXRARIX.Entities.ViewModels;

namespace IXRARIX.Entities.ViewModels.Comparators
{
    public class SmoErrorsComparer : ErrorCodeComparer<SmoErrorsViewModelItem>
    {
        public SmoErrorsComparer()
            : base(se => se.Code)
        {
        }
    }
}
