// Data forms that the modules open with more than the object (a constructor argument or a member the
// caller sets); no file held them. Each shows its object with a bound box per field (AutoDataForm); ReestrListForm
// is a list (StandardListForm).
using System.Collections;
using System.Windows.Forms;
using IXRARIX.Entities;
using RaldaVia.Client;

namespace IXRARIX.Client
{
    /// <summary>The list of invoices, policies or packets (EconomistMTRext, EconomistOMS, FOMSPolicyPackets,
    /// Policy), opened with the filter, search data or command that chose them: the objects of its entity that
    /// match its condition, under its caption, in its context.</summary>
    public class ReestrListForm : GEst.UI.StandardListForm
    {
        public object Filter { get; private set; }

        public ReestrListForm(object filter)
        {
            Filter = filter;
            var search = filter as OmsSchetSearchFormData;
            var reestr = filter as GEst.UI.Common.ReestrFilter;
            if (search != null)
                Parameters = new GEst.Common.UI.StandardListFormParameters { Entity = search.POID, Title = search.Caption, Condition = search.Condition, Context = search.ContextKey };
            else if (reestr != null)
                Parameters = new GEst.Common.UI.StandardListFormParameters { Entity = reestr.Entity, Title = reestr.Text, Condition = reestr.Expression, Context = reestr.Context };
            else if (filter is GEst.UI.Common.FormDescriptor)
                Parameters = ((GEst.UI.Common.FormDescriptor)filter).ToParameters();
        }
    }

    /// <summary>The complaint card (ControlRegistration, ControlRegistrationSecondLevel), opened with the
    /// module's feature flags.</summary>
    public class ControlRegistrationForm : AutoDataForm
    {
        public bool ForSPSecondLevel { get; private set; }
        public bool AddMoAttribute { get; private set; }
        public bool OpenSecondTab { get; private set; }

        public ControlRegistrationForm(bool forSPSecondLevel, bool addMoAttribute, bool openSecondTab)
        {
            ForSPSecondLevel = forSPSecondLevel;
            AddMoAttribute = addMoAttribute;
            OpenSecondTab = openSecondTab;
        }
    }

    /// <summary>The dictionary entry template of a mass edit (Dictionaries): its fields under a caption.</summary>
    public class IESAutoDataForm : AutoDataForm
    {
        public string Caption { get; private set; }
        public bool MassEdit { get; private set; }

        public IESAutoDataForm(string caption, bool massEdit)
        {
            Caption = caption;
            MassEdit = massEdit;
            Text = caption;
        }
    }

    /// <summary>A policy pack (ManagePolicyPacks), made by an SMO or by the fund.</summary>
    public class PolicyPackForm : AutoDataForm
    {
        public bool IsSMO { get; private set; }

        public PolicyPackForm(bool isSMO)
        {
            IsSMO = isSMO;
        }
    }

    /// <summary>The EKMP mismatch of a request item for one treatment case (MedicalExpertise).</summary>
    public class SchetSluchEKMPForm : AutoDataForm
    {
        public SCHET_SLUCH SchetSluch { get; private set; }

        public object DataObject
        {
            get { return Data; }
            set { Data = value; }
        }

        public SchetSluchEKMPForm(SCHET_SLUCH schetSluch)
        {
            SchetSluch = schetSluch;
        }
    }

    /// <summary>The EKMP facts of a request item for one treatment case (MedicalExpertise).</summary>
    public class MedicalRequestItemEKMPFactsForm : AutoDataForm
    {
        public SCHET_SLUCH SchetSluch { get; private set; }

        public MedicalRequestItemEKMPFactsForm(SCHET_SLUCH schetSluch)
        {
            SchetSluch = schetSluch;
        }
    }

    /// <summary>A generated report (VCRS), shown at once.</summary>
    public class GenericReportViewerForm : AutoDataForm
    {
        public GenericReportViewerForm(object report)
        {
            Data = report;
        }
    }

    /// <summary>A custom form of the lists (Lists); CustomFormInitialize applies its template (none: the
    /// object's own fields).</summary>
    public class CustomForm : AutoDataForm
    {
        public object Template { get; private set; }

        public void CustomFormInitialize(object template)
        {
            Template = template;
            RefreshData();
        }
    }

    /// <summary>The tariffs that one case's calculation applied (Economist).</summary>
    public class CalculateSluchForm : RaldaViaDataForm
    {
        readonly ListBox list = new ListBox { Dock = DockStyle.Fill };
        IList tariffList;

        public CalculateSluchForm()
        {
            Size = new System.Drawing.Size(600, 400);
            Controls.Add(list);
        }

        public IList TariffList
        {
            get { return tariffList; }
            set
            {
                tariffList = value;
                list.Items.Clear();
                if (value != null)
                    foreach (object item in value)
                        list.Items.Add(item);
            }
        }
    }
}
