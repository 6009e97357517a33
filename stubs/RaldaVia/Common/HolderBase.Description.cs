// Stands in for the framework's component holder (RaldaVia.Common.HolderBase), its shown name.
namespace RaldaVia.Common
{
    public abstract partial class HolderBase
    {
        /// <summary>Shown name of the holder.</summary>
        public string Description { get; set; }
    }
}
