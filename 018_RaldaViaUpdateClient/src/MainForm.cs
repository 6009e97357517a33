/*
 * Shows a small progress window while a background thread checks for a newer version, downloads
 * it, closes the running application, applies the update and restarts the application. A named
 * mutex from UpdateMutexName is shared with the main application: while that application holds it,
 * the updater broadcasts a registered close message and waits. Worker-thread UI changes go through
 * Alert and the SetStatus methods, which marshal onto the form's thread with Invoke.
 */
namespace RaldaVia.Update.Client {

	using System;
	using System.Diagnostics;
	using System.IO;
	using System.ComponentModel;
	using System.Drawing;
	using System.Threading;
	using System.Resources;
	using System.Configuration;
	using System.Windows.Forms;
	using System.Runtime.InteropServices;
	using RaldaVia.Update.Client.Properties;

	public class MainForm : Form {
		// Methods
		public MainForm(string appName, string[] args) {
			AppName = appName;
			if (Environment.OSVersion.Platform != PlatformID.Unix) {
				// RegisterWindowMessage returns the same id in every process that registers the
				// same string, so the main application can recognise this close request.
				CloseApplicationMessage = RegisterWindowMessage(AppName + "_CLOSE_USER_ARM");
			}
			if (Configuration.DefaultCulture != null) {
				Thread.CurrentThread.CurrentCulture = Configuration.DefaultCulture;
				Thread.CurrentThread.CurrentUICulture = Configuration.DefaultCulture;

			}
			InitializeComponent();
			foreach (string arg in args) {
				// Silent mode matches "/silent" in any letter case, and it only suppresses the "no
				// newer version" alert.
				if (arg.ToLower() == MainForm.ParamSilentMode) {
					SilentMode = true;
				}
			}
		}
		protected virtual void Alert(string text) {
			// The alert is skipped once the form is disposed, so the worker thread never calls
			// Invoke on a closed form.
			if (!IsDisposed) {
				if (this.InvokeRequired) {
					this.Invoke(new StringDelegate(Alert), new object[] { text });
				} else {
					MessageBox.Show(this, text, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				}
			}
		}
		protected virtual void CloseMainApplication(Mutex mutex) {
			this.SetStatusText(Properties.Resources.Update_WaitingForMainAppClose);
			if (Environment.OSVersion.Platform != PlatformID.Unix) {
				PostMessage(BroadcastHandle, CloseApplicationMessage, 0, 0);
			}
			do {
				Alert(string.Format(Properties.Resources.Update_CloseMainAppRequest, AppName));
			} while (!mutex.WaitOne(5000, false));
		}
		protected Version GetCurrentVersion() {
			Version version;
			string versionFile = Path.Combine(Configuration.AppFolder, "version.txt");
			if (!File.Exists(versionFile)) {
				// A missing version.txt reports version 0.0 to the server. A malformed first line
				// makes the Version constructor throw.
				return new Version(0, 0);
			}
			using (StreamReader reader = new StreamReader(versionFile)) {
				version = new Version(reader.ReadLine());
			}
			return version;
		}
		protected virtual void RunUpdate() {
			Mutex updateMutex = null;
			Exception ex;
			MainForm.VoidDelegate onshowmessage=null;
			try {
				IUpdateClient client;
				bool newVersion = true;

				//Если ServerAddress не определен то запускаем старый код использующий Remoting 
				//иначе новый код с Http запросами

				if (Configuration.ServerAddress == null) {
					client = new RemotingUpdateClient(AppName, this.GetCurrentVersion());

					DownloadStatus status = ((RemotingUpdateClient)client).CheckForPartiallyDownloadedPackage();
					this.SetStatusText(Properties.Resources.Update_DownloadingUpdate);
					// The remaining part is fetched only if a partially downloaded package was
					// found and the server still has it. Otherwise GetUpdate fetches afresh and
					// reports whether an update existed.
					if (status != null && ((RemotingUpdateClient)client).IsPartialPackagePresentOnServer(status)) {
						((RemotingUpdateClient)client).DownloadAndUnpackRestOfPackage(status, Configuration.TempFolder, new NumberChangedDelegate(this.SetStatusMaximum), new NumberChangedDelegate(this.SetStatusPosition));
					} else {
						newVersion = ((RemotingUpdateClient)client).GetUpdate(new NumberChangedDelegate(this.SetStatusMaximum), new NumberChangedDelegate(this.SetStatusPosition));
					}
				} else {
					// The HTTP client reports no byte progress, so the bar jumps in fixed steps to
					// 10, 30 and 100 of 100.
					this.SetStatusMaximum(100);
					client = new HttpUpdateClient(this.GetCurrentVersion(), AppName);
					this.SetStatusPosition(10);
					newVersion = ((HttpUpdateClient)client).CheckUpdates();
					this.SetStatusPosition(30);
					if (newVersion) {
						((HttpUpdateClient)client).DownloadUpdate();
					}
					this.SetStatusPosition(100);
				}
				updateMutex = new Mutex(false, Configuration.UpdateMutexName);
				if (!newVersion) {
					this.SetStatusText(Properties.Resources.Update_NoNewerVersionsAvailable);
					if (!SilentMode) {
						this.Alert(Properties.Resources.Update_NoNewerVersionsAvailable);
					}
				} else {
					try {
						// The thread takes the mutex if it is free within 10 ms. Otherwise it asks
						// the main application to close, and CloseMainApplication returns only
						// once this thread owns the mutex.
						if (!updateMutex.WaitOne(10, true)) {
							this.CloseMainApplication(updateMutex);
						}
					} catch (AbandonedMutexException abandonedEx) {
						// An abandoned mutex still becomes owned by the waiting thread; it is
						// released here and the update continues.
						if (abandonedEx.Mutex != null) {
							abandonedEx.Mutex.ReleaseMutex();
						}
					}
					this.SetStatusText(Properties.Resources.Update_ApplyingUpdates);
					if (!client.LoadManifest()) {
						throw new UpdateException(Properties.Resources.Update_NoManifestFound);
					}
					try {
						client.ApplyUpdatePart("UserARM");
					} finally {
						// When the manifest has an UpdateUtility part, the temp folder with its
						// unpacked files and backups is kept; otherwise it is emptied even after a
						// failed apply.
						if (!client.IsUpdatePartPresent("UpdateUtility")) {
							client.RemoveUpdate();
						}
					}
				}
			} catch (Exception caught) {
				ex = caught;
				// Example: a ConfigurationException wrapping an IOException is logged and shown as
				// the IOException.
				while (((ex is ConfigurationException) || (ex is System.Reflection.TargetInvocationException)) && (ex.InnerException != null)) {
					ex = ex.InnerException;
				}
				if (!(ex is System.Threading.ThreadAbortException)) {
					Trace.WriteLine(string.Format(Properties.Resources.MainForm_LogException, DateTime.Now.ToString(), ex.ToString()));
					this.Alert(string.Format(Properties.Resources.MainForm_DisplayException, ex.ToString()));
				}
			} finally {
				try {
					if (updateMutex != null) {
						// Mutex ownership is re-entrant, so after an applied update this succeeds
						// at once. With no update it succeeds only if the main application is not
						// holding the mutex. An error before the mutex existed means no restart.
						if (updateMutex.WaitOne(10, false) && (Configuration.AppExecutable != null)) {
							FileInfo appExecutable = new FileInfo(Configuration.AppExecutable);
							Process.Start(new ProcessStartInfo(Configuration.AppExecutable) { ErrorDialog = false, UseShellExecute = true, WorkingDirectory = appExecutable.DirectoryName });
						}
					}
					if (onshowmessage == null)
					{
						onshowmessage = delegate
						{
							this.Close();
						};
					}
					// The form must be closed on the UI thread; an exception here is only traced.
					this.Invoke(onshowmessage);
				} catch (Exception exFinal) {
					ex = exFinal;
					Trace.WriteLine(string.Format(Properties.Resources.MainForm_LogException, DateTime.Now.ToString(), ex.ToString()));
				}
			}
		}
		protected virtual void SetStatusMaximum(int max) {
			if (this.InvokeRequired) {
				this.Invoke(new NumberChangedDelegate(SetStatusMaximum), new object[] { max });
			} else {
				ProgressBar.Maximum = max;
			}
		}
		protected virtual void SetStatusPosition(int position) {
			if (this.InvokeRequired) {
				this.Invoke(new NumberChangedDelegate(SetStatusPosition), new object[] { position });
			} else {
				ProgressBar.Value = position;
			}
		}
		protected virtual void SetStatusText(string text) {
			if (this.InvokeRequired) {
				this.Invoke(new MainForm.StringDelegate(SetStatusText), new object[] { text });
			} else {
				this.StatusLabel.Text = text;
			}
		}
		private void MainFormLoad(object sender, EventArgs e) {
			try {
				if (!this.DesignMode) {
					this.UpdateThread = new Thread(new ThreadStart(this.RunUpdate));
					// A new thread does not take the UI thread's cultures by default, so both are
					// copied before Start and the worker's messages use the configured language.
					this.UpdateThread.CurrentCulture = Thread.CurrentThread.CurrentCulture;
					this.UpdateThread.CurrentUICulture = Thread.CurrentThread.CurrentUICulture;
					this.UpdateThread.Start();
				}
			} catch (Exception ex) {
				Trace.WriteLine(string.Format(Properties.Resources.MainForm_LogException, DateTime.Now.ToString(), ex.ToString()));
				MessageBox.Show(this, Properties.Resources.MainForm_DisplayException, ex.ToString());
			}
		}
		protected void CancelButtonClick(object sender, EventArgs e) {
			try {
				Close();
			} catch (Exception ex) {
				Trace.WriteLine(string.Format(Properties.Resources.MainForm_LogException, DateTime.Now.ToString(), ex.ToString()));
				MessageBox.Show(this, Properties.Resources.MainForm_DisplayException, ex.ToString());
			}
		}

		[DllImport("user32.dll", SetLastError = false)]
		protected static extern int PostMessage(IntPtr hWnd, uint Msg, int wParam, int lParam);
		[DllImport("user32.dll", SetLastError = false)]
		protected static extern uint RegisterWindowMessage(string lpString);

		protected override void Dispose(bool disposing) {
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		private void InitializeComponent() {
			this.ProgressBar = new System.Windows.Forms.ProgressBar();
			this.CancelBtn = new System.Windows.Forms.Button();
			this.StatusLabel = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// ProgressBar
			// 
			this.ProgressBar.Location = new System.Drawing.Point(8, 8);
			this.ProgressBar.Name = "ProgressBar";
			this.ProgressBar.Size = new System.Drawing.Size(356, 24);
			this.ProgressBar.TabIndex = 0;
			// 
			// CancelBtn
			// 
			this.CancelBtn.Location = new System.Drawing.Point(129, 72);
			this.CancelBtn.Name = "CancelBtn";
			this.CancelBtn.Size = new System.Drawing.Size(112, 28);
			this.CancelBtn.TabIndex = 2;
			this.CancelBtn.Text = "Отмена";
			this.CancelBtn.Click += new System.EventHandler(this.CancelButtonClick);
			// 
			// StatusLabel
			// 
			this.StatusLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.StatusLabel.Location = new System.Drawing.Point(8, 40);
			this.StatusLabel.Name = "StatusLabel";
			this.StatusLabel.Size = new System.Drawing.Size(356, 23);
			this.StatusLabel.TabIndex = 3;
			this.StatusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// MainForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(370, 110);
			this.Controls.Add(this.StatusLabel);
			this.Controls.Add(this.CancelBtn);
			this.Controls.Add(this.ProgressBar);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "MainForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Обновление приложения ";
			this.Load += new System.EventHandler(this.MainFormLoad);
			this.ResumeLayout(false);
		}

		// Nested Types
		protected delegate void StringDelegate(string text);
		protected delegate void VoidDelegate();

		// Fields
		protected string AppName;
		/// <summary>
		/// This is the Win32 HWND_BROADCAST value, so PostMessage sends the message to all
		/// top-level windows.
		/// </summary>
		protected static readonly IntPtr BroadcastHandle = new IntPtr(0xffff);
		protected uint CloseApplicationMessage;
		public const string ParamSilentMode = "/silent";
		public bool SilentMode;
		protected Thread UpdateThread;
		private IContainer components;

		protected ProgressBar ProgressBar;
		protected Button CancelBtn;
		protected Label StatusLabel;

	}
}
