/*
 * Binds each editor control to an attribute or child collection of the verification pattern that
 * the form shows, and handles adding a file pattern. To add one, the user picks a verification
 * pattern from a modal list. The pick is stored on a new child of the current pattern, then the
 * list is refreshed and the form is marked dirty.
 */
using System.Windows.Forms;
using GEst.UI;
using GEst.UI.Common;
using GEst.Common;
using GEst.Expression;
using GEst.Processes.UI;

using GEst.Common.UI;

namespace ZENDATRA.Client
{
    /// <summary>
    /// Класс, описывающий пользовательскую форму для отображения и ввода данных об паттернах
    /// </summary>
    public partial class VerificationPatternForm : ZENDATRADataForm
    {
        public VerificationPatternForm()
        {
            // CustomInitControls dereferences the designer-created controls, so they must exist
            // before it runs.
            InitializeComponent();
        }

        /// <summary>
        /// Инициализация контролов, их доступности и видимости, связь контролов с сущностями.
        /// </summary>
        protected override void CustomInitControls()
        {
            #region user code (initializing UI controls)
            // Each pair sets a control's path on the pattern entity and then registers the control
            // with the form through Connect. The two list views bind child collections instead of
            // scalar attributes.
            NamePatternDbcTextBox.SetDataPath(ZENDATRA.Entities.VERIFICATION_PATTERN.siaNamePattern);
            Connect(NamePatternDbcTextBox);
            DescrDbcTextBox.SetDataPath(ZENDATRA.Entities.VERIFICATION_PATTERN.siaDescr);
            Connect(DescrDbcTextBox);
            VersionDbcTextBox.SetDataPath(ZENDATRA.Entities.VERIFICATION_PATTERN.siaVersion);
            Connect(VersionDbcTextBox);
            IgnoreFileCountDbcCheckBox.SetDataPath(ZENDATRA.Entities.VERIFICATION_PATTERN.siaIgnoreFileCount);
            Connect(IgnoreFileCountDbcCheckBox);
            ProcedureDbcTextBox.SetDataPath(ZENDATRA.Entities.VERIFICATION_PATTERN.siaProcedure);
            Connect(ProcedureDbcTextBox);
            FilePatternsDbcListView2.SetDataPath(ZENDATRA.Entities.VERIFICATION_PATTERN.sicFilePatterns);
            Connect(FilePatternsDbcListView2);
            LoadSettingsPatternssDbcListView2.SetDataPath(ZENDATRA.Entities.VERIFICATION_PATTERN.sicLoadSettingsPatternss);
            Connect(LoadSettingsPatternssDbcListView2);
            #endregion
        }
        
        #region Обработчики событий формы
        
        /// <summary>
        /// Cancellable handler for the file-pattern list's add action.
        /// </summary>
        private void FilePatternsDbcListView2_OnAdd(object sender, DbcListViewCancelEventArgs e)
        {
            var visFN481VERIFICATION_PATTERNA148ZENDATRA_VERIFICATION_PATTERN = (Entities.VERIFICATION_PATTERN)OpenListProcess
                .OpenListModal(new StandardListFormParameters
                {
                    Entity = "ZENDATRA.VERIFICATION_PATTERN"
                        , AutoSelectNewObject = true, MultiSelect = false });
            // A null result from the modal list sets e.Cancel, so no child is created and the form
            // is not marked dirty.
            if (visFN481VERIFICATION_PATTERNA148ZENDATRA_VERIFICATION_PATTERN == null)
            {
                e.Cancel = true;
                return;
            }
            // Adds a new child to the current pattern's file-pattern collection and assigns the
            // picked pattern to it.
            var visFN481FILE_PATTERNA148ZENDATRA_VERIFICATION_PATTERN =
                (ZENDATRA.Entities.FILE_PATTERN)VerificationPattern.FilePatterns.AddNewChild()
                ;
            visFN481FILE_PATTERNA148ZENDATRA_VERIFICATION_PATTERN.VerificationPattern =
                visFN481VERIFICATION_PATTERNA148ZENDATRA_VERIFICATION_PATTERN;
            // Reloads the list so that the newly added child row appears.
            FilePatternsDbcListView2.NeedMoreData();
            FilePatternsDbcListView2.RefreshData();

            // Flags the form as having unsaved changes.
            this.SetDirty();
        }

        /// <summary>
        /// Direct cast, so a bound object of any other type throws InvalidCastException.
        /// </summary>
        private Entities.VERIFICATION_PATTERN VerificationPattern =>
            (ZENDATRA.Entities.VERIFICATION_PATTERN)DataObjectAtPath;
        #endregion
    }
}
