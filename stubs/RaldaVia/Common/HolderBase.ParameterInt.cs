// Stands in for the framework's HolderBase, a holder's whole-number setting (FrzlMessagePackHolder's pool size and timeouts).
namespace RaldaVia.Common
{
    public abstract partial class HolderBase
    {
        /// <summary>A setting of this holder's component read as a whole number; the default when it is not set or not a number.</summary>
        protected int GetParameterValueInt(string name, int defaultValue)
        {
            int value;
            return int.TryParse(GetParameterValue(name), out value) ? value : defaultValue;
        }
    }
}
