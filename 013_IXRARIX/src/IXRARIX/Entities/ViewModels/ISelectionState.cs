using GEst.Common;

namespace IXRARIX.Entities.ViewModels
{
    /// <summary>
    /// The choice a checked list view model holds: its main (key) item and whether the objects' current
    /// items are to be removed.
    /// </summary>
    public interface ISelectionState
    {
        IViewModelItem<BaseObject> SelectedItem { get; }
        bool IsDeleteItems { get; set; }
    }
}
