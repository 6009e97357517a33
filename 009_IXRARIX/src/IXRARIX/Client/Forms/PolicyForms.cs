// Data forms that the policy, attachment, patient, import and stop-list modules (Policy, Attachment, Patient, Import, TFomsImport, UniteObjects, FSS, FOMSPolicyPackets) open for their records; no file held them.
// Each shows the object it is opened on with a bound box per field (AutoDataForm).
using RaldaVia.Client;

namespace IXRARIX.Client
{
    public class AttachmentInfoForm : AutoDataForm { }
    public class CustomInsuredPolicyForm : AutoDataForm { }
    public class DocumentForm : AutoDataForm { }
    public class InsuredContactForm : AutoDataForm { }
    public class OldPersonForm : AutoDataForm { }
    public class PolicyPersonbForm : AutoDataForm { }
    public class PrInsuredForm : AutoDataForm { }
    public class FindInsuredForm : AutoDataForm { }
    public class FindAttachmentsInsuredForm : AutoDataForm { }
    public class AttachmentInfoFileForm : AutoDataForm { }
    public class FomsPolicyAnalisationForm : AutoDataForm { }
    public class ZagsPackForm : AutoDataForm { }
    public class PatientForm : AutoDataForm { }
    public class StopListForm : AutoDataForm { }
    public class RepListForm : AutoDataForm { }
    public class RepListItemForm : AutoDataForm { }
    public class FssFileForm : AutoDataForm { }
}
