// Data forms that the list, oncology and report modules (Lists, Oncology, ReportUnload) open for their records; no file held them.
// Each shows the object it is opened on with a bound box per field (AutoDataForm).
using RaldaVia.Client;

namespace IXRARIX.Client
{
    public class ListsSettingForm : AutoDataForm { }
    public class PropertyCustomForm : AutoDataForm { }
    public class OncologyMonitorForm : AutoDataForm { }
    public class ReportUnloadGenericForm : AutoDataForm { }
    public class ReportUnloadSimpleForm : AutoDataForm { }
}
