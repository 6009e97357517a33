using System.Windows.Forms;
using System;
using System.Drawing;

namespace App.About
{
	public class AboutForm : Form
	{
        private Button btnOk;
        private Label textBox1;
        private Label lblComponents;
        private Label lblClientVersion;
        private Label lblServerVersion;
        private Label lblSystem;
        private Label lblCopyright;
        private Label label1;
        private Label label2;
        private Label label3;
        private Button btnSystem;
        private System.ComponentModel.IContainer components = null;

		public AboutForm()
		{
			InitializeComponent();
		}

        private void btnOk_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void AboutForm_Load(object sender, EventArgs e)
        {
            // Builds "major." from the executing assembly. With major 3 and a version.txt whose
            // first line is "14.2" the label reads "3.14.2"; with the file missing or empty it
            // stays "3.". The path is relative to the current working directory.
            string version = string.Concat(System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.Major.ToString(), ".");
            if(System.IO.File.Exists("version.txt"))
            {
                string[] lines = System.IO.File.ReadAllLines("version.txt");
                if (lines.Length > 0)
                    version = string.Concat(version, lines[0]);
            }
            lblClientVersion.Text = version;

            // Any exception from reading the server version is swallowed and shown as the
            // unavailable text, so the dialog still opens.
            try
            {
                lblServerVersion.Text = RaldaVia.Client.Utility.ServerVersion;
            }
            catch
            {
                lblServerVersion.Text = "Сервер недоступен";
            }
            lblSystem.Text = "Дополнительная информация.";
            lblCopyright.Text = "Программа защищена законами и международными соглашениями об авторских правах. Полное или частичное копирование и распространение продукта любыми средствами запрещено без особого разрешения компании ЗАО «Raltavio» и будет преследоваться по всей строгости международных законов.";
            
            // Overwrites the placeholder set above, and like the server version it is
            // guarded, so a failure shows the "server unavailable" text.
            try
            {
                lblSystem.Text = RaldaVia.Client.Utility.ServerSystemVersion;
            }
            catch
            {
                lblSystem.Text = "Сервер недоступен";
            }
        }

        /// <summary>
        /// Sees Escape even when a child control has focus, because InitializeComponent sets
        /// KeyPreview.
        /// </summary>
        private void AboutForm_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
                this.Close();
        }

