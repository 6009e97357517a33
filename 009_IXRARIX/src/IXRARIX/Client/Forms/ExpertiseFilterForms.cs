// Data forms that the expertise filters editor (ExpertiseFiltersEditiorClientModule) opens for criteria, groupings and folders; no file held them.
// Each shows the object it is opened on with a bound box per field (AutoDataForm).
using RaldaVia.Client;

namespace IXRARIX.Client
{
    public class CriteriaGroupForm : AutoDataForm { }
    public class CriteriaItemCodeForm : AutoDataForm { }
    public class CriteriaItemLexemForm : AutoDataForm { }
    public class ExpertiseErrorForm : AutoDataForm { }
    public class InsuredCheckCriteriaForm : AutoDataForm { }
    public class MedicalActGroupingForm : AutoDataForm { }
    public class MedicalExpertiseFolderForm : AutoDataForm { }
    public class MedicalRequestGroupingForm : AutoDataForm { }
}
