/*
 * Tariff check subclass that only overrides Name to return a fixed dash.
 */
namespace IXRARIX.Server.Expertise
{

    public class TariffCheckUslNorm80calc : TariffCheckBase
    {
        public override string Name
        {
            // NoInlining stops the JIT from inlining this getter into its callers.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return "-";
            }
        }

    }
}
