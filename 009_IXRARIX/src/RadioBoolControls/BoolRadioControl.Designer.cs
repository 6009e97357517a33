namespace RadioBoolControls
{
	partial class BoolRadioControl
	{
		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.YESradioButton = new System.Windows.Forms.RadioButton();
			this.NOradioButton = new System.Windows.Forms.RadioButton();
			this.SuspendLayout();
			// 
			// YESradioButton
			// 
			this.YESradioButton.AutoSize = true;
			this.YESradioButton.Location = new System.Drawing.Point(3, 3);
			this.YESradioButton.Name = "YESradioButton";
			this.YESradioButton.Size = new System.Drawing.Size(40, 17);
			this.YESradioButton.TabIndex = 0;
			this.YESradioButton.TabStop = true;
			this.YESradioButton.Text = "Да";
			this.YESradioButton.UseVisualStyleBackColor = true;
			this.YESradioButton.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
			// 
			// NOradioButton
			// 
			this.NOradioButton.AutoSize = true;
			this.NOradioButton.Location = new System.Drawing.Point(46, 3);
			this.NOradioButton.Name = "NOradioButton";
			this.NOradioButton.Size = new System.Drawing.Size(44, 17);
			this.NOradioButton.TabIndex = 1;
			this.NOradioButton.TabStop = true;
			this.NOradioButton.Text = "Нет";
			this.NOradioButton.UseVisualStyleBackColor = true;
			this.NOradioButton.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
			// 
			// BoolRadioControl
			// 
			this.Controls.Add(this.NOradioButton);
			this.Controls.Add(this.YESradioButton);
			this.Name = "DbcRadioBool";
			this.Size = new System.Drawing.Size(94, 22);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		private System.Windows.Forms.RadioButton YESradioButton;
		private System.Windows.Forms.RadioButton NOradioButton;
	}
}
