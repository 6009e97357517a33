// The process diagram form that SchemaClientStarter registers under its key; no file held it.
// A data form showing the diagram object's fields (AutoDataForm).
using RaldaVia.Client;
using RaldaVia.Common;

namespace IXRARIX.Client
{
    public class DiagramForm : AutoDataForm
    {
        public static readonly ComponentKey Key = new ComponentKey("IES", "DiagramForm");
    }
}
