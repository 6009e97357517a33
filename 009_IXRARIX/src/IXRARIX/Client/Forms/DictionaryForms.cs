// Data forms that the dictionaries module (DictionariesClientModule) opens for its reference entities; no file held them.
// Each shows the object it is opened on with a bound box per field (AutoDataForm).
using RaldaVia.Client;

namespace IXRARIX.Client
{
    public class AddressForm : AutoDataForm { }
    public class BuildFileForm : AutoDataForm { }
    public class CityForm : AutoDataForm { }
    public class CountryForm : AutoDataForm { }
    public class DistrictForm : AutoDataForm { }
    public class ExpertCertificateForm : AutoDataForm { }
    public class ExpertDiplomForm : AutoDataForm { }
    public class ExpertExcludeForm : AutoDataForm { }
    public class ExpertIncludeForm : AutoDataForm { }
    public class ExpertKategoryForm : AutoDataForm { }
    public class ExpertPrepareForm : AutoDataForm { }
    public class ExpertRequisiteForm : AutoDataForm { }
    public class ExpertSpecialityForm : AutoDataForm { }
    public class ExpertUchStForm : AutoDataForm { }
    public class F001TfomsForm : AutoDataForm { }
    public class F002SmoForm : AutoDataForm { }
    public class F003MoForm : AutoDataForm { }
    public class F004ExpertForm : AutoDataForm { }
    public class F014DenyLexemForm : AutoDataForm { }
    public class F014DenyReasonForm : AutoDataForm { }
    public class F014DenyTypeForm : AutoDataForm { }
    public class MKBForm : AutoDataForm { }
    public class MesForm : AutoDataForm { }
    public class MoAddressForm : AutoDataForm { }
    public class MoCapitaTariffForm : AutoDataForm { }
    public class MoDepartmentForm : AutoDataForm { }
    public class MoDepartmentWithoutLicensesForm : AutoDataForm { }
    public class MoLicenseForm : AutoDataForm { }
    public class MoServiceForm : AutoDataForm { }
    public class PlanDictionaryForm : AutoDataForm { }
    public class PoliticalDistrictForm : AutoDataForm { }
    public class RajonForm : AutoDataForm { }
    public class RegionForm : AutoDataForm { }
    public class SmoDefectForm : AutoDataForm { }
    public class StreetForm : AutoDataForm { }
    public class T001ServicesForm : AutoDataForm { }
    public class T002DoctorForm : AutoDataForm { }
    public class V019VmpMethodForm : AutoDataForm { }
}
