using System.ComponentModel;
using GEst.UI;
using RaldaVia.Expressions;
using System.Windows.Forms;
using GEst.Processes.UI;
using GEst.Common.UI;
using GEst.Expression;
using GEst.UI.Common;
using System.Drawing;
using System.ComponentModel.Design;

namespace ZENDATRA.Client
{
    public partial class VerificationPatternForm
    {

        private GEst.UI.DbcTextBox NamePatternDbcTextBox;
        private GEst.UI.DbcTextBox DescrDbcTextBox;
        private GEst.UI.DbcTextBox VersionDbcTextBox;
        private GEst.UI.DbcCheckBox IgnoreFileCountDbcCheckBox;
        private GEst.UI.DbcTextBox ProcedureDbcTextBox;
        private GEst.UI.VCListViewTT FilePatternsDbcListView2;
        private GEst.UI.VCListViewTT LoadSettingsPatternssDbcListView2;
        private System.Windows.Forms.Label NamePatternLabel;
        private System.Windows.Forms.Label DescrLabel;
        private System.Windows.Forms.Label VersionLabel;
        private System.Windows.Forms.Label ProcedureLabel;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if(disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.NamePatternLabel = new System.Windows.Forms.Label();
            this.DescrLabel = new System.Windows.Forms.Label();
            this.VersionLabel = new System.Windows.Forms.Label();
            this.ProcedureLabel = new System.Windows.Forms.Label();
            this.NamePatternDbcTextBox = new GEst.UI.DbcTextBox();
            this.DescrDbcTextBox = new GEst.UI.DbcTextBox();
            this.VersionDbcTextBox = new GEst.UI.DbcTextBox();
            this.IgnoreFileCountDbcCheckBox = new GEst.UI.DbcCheckBox();
            this.ProcedureDbcTextBox = new GEst.UI.DbcTextBox();
            this.FilePatternsDbcListView2 = new GEst.UI.VCListViewTT();
            this.LoadSettingsPatternssDbcListView2 = new GEst.UI.VCListViewTT();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.presetProvider)).BeginInit();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // NamePatternLabel
            // 
            this.NamePatternLabel.AutoSize = true;
            this.NamePatternLabel.Location = new System.Drawing.Point(13, 4);
            this.NamePatternLabel.Name = "NamePatternLabel";
            this.NamePatternLabel.Size = new System.Drawing.Size(89, 13);
            this.NamePatternLabel.TabIndex = 0;
            this.NamePatternLabel.Text = "Наименование :";
            // 
            // DescrLabel
            // 
            this.DescrLabel.AutoSize = true;
            this.DescrLabel.Location = new System.Drawing.Point(13, 40);
            this.DescrLabel.Name = "DescrLabel";
            this.DescrLabel.Size = new System.Drawing.Size(60, 13);
            this.DescrLabel.TabIndex = 2;
            this.DescrLabel.Text = "Описание:";
            // 
            // VersionLabel
            // 
            this.VersionLabel.AutoSize = true;
            this.VersionLabel.Location = new System.Drawing.Point(13, 79);
            this.VersionLabel.Name = "VersionLabel";
            this.VersionLabel.Size = new System.Drawing.Size(47, 13);
            this.VersionLabel.TabIndex = 4;
            this.VersionLabel.Text = "Версия:";
            // 
            // ProcedureLabel
            // 
            this.ProcedureLabel.AutoSize = true;
            this.ProcedureLabel.Location = new System.Drawing.Point(13, 118);
            this.ProcedureLabel.Name = "ProcedureLabel";
            this.ProcedureLabel.Size = new System.Drawing.Size(68, 13);
            this.ProcedureLabel.TabIndex = 8;
            this.ProcedureLabel.Text = "Процедура :";
            // 
            // NamePatternDbcTextBox
            // 
            this.NamePatternDbcTextBox.Location = new System.Drawing.Point(16, 20);
            this.NamePatternDbcTextBox.Name = "NamePatternDbcTextBox";
            this.NamePatternDbcTextBox.Size = new System.Drawing.Size(224, 20);
            this.NamePatternDbcTextBox.TabIndex = 1;
            // 
            // DescrDbcTextBox
            // 
            this.DescrDbcTextBox.Location = new System.Drawing.Point(16, 56);
            this.DescrDbcTextBox.Name = "DescrDbcTextBox";
            this.DescrDbcTextBox.Size = new System.Drawing.Size(224, 20);
            this.DescrDbcTextBox.TabIndex = 3;
            // 
            // VersionDbcTextBox
            // 
            this.VersionDbcTextBox.Location = new System.Drawing.Point(16, 95);
            this.VersionDbcTextBox.Name = "VersionDbcTextBox";
            this.VersionDbcTextBox.Size = new System.Drawing.Size(105, 20);
            this.VersionDbcTextBox.TabIndex = 5;
            // 
            // IgnoreFileCountDbcCheckBox
            // 
            this.IgnoreFileCountDbcCheckBox.AutoSize = true;
            this.IgnoreFileCountDbcCheckBox.Location = new System.Drawing.Point(16, 160);
            this.IgnoreFileCountDbcCheckBox.Name = "IgnoreFileCountDbcCheckBox";
            this.IgnoreFileCountDbcCheckBox.Size = new System.Drawing.Size(207, 17);
            this.IgnoreFileCountDbcCheckBox.TabIndex = 7;
            this.IgnoreFileCountDbcCheckBox.Text = "Игнорирование количества файлов";
            this.IgnoreFileCountDbcCheckBox.UseVisualStyleBackColor = true;
            // 
            // ProcedureDbcTextBox
            // 
            this.ProcedureDbcTextBox.Location = new System.Drawing.Point(16, 134);
            this.ProcedureDbcTextBox.Name = "ProcedureDbcTextBox";
            this.ProcedureDbcTextBox.Size = new System.Drawing.Size(224, 20);
            this.ProcedureDbcTextBox.TabIndex = 9;
            // 
            // FilePatternsDbcListView2
            // 
            this.FilePatternsDbcListView2.BackTitleColor = System.Drawing.SystemColors.InactiveCaption;
            this.FilePatternsDbcListView2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.FilePatternsDbcListView2.Description = "Паттерн файлов:";
            this.FilePatternsDbcListView2.Dock = System.Windows.Forms.DockStyle.Top;
            this.FilePatternsDbcListView2.ExternalButtonsEnable = true;
            this.FilePatternsDbcListView2.GridLines = true;
            this.FilePatternsDbcListView2.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Clickable;
            this.FilePatternsDbcListView2.Location = new System.Drawing.Point(0, 0);
            this.FilePatternsDbcListView2.MultiSelect = false;
            this.FilePatternsDbcListView2.Name = "FilePatternsDbcListView2";
            this.FilePatternsDbcListView2.PrintButtonEnable = false;
            this.FilePatternsDbcListView2.SelectedObject = null;
            this.FilePatternsDbcListView2.ShowItemToolTips = true;
            this.FilePatternsDbcListView2.Size = new System.Drawing.Size(503, 110);
            this.FilePatternsDbcListView2.StyleType = null;
            this.FilePatternsDbcListView2.TabIndex = 11;
            this.FilePatternsDbcListView2.ToolTipBackColor = System.Drawing.Color.Black;
            this.FilePatternsDbcListView2.ToolTipText = "";
            this.FilePatternsDbcListView2.ViewFilter = null;
            this.FilePatternsDbcListView2.OnAdd += new GEst.UI.DbcListViewCancelEventHandler(this.FilePatternsDbcListView2_OnAdd);
            // 
            // LoadSettingsPatternssDbcListView2
            // 
            this.LoadSettingsPatternssDbcListView2.BackTitleColor = System.Drawing.SystemColors.InactiveCaption;
            this.LoadSettingsPatternssDbcListView2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.LoadSettingsPatternssDbcListView2.Description = "Загрузка настроек паттернов:";
            this.LoadSettingsPatternssDbcListView2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.LoadSettingsPatternssDbcListView2.ExternalButtonsEnable = true;
            this.LoadSettingsPatternssDbcListView2.GridLines = true;
            this.LoadSettingsPatternssDbcListView2.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Clickable;
            this.LoadSettingsPatternssDbcListView2.Location = new System.Drawing.Point(0, 109);
            this.LoadSettingsPatternssDbcListView2.MultiSelect = false;
            this.LoadSettingsPatternssDbcListView2.Name = "LoadSettingsPatternssDbcListView2";
            this.LoadSettingsPatternssDbcListView2.PrintButtonEnable = false;
            this.LoadSettingsPatternssDbcListView2.SelectedObject = null;
            this.LoadSettingsPatternssDbcListView2.ShowItemToolTips = true;
            this.LoadSettingsPatternssDbcListView2.Size = new System.Drawing.Size(503, 108);
            this.LoadSettingsPatternssDbcListView2.StyleType = null;
            this.LoadSettingsPatternssDbcListView2.TabIndex = 13;
            this.LoadSettingsPatternssDbcListView2.ToolTipBackColor = System.Drawing.Color.Black;
            this.LoadSettingsPatternssDbcListView2.ToolTipText = null;
            this.LoadSettingsPatternssDbcListView2.ViewFilter = null;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.LoadSettingsPatternssDbcListView2);
            this.panel1.Controls.Add(this.FilePatternsDbcListView2);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 234);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(503, 217);
            this.panel1.TabIndex = 14;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.NamePatternLabel);
            this.panel2.Controls.Add(this.ProcedureDbcTextBox);
            this.panel2.Controls.Add(this.ProcedureLabel);
            this.panel2.Controls.Add(this.NamePatternDbcTextBox);
            this.panel2.Controls.Add(this.IgnoreFileCountDbcCheckBox);
            this.panel2.Controls.Add(this.DescrLabel);
            this.panel2.Controls.Add(this.VersionDbcTextBox);
            this.panel2.Controls.Add(this.DescrDbcTextBox);
            this.panel2.Controls.Add(this.VersionLabel);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(503, 228);
            this.panel2.TabIndex = 15;
            // 
            // VerificationPatternForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.FetchMode = GEst.UI.FetchMode.Manual;
            this.MaximumSize = new System.Drawing.Size(503, 451);
            this.MinimumSize = new System.Drawing.Size(503, 451);
            this.Name = "VerificationPatternForm";
            this.Size = new System.Drawing.Size(503, 451);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.presetProvider)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
