// Data forms that the medical expertise modules (MedicalExpertise, MedicalExpertiseComplaints, ReExpertise) open for expertises, requests, acts and their descriptions; no file held them.
// Each shows the object it is opened on with a bound box per field (AutoDataForm).
using RaldaVia.Client;

namespace IXRARIX.Client
{
    public class MRIFactCommentForm : AutoDataForm { }
    public class MainMedicalActForm : AutoDataForm { }
    public class MedicalActForm : AutoDataForm { }
    public class MedicalDescriptionForm : AutoDataForm { }
    public class MedicalErrorDescriptionAdditionalForm : AutoDataForm { }
    public class MedicalErrorDescriptionForm : AutoDataForm { }
    public class MedicalExpertiseForm : AutoDataForm { }
    public class MedicalExpertiseSchetForm : AutoDataForm { }
    public class MedicalRequestForm : AutoDataForm { }
    public class SchetSluchCostCorrectForm : AutoDataForm { }
    public class SchetSluchDescriptionForm : AutoDataForm { }
    public class AddedSchetForm : AutoDataForm { }
    public class ClaimForm : AutoDataForm { }
    public class ClaimStatusForm : AutoDataForm { }
    public class ExpertiseComplaintForm : AutoDataForm { }
    public class ClaimAttachmentDocForm : AutoDataForm { }
    public class ExpertiseAttachmentDocForm : AutoDataForm { }
    public class SmoExpertiseActForm : AutoDataForm { }
    public class MainSmoActForm : AutoDataForm { }
    public class SmoActForm : AutoDataForm { }
    public class SmoActItemForm : AutoDataForm { }
}
