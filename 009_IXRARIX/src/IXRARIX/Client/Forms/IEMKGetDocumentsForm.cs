// The form of a patient's IEMK documents (IEMKClientModule opens it with the patient's id at the IEMK
// service); no file held it. A data form naming the patient id its documents are asked for.
using System.Windows.Forms;
using RaldaVia.Client;

namespace IXRARIX.Client.DataForms.IEMK
{
    public class IEMKGetDocumentsForm : RaldaViaDataForm
    {
        public string PatientId { get; private set; }

        public IEMKGetDocumentsForm(string patientId)
        {
            PatientId = patientId;
            Size = new System.Drawing.Size(600, 80);
            Controls.Add(new Label { Text = patientId, Left = 12, Top = 12, Width = 570 });
        }
    }
}
