/*
 * An editor form for one LOAD_SETTINGS_PATTERNS link object. It shows the two objects the link
 * joins, the load settings and the verification pattern, in two link boxes. CustomInitControls
 * binds each box to its reference path, and all editing goes through those bound boxes.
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
	public class LoadSettingsPatternsForm : ZENDATRADataForm
	{
		#region Controls


		
		private GEst.UI.DbcLinkBox LoadSettingsRaldaViaLinkBox;
		private GEst.UI.DbcLinkBox VerificationPatternRaldaViaLinkBox;
		private System.Windows.Forms.Label LoadSettingsLabel;
		private System.Windows.Forms.Label VerificationPatternLabel;




		/// <summary>
		/// Предоставляет стронний доступ к полю LoadSettingsPatterns.
		/// </summary>
		private ZENDATRA.Entities.LOAD_SETTINGS_PATTERNS LoadSettingsPatterns
		{
			// An explicit cast, so a data object of any other type throws InvalidCastException.
			get { return (ZENDATRA.Entities.LOAD_SETTINGS_PATTERNS)this.DataObjectAtPath; }
		}
		#endregion

		/// <summary>
		/// DESIGMER. Service variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;


		#region .ctor

		/// <summary>
		/// Initializes a new instance of the <see cref="LoadSettingsPatternsForm"/> class.
		/// </summary>
		public LoadSettingsPatternsForm()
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
			// Each link box gets its data path before Connect registers it with the form.
			LoadSettingsRaldaViaLinkBox.SetDataPath(ZENDATRA.Entities.LOAD_SETTINGS_PATTERNS.sipLoadSettings);
			Connect(this.LoadSettingsRaldaViaLinkBox);
			VerificationPatternRaldaViaLinkBox.SetDataPath(ZENDATRA.Entities.LOAD_SETTINGS_PATTERNS.sipVerificationPattern);
			Connect(this.VerificationPatternRaldaViaLinkBox);



		}






		#endregion

		#region Designer generated code
		/// <summary>
		/// Освободить все используемые ресурсы.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// InitializeComponent here never creates a container, so components stays null and
			// only the base disposal runs.
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Unlike the settings form, no components container is assigned here.
		/// </summary>
		private void InitializeComponent()
		{
			this.LoadSettingsLabel = new System.Windows.Forms.Label();
			this.VerificationPatternLabel = new System.Windows.Forms.Label();
			this.LoadSettingsRaldaViaLinkBox = new GEst.UI.DbcLinkBox();
			this.VerificationPatternRaldaViaLinkBox = new GEst.UI.DbcLinkBox();
			((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.presetProvider)).BeginInit();
			this.SuspendLayout();
			// 
			// LoadSettingsLabel
			// 
			this.LoadSettingsLabel.AutoSize = true;
			this.LoadSettingsLabel.Location = new System.Drawing.Point(34, 26);
			this.LoadSettingsLabel.Name = "LoadSettingsLabel";
			this.LoadSettingsLabel.Size = new System.Drawing.Size(114, 13);
			this.LoadSettingsLabel.TabIndex = 0;
			this.LoadSettingsLabel.Text = "Настройка загрузки:";
			// 
			// VerificationPatternLabel
			// 
			this.VerificationPatternLabel.AutoSize = true;
			this.VerificationPatternLabel.Location = new System.Drawing.Point(34, 65);
			this.VerificationPatternLabel.Name = "VerificationPatternLabel";
			this.VerificationPatternLabel.Size = new System.Drawing.Size(103, 13);
			this.VerificationPatternLabel.TabIndex = 2;
			this.VerificationPatternLabel.Text = "Паттерн проверки:";
			// 
			// LoadSettingsRaldaViaLinkBox
			// 
			this.LoadSettingsRaldaViaLinkBox.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.LoadSettingsRaldaViaLinkBox.EnteredText = "";
			this.LoadSettingsRaldaViaLinkBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 204);
			this.LoadSettingsRaldaViaLinkBox.Location = new System.Drawing.Point(37, 42);
			this.LoadSettingsRaldaViaLinkBox.Name = "LoadSettingsRaldaViaLinkBox";
			this.LoadSettingsRaldaViaLinkBox.Size = new System.Drawing.Size(224, 20);
			this.LoadSettingsRaldaViaLinkBox.TabIndex = 1;
			// 
			// VerificationPatternRaldaViaLinkBox
			// 
			this.VerificationPatternRaldaViaLinkBox.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.VerificationPatternRaldaViaLinkBox.EnteredText = "";
			this.VerificationPatternRaldaViaLinkBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 204);
			this.VerificationPatternRaldaViaLinkBox.Location = new System.Drawing.Point(37, 81);
			this.VerificationPatternRaldaViaLinkBox.Name = "VerificationPatternRaldaViaLinkBox";
			this.VerificationPatternRaldaViaLinkBox.Size = new System.Drawing.Size(224, 20);
			this.VerificationPatternRaldaViaLinkBox.TabIndex = 3;
			// 
			// LoadSettingsPatternsForm
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.Controls.Add(this.LoadSettingsLabel);
			this.Controls.Add(this.LoadSettingsRaldaViaLinkBox);
			this.Controls.Add(this.VerificationPatternLabel);
			this.Controls.Add(this.VerificationPatternRaldaViaLinkBox);
			this.FetchMode = GEst.UI.FetchMode.Default;
			this.MaximumSize = new System.Drawing.Size(311, 197);
			this.MinimumSize = new System.Drawing.Size(269, 107);
			this.Name = "LoadSettingsPatternsForm";
			this.Size = new System.Drawing.Size(311, 197);
			((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.presetProvider)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion Designer generated code
	}
}
