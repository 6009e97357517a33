// Data forms of the FOMS message types ZP and A that the FOMS packets module (FOMSPolicyPacketsClientModule)
// names as its commands' control types, in the namespace the module imports; no file held them.
// Each shows the object it is opened on with a bound box per field (AutoDataForm).
using RaldaVia.Client;

namespace IES.FOMSPolicyPackets.Client.FomsMessageTypeZP
{
    public class FomsMessageTypeZPForm : AutoDataForm { }
    public class FomsMessageTypeAForm : AutoDataForm { }
}