        private void btnSystem_Click(object sender, EventArgs e)
        {
            try
            {
                System.Diagnostics.Process p = new System.Diagnostics.Process();
                // If starting the tool throws, for example because it can't be found, a message
                // box is shown instead.
                p.StartInfo.FileName = "MSINFO32.EXE";
                p.Start();
            }
            catch { MessageBox.Show("System Information Is Unavailable At This Time"); }
        } // Клик по кнопке "Система..."

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets a fixed 472x444 client area with no icon or taskbar entry, centred on the parent;
        /// btnOk also carries DialogResult.OK for modal callers.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AboutForm));
            this.btnOk = new Button();
            this.textBox1 = new Label();
            this.lblComponents = new Label();
            this.lblClientVersion = new Label();
            this.lblServerVersion = new Label();
            this.lblSystem = new Label();
            this.lblCopyright = new Label();
            this.label1 = new Label();
            this.label2 = new Label();
            this.label3 = new Label();
            this.btnSystem = new Button();
            this.SuspendLayout();
            // 
            // btnOk
            // 
            this.btnOk.BackColor = SystemColors.Control;
            this.btnOk.DialogResult = DialogResult.OK;
            this.btnOk.Location = new Point(385, 409);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new Size(75, 23);
            this.btnOk.TabIndex = 2;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = false;
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            // 
            // textBox1
            // 
            this.textBox1.BackColor = Color.FromArgb(140, 224, 224, 224);
            this.textBox1.Location = new Point(12, 216);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new Size(447, 109);
            this.textBox1.TabIndex = 0;
            // 
            // lblComponents
            // 
            this.lblComponents.AutoSize = true;
            this.lblComponents.BackColor = Color.Transparent;
            this.lblComponents.Location = new Point(9, 200);
            this.lblComponents.Name = "lblComponents";
            this.lblComponents.Size = new Size(157, 13);
            this.lblComponents.TabIndex = 2;
            this.lblComponents.Text = "Установленные компоненты:";
            // 
            // lblClientVersion
            // 
            this.lblClientVersion.AutoSize = true;
            this.lblClientVersion.BackColor = Color.Transparent;
            this.lblClientVersion.Location = new Point(106, 109);
            this.lblClientVersion.Name = "lblClientVersion";
            this.lblClientVersion.Size = new Size(49, 13);
            this.lblClientVersion.TabIndex = 3;
            this.lblClientVersion.Text = "1.32.128";
            // 
            // lblServerVersion
            // 
            this.lblServerVersion.AutoSize = true;
            this.lblServerVersion.BackColor = Color.Transparent;
            this.lblServerVersion.Location = new Point(106, 132);
            this.lblServerVersion.Name = "lblServerVersion";
            this.lblServerVersion.Size = new Size(22, 13);
            this.lblServerVersion.TabIndex = 5;
            this.lblServerVersion.Text = "2.5";
            // 
            // lblSystem
            // 
            this.lblSystem.AutoSize = true;
            this.lblSystem.BackColor = Color.Transparent;
            this.lblSystem.Location = new Point(106, 156);
            this.lblSystem.Name = "lblSystem";
            this.lblSystem.Size = new Size(89, 13);
            this.lblSystem.TabIndex = 6;
            this.lblSystem.Text = "Версия 1.32.128";
            // 
            // lblCopyright
            // 
            this.lblCopyright.BackColor = Color.Transparent;
            this.lblCopyright.Location = new Point(12, 341);
            this.lblCopyright.Name = "lblCopyright";
            this.lblCopyright.Size = new Size(447, 75);
            this.lblCopyright.TabIndex = 7;
            this.lblCopyright.Text = resources.GetString("lblCopyright.Text");
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = Color.Transparent;
            this.label1.Location = new Point(9, 156);
            this.label1.Name = "label1";
            this.label1.Size = new Size(54, 13);
            this.label1.TabIndex = 10;
            this.label1.Text = "Система:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = Color.Transparent;
            this.label2.Location = new Point(9, 132);
            this.label2.Name = "label2";
            this.label2.Size = new Size(92, 13);
            this.label2.TabIndex = 9;
            this.label2.Text = "Версия сервера:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.BackColor = Color.Transparent;
            this.label3.Location = new Point(9, 109);
            this.label3.Name = "label3";
            this.label3.Size = new Size(91, 13);
            this.label3.TabIndex = 8;
            this.label3.Text = "Версия клиента:";
            // 
            // btnSystem
            // 
            this.btnSystem.BackColor = SystemColors.Control;
            this.btnSystem.Location = new Point(304, 409);
            this.btnSystem.Name = "btnSystem";
            this.btnSystem.Size = new Size(75, 23);
            this.btnSystem.TabIndex = 1;
            this.btnSystem.Text = "Система...";
            this.btnSystem.UseVisualStyleBackColor = false;
            this.btnSystem.Click += new EventHandler(this.btnSystem_Click);
            // 
            // AboutForm
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.FromArgb(221, 240, 191);
            this.BackgroundImage = WELTELIN.Client.Properties.Resources.AboutBackground;
            this.BackgroundImageLayout = ImageLayout.Stretch;
            this.ClientSize = new Size(472, 444);
            this.Controls.Add(this.btnSystem);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.lblSystem);
            this.Controls.Add(this.lblServerVersion);
            this.Controls.Add(this.lblClientVersion);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.lblCopyright);
            this.Controls.Add(this.lblComponents);
            this.Controls.Add(this.textBox1);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "fAboutForm";
            this.Opacity = 0.95;
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "О программе";
            this.Load += new EventHandler(this.AboutForm_Load);
            this.KeyDown += new KeyEventHandler(this.AboutForm_KeyDown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
	}
}
