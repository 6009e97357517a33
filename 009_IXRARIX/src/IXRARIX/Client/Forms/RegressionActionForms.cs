// Data forms that the regression action module (RegressionActionClientModule) opens for actions, their parties, cases and payments; no file held them.
// Each shows the object it is opened on with a bound box per field (AutoDataForm).
using RaldaVia.Client;

namespace IXRARIX.Client
{
    public class RegressionActionForm : AutoDataForm { }
    public class RaDefendantForm : AutoDataForm { }
    public class RaExecutionForm : AutoDataForm { }
    public class RaOplataForm : AutoDataForm { }
    public class RaRefereeForm : AutoDataForm { }
    public class RaRegactionSpecRegrIskForm : AutoDataForm { }
    public class RaRegactionVidDocForm : AutoDataForm { }
    public class RaSluchForm : AutoDataForm { }
    public class RaVictimForm : AutoDataForm { }
}
