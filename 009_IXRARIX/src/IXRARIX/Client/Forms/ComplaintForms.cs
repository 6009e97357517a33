// Data forms that the complaint modules (ControlRegistration, InsuredRights) open for complaints, statements and their handling; no file held them.
// Each shows the object it is opened on with a bound box per field (AutoDataForm).
using RaldaVia.Client;

namespace IXRARIX.Client
{
    public class ComplaintForm : AutoDataForm { }
    public class ComplaintItemForm : AutoDataForm { }
    public class ComplaintOrganizationForm : AutoDataForm { }
    public class HandlingForm : AutoDataForm { }
    public class OtherForm : AutoDataForm { }
    public class PropositionForm : AutoDataForm { }
    public class StatementForm : AutoDataForm { }
    public class ComplaintIPreviewForm : AutoDataForm { }
}
