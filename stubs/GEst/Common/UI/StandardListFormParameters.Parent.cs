// Stand-in for the framework's list parameters (GEst.Common.UI.StandardListFormParameters): the object whose list it is.
namespace GEst.Common.UI
{
    public partial class StandardListFormParameters
    {
        /// <summary>The object the list's records belong to (e.g. a group for its conditions), or null.</summary>
        public object ParentObject { get; set; }
    }
}
