/*
 * Edits a FILE_PATTERN object: during control setup each data-aware control is bound to one of its
 * fields, and the handlers read and write that same object through FilePattern. A test box lets
 * the user try the Pattern field as a regular expression against sample text, and two browse
 * buttons fill the schema path fields from a file dialog.
 */
using System;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using GEst;
using GEst.Common.Fields;
using ZENDATRA.Entities;

namespace ZENDATRA.Client
{
    public partial class FilePatternForm : ZENDATRADataForm
    {
        /// <summary>
        /// Casts the form's bound data object on every access, so the cast throws if the form holds
        /// some other type.
        /// </summary>
        FILE_PATTERN FilePattern { get { return (FILE_PATTERN) DataObjectAtPath; } }

        public FilePatternForm()
            : base()
        {
            InitializeComponent();
        }

        protected override void CustomInitControls()
        {
            VerificationPatternRaldaViaLinkBox.SetDataPath(FILE_PATTERN.sipVerificationPattern);
            Connect(VerificationPatternRaldaViaLinkBox);

            PatternDbcTextBox.SetDataPath(FILE_PATTERN.siaPattern);
            Connect(PatternDbcTextBox);
            
            XsdSchemaDbcTextBox.SetDataPath(FILE_PATTERN.siaXsdSchema);
            Connect(XsdSchemaDbcTextBox);
            
            LoadBulkSchemaDbcTextBox.SetDataPath(FILE_PATTERN.siaLoadBulkSchema);
            Connect(LoadBulkSchemaDbcTextBox);
            
            ProcedureDbcTextBox.SetDataPath(FILE_PATTERN.siaProcedure);
            Connect(ProcedureDbcTextBox);
            
            VersionDbcTextBox.SetDataPath(FILE_PATTERN.siaVersion);
            Connect(VersionDbcTextBox);
            
            IsRequiredDbcCheckBox.SetDataPath(FILE_PATTERN.siaIsRequired);
            Connect(IsRequiredDbcCheckBox);
        }

        /// <summary>
        /// Passes only if some match covers the whole test text. With pattern \d+ and text "123"
        /// the match has length 3 and passes, while "12a" gives the match "12" of length 2 and
        /// fails. A pattern that cannot be parsed, or a null one (ArgumentNullException derives
        /// from ArgumentException), is reported as a failure instead of throwing.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            MatchCollection allMaches;
            try
            {
                allMaches = Regex.Matches(TestText.Text, FilePattern.Pattern.Value);
            }
            catch (ArgumentException)
            {
                MessageBox.Show("Паттерн не прошел проверку.", "Паттерн");
                return;
            }

            // A match as long as the text must start at index 0 and run to its end, so this is a
            // full-text test.
            foreach (Match matchObj in allMaches)
                if (TestText.Text.Length == matchObj.Length)
                {
                    MessageBox.Show("Паттерн прошел проверку.", "Паттерн");
                    return;
                }

            MessageBox.Show("Паттерн не прошел проверку.", "Паттерн");
        }

        private void InputLoadXsd_Click(object sender, EventArgs e)
        {
            var file = new OpenFileDialog();
            if (!FilePattern.XsdSchema.IsNull)
                file.FileName = FilePattern.XsdSchema.Value;
            if (file.ShowDialog() == DialogResult.OK)
            {
                // The path is written to the object directly, so the bound box is refreshed
                // afterwards to show it.
                FilePattern.XsdSchema.Value = file.FileName;
                XsdSchemaDbcTextBox.RefreshData();
            }
        }

        private void InputLoadBulk_Click(object sender, EventArgs e)
        {
            var file = new OpenFileDialog();
            if (!FilePattern.LoadBulkSchema.IsNull)
                file.FileName = FilePattern.LoadBulkSchema.Value;
            if (file.ShowDialog() == DialogResult.OK)
            {
                FilePattern.LoadBulkSchema.Value = file.FileName;
                LoadBulkSchemaDbcTextBox.RefreshData();
            }
        }

        /// <summary>
        /// Both handlers compute the same condition, so the button state follows edits to either
        /// the sample text or the pattern.
        /// </summary>
        private void TestText_TextChanged(object sender, EventArgs e)
        {
            CheckRegex.Enabled = TestText.Text != null && FilePattern.Pattern.Value != null;
        }

        private void PatternDbcTextBox_TextChanged(object sender, EventArgs e)
        {
            CheckRegex.Enabled = TestText.Text != null && FilePattern.Pattern.Value != null;
        }
    }
}
