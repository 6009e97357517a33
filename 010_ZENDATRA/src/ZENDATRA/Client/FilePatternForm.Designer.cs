namespace ZENDATRA.Client
{
    partial class FilePatternForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.VerificationPatternLabel = new System.Windows.Forms.Label();
            this.PatternLabel = new System.Windows.Forms.Label();
            this.XsdSchemaLabel = new System.Windows.Forms.Label();
            this.LoadBulkSchemaLabel = new System.Windows.Forms.Label();
            this.ProcedureLabel = new System.Windows.Forms.Label();
            this.VersionLabel = new System.Windows.Forms.Label();
            this.VerificationPatternRaldaViaLinkBox = new GEst.UI.DbcLinkBox();
            this.PatternDbcTextBox = new GEst.UI.DbcTextBox();
            this.XsdSchemaDbcTextBox = new GEst.UI.DbcTextBox();
            this.LoadBulkSchemaDbcTextBox = new GEst.UI.DbcTextBox();
            this.ProcedureDbcTextBox = new GEst.UI.DbcTextBox();
            this.VersionDbcTextBox = new GEst.UI.DbcTextBox();
            this.IsRequiredDbcCheckBox = new GEst.UI.DbcCheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.CheckRegex = new System.Windows.Forms.Button();
            this.TestText = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.InputLoadXsd = new System.Windows.Forms.Button();
            this.InputLoadBulk = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.presetProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // VerificationPatternLabel
            // 
            this.VerificationPatternLabel.AutoSize = true;
            this.VerificationPatternLabel.Location = new System.Drawing.Point(9, 7);
            this.VerificationPatternLabel.Name = "VerificationPatternLabel";
            this.VerificationPatternLabel.Size = new System.Drawing.Size(103, 13);
            this.VerificationPatternLabel.TabIndex = 0;
            this.VerificationPatternLabel.Text = "Паттерн проверки:";
            // 
            // PatternLabel
            // 
            this.PatternLabel.AutoSize = true;
            this.PatternLabel.Location = new System.Drawing.Point(9, 43);
            this.PatternLabel.Name = "PatternLabel";
            this.PatternLabel.Size = new System.Drawing.Size(52, 13);
            this.PatternLabel.TabIndex = 2;
            this.PatternLabel.Text = "Паттерн:";
            // 
            // XsdSchemaLabel
            // 
            this.XsdSchemaLabel.AutoSize = true;
            this.XsdSchemaLabel.Location = new System.Drawing.Point(9, 82);
            this.XsdSchemaLabel.Name = "XsdSchemaLabel";
            this.XsdSchemaLabel.Size = new System.Drawing.Size(63, 13);
            this.XsdSchemaLabel.TabIndex = 4;
            this.XsdSchemaLabel.Text = "Xsd Схема:";
            // 
            // LoadBulkSchemaLabel
            // 
            this.LoadBulkSchemaLabel.AutoSize = true;
            this.LoadBulkSchemaLabel.Location = new System.Drawing.Point(9, 119);
            this.LoadBulkSchemaLabel.Name = "LoadBulkSchemaLabel";
            this.LoadBulkSchemaLabel.Size = new System.Drawing.Size(116, 13);
            this.LoadBulkSchemaLabel.TabIndex = 6;
            this.LoadBulkSchemaLabel.Text = "Загрузка bulk схемы:";
            // 
            // ProcedureLabel
            // 
            this.ProcedureLabel.AutoSize = true;
            this.ProcedureLabel.Location = new System.Drawing.Point(9, 156);
            this.ProcedureLabel.Name = "ProcedureLabel";
            this.ProcedureLabel.Size = new System.Drawing.Size(65, 13);
            this.ProcedureLabel.TabIndex = 8;
            this.ProcedureLabel.Text = "Процедура:";
            // 
            // VersionLabel
            // 
            this.VersionLabel.AutoSize = true;
            this.VersionLabel.Location = new System.Drawing.Point(9, 192);
            this.VersionLabel.Name = "VersionLabel";
            this.VersionLabel.Size = new System.Drawing.Size(47, 13);
            this.VersionLabel.TabIndex = 10;
            this.VersionLabel.Text = "Версия:";
            // 
            // VerificationPatternRaldaViaLinkBox
            // 
            this.VerificationPatternRaldaViaLinkBox.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.VerificationPatternRaldaViaLinkBox.EnteredText = "";
            this.VerificationPatternRaldaViaLinkBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.VerificationPatternRaldaViaLinkBox.Location = new System.Drawing.Point(12, 23);
            this.VerificationPatternRaldaViaLinkBox.Name = "VerificationPatternRaldaViaLinkBox";
            this.VerificationPatternRaldaViaLinkBox.Size = new System.Drawing.Size(320, 20);
            this.VerificationPatternRaldaViaLinkBox.TabIndex = 1;
            // 
            // PatternDbcTextBox
            // 
            this.PatternDbcTextBox.Location = new System.Drawing.Point(12, 59);
            this.PatternDbcTextBox.Name = "PatternDbcTextBox";
            this.PatternDbcTextBox.Size = new System.Drawing.Size(320, 20);
            this.PatternDbcTextBox.TabIndex = 3;
            this.PatternDbcTextBox.TextChanged += new System.EventHandler(this.PatternDbcTextBox_TextChanged);
            // 
            // XsdSchemaDbcTextBox
            // 
            this.XsdSchemaDbcTextBox.Location = new System.Drawing.Point(12, 98);
            this.XsdSchemaDbcTextBox.Name = "XsdSchemaDbcTextBox";
            this.XsdSchemaDbcTextBox.Size = new System.Drawing.Size(320, 20);
            this.XsdSchemaDbcTextBox.TabIndex = 5;
            // 
            // LoadBulkSchemaDbcTextBox
            // 
            this.LoadBulkSchemaDbcTextBox.Location = new System.Drawing.Point(12, 135);
            this.LoadBulkSchemaDbcTextBox.Name = "LoadBulkSchemaDbcTextBox";
            this.LoadBulkSchemaDbcTextBox.Size = new System.Drawing.Size(320, 20);
            this.LoadBulkSchemaDbcTextBox.TabIndex = 7;
            // 
            // ProcedureDbcTextBox
            // 
            this.ProcedureDbcTextBox.Location = new System.Drawing.Point(12, 172);
            this.ProcedureDbcTextBox.Name = "ProcedureDbcTextBox";
            this.ProcedureDbcTextBox.Size = new System.Drawing.Size(320, 20);
            this.ProcedureDbcTextBox.TabIndex = 9;
            // 
            // VersionDbcTextBox
            // 
            this.VersionDbcTextBox.Location = new System.Drawing.Point(12, 208);
            this.VersionDbcTextBox.Name = "VersionDbcTextBox";
            this.VersionDbcTextBox.Size = new System.Drawing.Size(147, 20);
            this.VersionDbcTextBox.TabIndex = 11;
            // 
            // IsRequiredDbcCheckBox
            // 
            this.IsRequiredDbcCheckBox.AutoSize = true;
            this.IsRequiredDbcCheckBox.Location = new System.Drawing.Point(210, 211);
            this.IsRequiredDbcCheckBox.Name = "IsRequiredDbcCheckBox";
            this.IsRequiredDbcCheckBox.Size = new System.Drawing.Size(101, 17);
            this.IsRequiredDbcCheckBox.TabIndex = 13;
            this.IsRequiredDbcCheckBox.Text = "Обязательный";
            this.IsRequiredDbcCheckBox.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(9, 7);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(103, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Паттерн проверки:";
            // 
            // CheckRegex
            // 
            this.CheckRegex.Enabled = false;
            this.CheckRegex.Location = new System.Drawing.Point(165, 247);
            this.CheckRegex.Name = "CheckRegex";
            this.CheckRegex.Size = new System.Drawing.Size(75, 22);
            this.CheckRegex.TabIndex = 14;
            this.CheckRegex.Text = "Проверить";
            this.CheckRegex.UseVisualStyleBackColor = true;
            this.CheckRegex.Click += new System.EventHandler(this.button1_Click);
            // 
            // TestText
            // 
            this.TestText.Location = new System.Drawing.Point(12, 247);
            this.TestText.Name = "TestText";
            this.TestText.Size = new System.Drawing.Size(147, 20);
            this.TestText.TabIndex = 15;
            this.TestText.TextChanged += new System.EventHandler(this.TestText_TextChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(9, 231);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(108, 13);
            this.label2.TabIndex = 16;
            this.label2.Text = "Проверить паттерн:";
            // 
            // InputLoadXsd
            // 
            this.InputLoadXsd.Location = new System.Drawing.Point(338, 98);
            this.InputLoadXsd.Name = "InputLoadXsd";
            this.InputLoadXsd.Size = new System.Drawing.Size(75, 22);
            this.InputLoadXsd.TabIndex = 17;
            this.InputLoadXsd.Text = "Обзор";
            this.InputLoadXsd.UseVisualStyleBackColor = true;
            this.InputLoadXsd.Click += new System.EventHandler(this.InputLoadXsd_Click);
            // 
            // InputLoadBulk
            // 
            this.InputLoadBulk.Location = new System.Drawing.Point(338, 133);
            this.InputLoadBulk.Name = "InputLoadBulk";
            this.InputLoadBulk.Size = new System.Drawing.Size(75, 22);
            this.InputLoadBulk.TabIndex = 18;
            this.InputLoadBulk.Text = "Обзор";
            this.InputLoadBulk.UseVisualStyleBackColor = true;
            this.InputLoadBulk.Click += new System.EventHandler(this.InputLoadBulk_Click);
            // 
            // FilePatternForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.InputLoadBulk);
            this.Controls.Add(this.InputLoadXsd);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.TestText);
            this.Controls.Add(this.CheckRegex);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.VerificationPatternLabel);
            this.Controls.Add(this.VerificationPatternRaldaViaLinkBox);
            this.Controls.Add(this.PatternLabel);
            this.Controls.Add(this.PatternDbcTextBox);
            this.Controls.Add(this.XsdSchemaLabel);
            this.Controls.Add(this.XsdSchemaDbcTextBox);
            this.Controls.Add(this.LoadBulkSchemaLabel);
            this.Controls.Add(this.LoadBulkSchemaDbcTextBox);
            this.Controls.Add(this.ProcedureLabel);
            this.Controls.Add(this.ProcedureDbcTextBox);
            this.Controls.Add(this.VersionLabel);
            this.Controls.Add(this.VersionDbcTextBox);
            this.Controls.Add(this.IsRequiredDbcCheckBox);
            this.FetchMode = default(GEst.UI.FetchMode);
            this.MaximumSize = new System.Drawing.Size(454, 302);
            this.MinimumSize = new System.Drawing.Size(415, 271);
            this.Name = "FilePatternForm";
            this.Size = new System.Drawing.Size(454, 302);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.presetProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private GEst.UI.DbcLinkBox VerificationPatternRaldaViaLinkBox;
        private GEst.UI.DbcTextBox PatternDbcTextBox;
        private GEst.UI.DbcTextBox XsdSchemaDbcTextBox;
        private GEst.UI.DbcTextBox LoadBulkSchemaDbcTextBox;
        private GEst.UI.DbcTextBox ProcedureDbcTextBox;
        private GEst.UI.DbcTextBox VersionDbcTextBox;
        private GEst.UI.DbcCheckBox IsRequiredDbcCheckBox;
        private System.Windows.Forms.Label VerificationPatternLabel;
        private System.Windows.Forms.Label PatternLabel;
        private System.Windows.Forms.Label XsdSchemaLabel;
        private System.Windows.Forms.Label LoadBulkSchemaLabel;
        private System.Windows.Forms.Label ProcedureLabel;
        private System.Windows.Forms.Label VersionLabel;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button CheckRegex;
        private System.Windows.Forms.TextBox TestText;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button InputLoadXsd;
        private System.Windows.Forms.Button InputLoadBulk;
    }
}
