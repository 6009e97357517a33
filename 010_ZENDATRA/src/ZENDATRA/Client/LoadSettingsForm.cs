/*
 * An editor form for one LOAD_SETTINGS object. It binds a name text box and two check boxes to the
 * object's attributes, and a list view to its collection of LOAD_SETTINGS_PATTERNS children.
 * Adding a row opens a modal, single-select list of VERIFICATION_PATTERN objects. The chosen
 * pattern is attached to a new child, then the list is refreshed and the form is marked changed.
 * CustomInitControls relies on the controls that InitializeComponent creates in the constructor.
 */
using System.Drawing;
using System.Windows.Forms;

using GEst;
using GEst.Common;

using GEst.Processes.UI;
using GEst.Expression;
using GEst.UI;
using GEst.UI.Common;





using ZENDATRA.Entities;	



namespace ZENDATRA.Client
{
	public class LoadSettingsForm : ZENDATRADataForm
	{
		#region Controls


		
		private GEst.UI.DbcTextBox NameDbcTextBox;
		private GEst.UI.DbcCheckBox IsBulkDbcCheckBox;
		private GEst.UI.DbcCheckBox IsAdditionalDbcCheckBox;
		private GEst.UI.DbcListView2 LoadSettingsPatternssDbcListView2;
		private System.Windows.Forms.Label NameLabel;
		private System.Windows.Forms.Label LoadSettingsPatternssLabel;
		private System.Windows.Forms.LinkLabel OnAddLabel;
		private System.Windows.Forms.LinkLabel OnDeleteLabel;
		private System.Windows.Forms.Panel panel1;




		/// <summary>
		/// Предоставляет стронний доступ к полю LoadSettings.
		/// </summary>
		private ZENDATRA.Entities.LOAD_SETTINGS LoadSettings
		{
			// An explicit cast, so it throws InvalidCastException if the form's data object is of
			// another type.
			get { return (ZENDATRA.Entities.LOAD_SETTINGS)this.DataObjectAtPath; }
		}
		#endregion

		/// <summary>
		/// DESIGMER. Service variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;


		#region .ctor

		/// <summary>
		/// Initializes a new instance of the <see cref="LoadSettingsForm"/> class.
		/// </summary>
		public LoadSettingsForm()
		{
			InitializeComponent();
		}
		#endregion

		#region Code

		/// <summary>
		/// Initialize Custom Control properties.
		/// </summary>
		protected override void CustomInitControls()
		{
			NameDbcTextBox.SetDataPath(ZENDATRA.Entities.LOAD_SETTINGS.siaName);
			Connect(this.NameDbcTextBox);
			IsBulkDbcCheckBox.SetDataPath(ZENDATRA.Entities.LOAD_SETTINGS.siaIsBulk);
			Connect(this.IsBulkDbcCheckBox);
			IsAdditionalDbcCheckBox.SetDataPath(ZENDATRA.Entities.LOAD_SETTINGS.siaIsAdditional);
			Connect(this.IsAdditionalDbcCheckBox);
			LoadSettingsPatternssDbcListView2.SetDataPath(ZENDATRA.Entities.LOAD_SETTINGS.sicLoadSettingsPatternss);
			// The two link labels become the list view's add and delete triggers. The OnAdd event
			// is subscribed in InitializeComponent.
			LoadSettingsPatternssDbcListView2.SetAddButton(OnAddLabel);
			LoadSettingsPatternssDbcListView2.SetDelButton(OnDeleteLabel);
			Connect(this.LoadSettingsPatternssDbcListView2);


		}


		#region Столбец ObjectListView EntityVerificationPattern.
		
