// Stand-in for the framework's data form (RaldaVia.Client.RaldaViaDataForm), its form commands: Save (the shown
// object through its save process, once its validation finds no error), the validation's errors shown on the
// controls bound to their attributes and in a message, and the window's close offering to save the changes.
using System;
using System.Windows.Forms;
using GEst;
using GEst.Common;
using GEst.UI;
using RaldaVia.Common;

namespace RaldaVia.Client
{
    public partial class RaldaViaDataForm
    {
        Form closingHost;

        /// <summary>Validates the shown object and, with no error, runs its save process; true when saved.</summary>
        public virtual bool Save()
        {
            var bo = Data as BaseObject;
            if (bo == null)
                return false;
            errorProvider.Clear();
            ValidateErrorsCollection errors = bo.Validate(new ValidationContext());
            if (errors.Count > 0)
            {
                ShowErrors(errors);
                return false;
            }
            ProcessOutput output = new Process(BaseObject.SaveProcessName, bo).Run();
            if (output.Errors.Count > 0)   // shown by the client's answer taking
                return false;
            IsDirty = false;
            return true;
        }

        /// <summary>Shows each error of the shown object beside the control bound to its attribute, and all of them in a message.</summary>
        public void ShowErrors(ValidateErrorsCollection errors)
        {
            foreach (ValidateError error in errors)
                foreach (IDbcControl control in ConnectedControls)
                    if (error.Object == Data && control.DataPath == error.Attribute)
                        errorProvider.SetError((Control)control, error.Message);
            MessageBox.Show(this, errors.ToString(), "Проверка данных", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            Form host = FindForm();
            if (host != null && host != closingHost)
            {
                closingHost = host;
                host.FormClosing += OnHostClosing;
            }
        }

        /// <summary>A window closed with changes asks whether to save them; a save that fails, or throws, keeps it open.</summary>
        void OnHostClosing(object sender, FormClosingEventArgs e)
        {
            if (e.Cancel || !IsDirty || ForceReadOnly || !(Data is BaseObject))
                return;
            switch (MessageBox.Show(this, "Сохранить изменения?", FindForm().Text, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question))
            {
                case DialogResult.Yes:
                    try
                    {
                        e.Cancel = !Save();
                    }
                    catch (Exception ex)
                    {
                        e.Cancel = true;
                        RaldaVia.Logging.RaldaViaLogManager.LogException(ex);
                    }
                    break;
                case DialogResult.Cancel:
                    e.Cancel = true;
                    break;
            }
        }
    }
}
