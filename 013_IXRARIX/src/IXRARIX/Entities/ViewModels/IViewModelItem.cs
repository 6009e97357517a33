namespace IXRARIX.Entities.ViewModels
{
    /// <summary>
    /// A row of a checked list view model: the object it shows, whether it is checked and whether it
    /// is the main (key) one among the checked.
    /// </summary>
    public interface IViewModelItem<out T>
    {
        T Owner { get; }
        bool IsSelected { get; set; }
        bool IsKeySelected { get; set; }
    }
}