		/// <summary>
		/// Builds the new child itself and reports back to the list view through e.Cancel.
		/// </summary>
		private void LoadSettingsPatternssDbcListView2_OnAdd(object sender, GEst.UI.DbcListViewCancelEventArgs e)
		{
			GEst.Common.UI.StandardListFormParameters p = new GEst.Common.UI.StandardListFormParameters();
						
			p.Entity = "ZENDATRA.VERIFICATION_PATTERN";

			p.AutoSelectNewObject = true;

			p.MultiSelect = false;
			

			ZENDATRA.Entities.VERIFICATION_PATTERN obj = (ZENDATRA.Entities.VERIFICATION_PATTERN)GEst.Processes.UI.OpenListProcess.OpenListModal(p);
			// A null result means no pattern was chosen. Cancelling tells the list view the add
			// was abandoned, and no child is created.
			if (obj == null)
			{
				e.Cancel = true;
				return;
			}
			// The child is created in the settings' own collection first, so the pattern is set on
			// an object that already belongs to it.
			var new_obj = LoadSettings.LoadSettingsPatternss.AddNewChild();

			((ZENDATRA.Entities.LOAD_SETTINGS_PATTERNS)new_obj).VerificationPattern = obj;
			// The list is reloaded and redrawn so the new row shows. SetDirty then marks the form
			// as holding unsaved changes.
			this.LoadSettingsPatternssDbcListView2.NeedMoreData();
			this.LoadSettingsPatternssDbcListView2.RefreshData();
			SetDirty();		
		}

		#endregion





		#endregion

