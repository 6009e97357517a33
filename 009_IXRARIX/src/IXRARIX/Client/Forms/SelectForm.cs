// The filter form of a dictionary mass edit (DictionariesClientModule opens it modally and reads the
// chosen filter); no file held it. A data form naming the dictionary class; SelectedLexem is the
// filter set on it (null: no filter, which the caller warns about).
using System.Windows.Forms;
using GEst.Expression;
using RaldaVia.Client;

namespace IXRARIX.Client
{
    public class SelectForm : RaldaViaDataForm
    {
        public string ClassName { get; private set; }

        public Lexem SelectedLexem { get; set; }

        public SelectForm(string className)
        {
            ClassName = className;
            Size = new System.Drawing.Size(400, 80);
            Controls.Add(new Label { Text = className, Left = 12, Top = 12, Width = 370 });
        }
    }
}
