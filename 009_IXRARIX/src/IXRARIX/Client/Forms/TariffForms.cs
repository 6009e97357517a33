// Data forms that the tariff agreement, fact calculation and payment modules (TarifAgreement, SchetItemFactCalculating, LoadPayment) open for their records; no file held them.
// Each shows the object it is opened on with a bound box per field (AutoDataForm).
using RaldaVia.Client;

namespace IXRARIX.Client
{
    public class AgreementCoefficientForm : AutoDataForm { }
    public class AgreementTariffForm : AutoDataForm { }
    public class CoefficientLexemForm : AutoDataForm { }
    public class TariffGroupForm : AutoDataForm { }
    public class TariffParameterForm : AutoDataForm { }
    public class TariffSectionForm : AutoDataForm { }
    public class TariffAgreementForm2 : AutoDataForm { }
    public class TariffValueConditionForm : AutoDataForm { }
    public class TariffValueGroupForm : AutoDataForm { }
    public class PlanCutDictionaryForm : AutoDataForm { }
    public class FactCalculatingForm : AutoDataForm { }
    public class PaymentDataForm : AutoDataForm { }
    public class PaymentFomsForm : AutoDataForm { }
}
