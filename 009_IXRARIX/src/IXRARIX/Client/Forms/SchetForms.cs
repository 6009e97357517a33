// Data forms that the invoice modules (Economist, EconomistOMS, MedicalExpertise, ViewForForeignSMO) open for invoices, their records, cases and services; no file held them.
// Each shows the object it is opened on with a bound box per field (AutoDataForm).
using RaldaVia.Client;

namespace IXRARIX.Client
{
    public class SchetForm : AutoDataForm { }
    public class SchetZapForm : AutoDataForm { }
    public class SchetUslForm : AutoDataForm { }
    public class OmsSchetSluchForm : AutoDataForm { }
    public class MtrSchetSluchForm : AutoDataForm { }
    public class SchetSluchAccomplishedForm : AutoDataForm { }
    public class ActItemErrorsForm : AutoDataForm { }
    public class SchetActForm : AutoDataForm { }
    public class SchetSluchConsForm : AutoDataForm { }
    public class SchetSluchOnkDiagForm : AutoDataForm { }
    public class SchetSluchOnkProtForm : AutoDataForm { }
    public class SchetUslNaprForm : AutoDataForm { }
    public class SchetUslOnkForm : AutoDataForm { }
    public class SchetUslOnkLekPrDateForm : AutoDataForm { }
    public class SchetUslOnkLekPrForm : AutoDataForm { }
    public class SchetPeriodForm : AutoDataForm { }
}
