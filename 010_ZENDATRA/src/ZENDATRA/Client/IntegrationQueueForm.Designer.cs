using GEst.UI;
using ZENDATRA.Entities;
using GEst.Expression;

namespace ZENDATRA.Client
{
	public class IntegrationQueueForm : ZENDATRADataForm
	{
		private System.ComponentModel.IContainer components = null;

		public IntegrationQueueForm()
			: base()
		{
			this.InitializeComponent();
		}

		private INTEGRATION_QUEUE IntegrationQueue => (INTEGRATION_QUEUE)this.DataObjectAtPath;

		protected override void CustomInitControls()
		{
			this.InputDbcTextBox.SetDataPath(INTEGRATION_QUEUE.siaInput);
			this.Connect(this.InputDbcTextBox);

			this.OutputDbcTextBox.SetDataPath(INTEGRATION_QUEUE.siaOutput);
			this.Connect(this.OutputDbcTextBox);

			this.TimeOutDbcNumBox.SetDataPath(INTEGRATION_QUEUE.siaTimeOut);
			this.Connect(this.TimeOutDbcNumBox);

			this.NameDbcTextBox.SetDataPath(INTEGRATION_QUEUE.siaName);
			this.Connect(this.NameDbcTextBox);

			this.ThreadCountDbcNumBox.SetDataPath(INTEGRATION_QUEUE.siaThreadCount);
			this.Connect(this.ThreadCountDbcNumBox);

			this.StateDbcComboBoxTbl.SetDataPath(INTEGRATION_QUEUE.sichState);
			this.Connect(StateDbcComboBoxTbl);

			this.LoadSettingsRaldaViaLinkBox.SetDataPath(INTEGRATION_QUEUE.sipLoadSettings);
			this.Connect(this.LoadSettingsRaldaViaLinkBox);
		}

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
			this.InputLabel = new System.Windows.Forms.Label();
			this.OutputLabel = new System.Windows.Forms.Label();
			this.TimeOutLabel = new System.Windows.Forms.Label();
			this.NameLabel = new System.Windows.Forms.Label();
			this.ThreadCountLabel = new System.Windows.Forms.Label();
			this.EntityTypeLabel = new System.Windows.Forms.Label();
			this.StateLabel = new System.Windows.Forms.Label();
			this.LoadSettingsLabel = new System.Windows.Forms.Label();
			this.InputDbcTextBox = new DbcTextBox();
			this.OutputDbcTextBox = new DbcTextBox();
			this.TimeOutDbcNumBox = new DbcNumBox();
			this.NameDbcTextBox = new DbcTextBox();
			this.ThreadCountDbcNumBox = new DbcNumBox();
			this.EntityTypeRaldaViaLinkBox = new DbcLinkBox();
			this.StateDbcComboBoxTbl = new DbcComboBoxTbl();
			this.LoadSettingsRaldaViaLinkBox = new DbcLinkBox();
			((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.presetProvider)).BeginInit();
			this.SuspendLayout();
			// 
			// InputLabel
			// 
			this.InputLabel.AutoSize = true;
			this.InputLabel.Location = new System.Drawing.Point(13, 10);
			this.InputLabel.Name = "InputLabel";
			this.InputLabel.Size = new System.Drawing.Size(61, 13);
			this.InputLabel.TabIndex = 0;
			this.InputLabel.Text = "Входящие:";
			// 
			// OutputLabel
			// 
			this.OutputLabel.AutoSize = true;
			this.OutputLabel.Location = new System.Drawing.Point(13, 49);
			this.OutputLabel.Name = "OutputLabel";
			this.OutputLabel.Size = new System.Drawing.Size(68, 13);
			this.OutputLabel.TabIndex = 2;
			this.OutputLabel.Text = "Исходящие:";
			// 
			// TimeOutLabel
			// 
			this.TimeOutLabel.AutoSize = true;
			this.TimeOutLabel.Location = new System.Drawing.Point(13, 163);
			this.TimeOutLabel.Name = "TimeOutLabel";
			this.TimeOutLabel.Size = new System.Drawing.Size(244, 13);
			this.TimeOutLabel.TabIndex = 4;
			this.TimeOutLabel.Text = "Время ожидания между запросами к очереди:";
			// 
			// NameLabel
			// 
			this.NameLabel.AutoSize = true;
			this.NameLabel.Location = new System.Drawing.Point(13, 84);
			this.NameLabel.Name = "NameLabel";
			this.NameLabel.Size = new System.Drawing.Size(104, 13);
			this.NameLabel.TabIndex = 6;
			this.NameLabel.Text = "Название очереди:";
			// 
			// ThreadCountLabel
			// 
			this.ThreadCountLabel.AutoSize = true;
			this.ThreadCountLabel.Location = new System.Drawing.Point(13, 201);
			this.ThreadCountLabel.Name = "ThreadCountLabel";
			this.ThreadCountLabel.Size = new System.Drawing.Size(184, 13);
			this.ThreadCountLabel.TabIndex = 8;
			this.ThreadCountLabel.Text = "Количество запускаемых потоков:";
			// 
			// EntityTypeLabel
			// 
			this.EntityTypeLabel.AutoSize = true;
			this.EntityTypeLabel.Location = new System.Drawing.Point(320, 10);
			this.EntityTypeLabel.Name = "EntityTypeLabel";
			this.EntityTypeLabel.Size = new System.Drawing.Size(74, 13);
			this.EntityTypeLabel.TabIndex = 10;
			this.EntityTypeLabel.Text = "Тип объекта:";
			// 
			// StateLabel
			// 
			this.StateLabel.AutoSize = true;
			this.StateLabel.Location = new System.Drawing.Point(13, 123);
			this.StateLabel.Name = "StateLabel";
			this.StateLabel.Size = new System.Drawing.Size(108, 13);
			this.StateLabel.TabIndex = 12;
			this.StateLabel.Text = "Состояние очереди:";
			// 
			// LoadSettingsLabel
			// 
			this.LoadSettingsLabel.AutoSize = true;
			this.LoadSettingsLabel.Location = new System.Drawing.Point(320, 49);
			this.LoadSettingsLabel.Name = "LoadSettingsLabel";
			this.LoadSettingsLabel.Size = new System.Drawing.Size(114, 13);
			this.LoadSettingsLabel.TabIndex = 14;
			this.LoadSettingsLabel.Text = "Настройка загрузки:";
			// 
			// InputDbcTextBox
			// 
			this.InputDbcTextBox.Location = new System.Drawing.Point(16, 26);
			this.InputDbcTextBox.Name = "InputDbcTextBox";
			this.InputDbcTextBox.Size = new System.Drawing.Size(245, 20);
			this.InputDbcTextBox.TabIndex = 1;
			// 
			// OutputDbcTextBox
			// 
			this.OutputDbcTextBox.Location = new System.Drawing.Point(16, 62);
			this.OutputDbcTextBox.Name = "OutputDbcTextBox";
			this.OutputDbcTextBox.Size = new System.Drawing.Size(245, 20);
			this.OutputDbcTextBox.TabIndex = 3;
			// 
			// TimeOutDbcNumBox
			// 
			this.TimeOutDbcNumBox.Location = new System.Drawing.Point(16, 179);
			this.TimeOutDbcNumBox.MaxValue = new decimal(new int[] { 100, 0, 0, 0 });
			this.TimeOutDbcNumBox.MinValue = new decimal(new int[] { 0, 0, 0, 0 });
			this.TimeOutDbcNumBox.Name = "TimeOutDbcNumBox";
			this.TimeOutDbcNumBox.Size = new System.Drawing.Size(101, 20);
			this.TimeOutDbcNumBox.TabIndex = 5;
			// 
			// NameDbcTextBox
			// 
			this.NameDbcTextBox.Location = new System.Drawing.Point(16, 100);
			this.NameDbcTextBox.Name = "NameDbcTextBox";
			this.NameDbcTextBox.Size = new System.Drawing.Size(245, 20);
			this.NameDbcTextBox.TabIndex = 7;
			// 
			// ThreadCountDbcNumBox
			// 
			this.ThreadCountDbcNumBox.Location = new System.Drawing.Point(16, 217);
			this.ThreadCountDbcNumBox.MaxValue = new decimal(new int[] { 100, 0, 0, 0 });
			this.ThreadCountDbcNumBox.MinValue = new decimal(new int[] { 0, 0, 0, 0 });
			this.ThreadCountDbcNumBox.Name = "ThreadCountDbcNumBox";
			this.ThreadCountDbcNumBox.Size = new System.Drawing.Size(101, 20);
			this.ThreadCountDbcNumBox.TabIndex = 9;
			// 
			// EntityTypeRaldaViaLinkBox
			// 
			this.EntityTypeRaldaViaLinkBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.EntityTypeRaldaViaLinkBox.EnteredText = "";
			this.EntityTypeRaldaViaLinkBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.EntityTypeRaldaViaLinkBox.Location = new System.Drawing.Point(323, 26);
			this.EntityTypeRaldaViaLinkBox.Name = "EntityTypeRaldaViaLinkBox";
			this.EntityTypeRaldaViaLinkBox.Size = new System.Drawing.Size(245, 20);
			this.EntityTypeRaldaViaLinkBox.TabIndex = 11;
			// 
			// StateDbcComboBoxTbl
			// 
			this.StateDbcComboBoxTbl.AttributeMode = default(GEst.UI.ComboBoxAttributeMode);
			this.StateDbcComboBoxTbl.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.StateDbcComboBoxTbl.FormattingEnabled = true;
			this.StateDbcComboBoxTbl.Location = new System.Drawing.Point(16, 139);
			this.StateDbcComboBoxTbl.Name = "StateDbcComboBoxTbl";
			this.StateDbcComboBoxTbl.Size = new System.Drawing.Size(207, 21);
			this.StateDbcComboBoxTbl.TabIndex = 13;
			// 
			// LoadSettingsRaldaViaLinkBox
			// 
			this.LoadSettingsRaldaViaLinkBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.LoadSettingsRaldaViaLinkBox.EnteredText = "";
			this.LoadSettingsRaldaViaLinkBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.LoadSettingsRaldaViaLinkBox.Location = new System.Drawing.Point(323, 62);
			this.LoadSettingsRaldaViaLinkBox.Name = "LoadSettingsRaldaViaLinkBox";
			this.LoadSettingsRaldaViaLinkBox.Size = new System.Drawing.Size(245, 20);
			this.LoadSettingsRaldaViaLinkBox.TabIndex = 15;
			// 
			// IntegrationQueueForm
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.Controls.Add(this.InputLabel);
			this.Controls.Add(this.InputDbcTextBox);
			this.Controls.Add(this.OutputLabel);
			this.Controls.Add(this.OutputDbcTextBox);
			this.Controls.Add(this.TimeOutLabel);
			this.Controls.Add(this.TimeOutDbcNumBox);
			this.Controls.Add(this.NameLabel);
			this.Controls.Add(this.NameDbcTextBox);
			this.Controls.Add(this.ThreadCountLabel);
			this.Controls.Add(this.ThreadCountDbcNumBox);
			this.Controls.Add(this.EntityTypeLabel);
			this.Controls.Add(this.EntityTypeRaldaViaLinkBox);
			this.Controls.Add(this.StateLabel);
			this.Controls.Add(this.StateDbcComboBoxTbl);
			this.Controls.Add(this.LoadSettingsLabel);
			this.Controls.Add(this.LoadSettingsRaldaViaLinkBox);
			this.FetchMode = default(GEst.UI.FetchMode);
			this.MaximumSize = new System.Drawing.Size(690, 330);
			this.MinimumSize = new System.Drawing.Size(578, 245);
			this.Name = "IntegrationQueueForm";
			this.Size = new System.Drawing.Size(690, 330);
			((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.presetProvider)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		private DbcTextBox InputDbcTextBox;
		private DbcTextBox OutputDbcTextBox;
		private DbcNumBox TimeOutDbcNumBox;
		private DbcTextBox NameDbcTextBox;
		private DbcNumBox ThreadCountDbcNumBox;
		private DbcLinkBox EntityTypeRaldaViaLinkBox;
		private DbcComboBoxTbl StateDbcComboBoxTbl;
		private DbcLinkBox LoadSettingsRaldaViaLinkBox;
		private System.Windows.Forms.Label InputLabel;
		private System.Windows.Forms.Label OutputLabel;
		private System.Windows.Forms.Label TimeOutLabel;
		private System.Windows.Forms.Label NameLabel;
		private System.Windows.Forms.Label ThreadCountLabel;
		private System.Windows.Forms.Label EntityTypeLabel;
		private System.Windows.Forms.Label StateLabel;
		private System.Windows.Forms.Label LoadSettingsLabel;
	}
}