		#region Designer generated code
		/// <summary>
		/// Освободить все используемые ресурсы.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// components is disposed only on an explicit dispose, never from a finalizer pass.
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.NameLabel = new System.Windows.Forms.Label();
			this.LoadSettingsPatternssLabel = new System.Windows.Forms.Label();
			this.NameDbcTextBox = new GEst.UI.DbcTextBox();
			this.IsBulkDbcCheckBox = new GEst.UI.DbcCheckBox();
			this.IsAdditionalDbcCheckBox = new GEst.UI.DbcCheckBox();
			this.LoadSettingsPatternssDbcListView2 = new GEst.UI.DbcListView2();
			this.OnAddLabel = new System.Windows.Forms.LinkLabel();
			this.OnDeleteLabel = new System.Windows.Forms.LinkLabel();
			this.panel1 = new System.Windows.Forms.Panel();
			((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.presetProvider)).BeginInit();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// NameLabel
			// 
			this.NameLabel.AutoSize = true;
			this.NameLabel.Location = new System.Drawing.Point(3, 10);
			this.NameLabel.Name = "NameLabel";
			this.NameLabel.Size = new System.Drawing.Size(89, 13);
			this.NameLabel.TabIndex = 0;
			this.NameLabel.Text = "Наименование :";
			// 
			// LoadSettingsPatternssLabel
			// 
			this.LoadSettingsPatternssLabel.AutoSize = true;
			this.LoadSettingsPatternssLabel.Dock = System.Windows.Forms.DockStyle.Top;
			this.LoadSettingsPatternssLabel.Location = new System.Drawing.Point(0, 0);
			this.LoadSettingsPatternssLabel.Name = "LoadSettingsPatternssLabel";
			this.LoadSettingsPatternssLabel.Size = new System.Drawing.Size(162, 13);
			this.LoadSettingsPatternssLabel.TabIndex = 8;
			this.LoadSettingsPatternssLabel.Text = "Загрузка настроек паттернов:";
			// 
			// NameDbcTextBox
			// 
			this.NameDbcTextBox.Location = new System.Drawing.Point(6, 26);
			this.NameDbcTextBox.Name = "NameDbcTextBox";
			this.NameDbcTextBox.Size = new System.Drawing.Size(224, 20);
			this.NameDbcTextBox.TabIndex = 1;
			// 
			// IsBulkDbcCheckBox
			// 
			this.IsBulkDbcCheckBox.AutoSize = true;
			this.IsBulkDbcCheckBox.Location = new System.Drawing.Point(236, 28);
			this.IsBulkDbcCheckBox.Name = "IsBulkDbcCheckBox";
			this.IsBulkDbcCheckBox.Size = new System.Drawing.Size(96, 17);
			this.IsBulkDbcCheckBox.TabIndex = 5;
			this.IsBulkDbcCheckBox.Text = "Bulk загрузка";
			this.IsBulkDbcCheckBox.UseVisualStyleBackColor = true;
			// 
			// IsAdditionalDbcCheckBox
			// 
			this.IsAdditionalDbcCheckBox.AutoSize = true;
			this.IsAdditionalDbcCheckBox.Location = new System.Drawing.Point(338, 29);
			this.IsAdditionalDbcCheckBox.Name = "IsAdditionalDbcCheckBox";
			this.IsAdditionalDbcCheckBox.Size = new System.Drawing.Size(97, 17);
			this.IsAdditionalDbcCheckBox.TabIndex = 7;
			this.IsAdditionalDbcCheckBox.Text = "Добавленный";
			this.IsAdditionalDbcCheckBox.UseVisualStyleBackColor = true;
			// 
			// LoadSettingsPatternssDbcListView2
			// 
			this.LoadSettingsPatternssDbcListView2.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.LoadSettingsPatternssDbcListView2.ForceReadOnly = false;
			this.LoadSettingsPatternssDbcListView2.FullRowSelect = true;
			this.LoadSettingsPatternssDbcListView2.GridLines = true;
			this.LoadSettingsPatternssDbcListView2.HideSelection = false;
			this.LoadSettingsPatternssDbcListView2.Location = new System.Drawing.Point(0, 16);
			this.LoadSettingsPatternssDbcListView2.Name = "LoadSettingsPatternssDbcListView2";
			this.LoadSettingsPatternssDbcListView2.SelectedObject = null;
			this.LoadSettingsPatternssDbcListView2.ShowItemToolTips = true;
			this.LoadSettingsPatternssDbcListView2.Size = new System.Drawing.Size(660, 166);
			this.LoadSettingsPatternssDbcListView2.StyleType = null;
			this.LoadSettingsPatternssDbcListView2.TabIndex = 9;
			this.LoadSettingsPatternssDbcListView2.UseCompatibleStateImageBehavior = false;
			this.LoadSettingsPatternssDbcListView2.View = System.Windows.Forms.View.Details;
			this.LoadSettingsPatternssDbcListView2.OnAdd += new GEst.UI.DbcListViewCancelEventHandler(this.LoadSettingsPatternssDbcListView2_OnAdd);
			// 
			// OnAddLabel
			// 
			this.OnAddLabel.AutoSize = true;
			this.OnAddLabel.Dock = System.Windows.Forms.DockStyle.Right;
			this.OnAddLabel.Location = new System.Drawing.Point(603, 0);
			this.OnAddLabel.Name = "OnAddLabel";
			this.OnAddLabel.Size = new System.Drawing.Size(57, 13);
			this.OnAddLabel.TabIndex = 11;
			this.OnAddLabel.TabStop = true;
			this.OnAddLabel.Text = "Добавить";
			// 
			// OnDeleteLabel
			// 
			this.OnDeleteLabel.AutoSize = true;
			this.OnDeleteLabel.Dock = System.Windows.Forms.DockStyle.Right;
			this.OnDeleteLabel.Location = new System.Drawing.Point(553, 0);
			this.OnDeleteLabel.Name = "OnDeleteLabel";
			this.OnDeleteLabel.Size = new System.Drawing.Size(50, 13);
			this.OnDeleteLabel.TabIndex = 12;
			this.OnDeleteLabel.TabStop = true;
			this.OnDeleteLabel.Text = "Удалить";
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.LoadSettingsPatternssLabel);
			this.panel1.Controls.Add(this.OnDeleteLabel);
			this.panel1.Controls.Add(this.OnAddLabel);
			this.panel1.Controls.Add(this.LoadSettingsPatternssDbcListView2);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel1.Location = new System.Drawing.Point(0, 193);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(660, 182);
			this.panel1.TabIndex = 13;
			// 
			// LoadSettingsForm
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.NameLabel);
			this.Controls.Add(this.NameDbcTextBox);
			this.Controls.Add(this.IsBulkDbcCheckBox);
			this.Controls.Add(this.IsAdditionalDbcCheckBox);
			this.FetchMode = GEst.UI.FetchMode.Default;
			this.MaximumSize = new System.Drawing.Size(660, 375);
			this.MinimumSize = new System.Drawing.Size(446, 232);
			this.Name = "LoadSettingsForm";
			this.Size = new System.Drawing.Size(660, 375);
			((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.presetProvider)).EndInit();
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion Designer generated code
	}
}
