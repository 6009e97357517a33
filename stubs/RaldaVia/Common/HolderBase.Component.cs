// Stands in for the framework's HolderBase, its component half: the starter's record of the holder (CI) and
// the holder's settings in it.
using System.Linq;
using GEst.Common;

namespace RaldaVia.Common
{
    public abstract partial class HolderBase
    {
        /// <summary>The starter's record of this holder (a record of its own when the starter made none).</summary>
        protected ComponentInfo CI
        {
            get
            {
                return Starter.CurrentStarter?.Components.FirstOrDefault(c => c.Instance == this)
                    ?? new ComponentInfo(null, GetType()) { Instance = this };
            }
        }

        /// <summary>A setting of this holder's component (null when not set).</summary>
        protected string GetParameterValue(string name)
        {
            string value;
            return CI.Parameters.TryGetValue(name, out value) ? value : null;
        }
    }
}
