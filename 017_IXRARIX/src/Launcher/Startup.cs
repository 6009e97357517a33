using System;
using System.Configuration;
using System.Drawing.Printing;
using System.Runtime.InteropServices;
using System.Runtime.Remoting;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using GraphicObjects;
using IXRARIX.Client;
using RaldaVia.Diagnostics;

namespace Launcher
{
	[ComVisible(false)]
	internal class Startup
	{
		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main(string[] args)
		{
			// Install unhandle exception handler
			Application.ThreadException += new ThreadExceptionEventHandler(Application_ThreadException);
			AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);

			RunCommunicationApp(args);
		}

		/// <summary>
		/// User arm startup routine
		/// </summary>
		private static void RunCommunicationApp(string[] args)
		{
			AppSetup.Init();
			// Registering the code pages provider makes legacy encodings available through
			// Encoding.GetEncoding.
			Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);

			// Enable unhandled exception logging
			string strLogging = ConfigurationManager.AppSettings["EnableUnhandledExceptionLogging"];
			// A missing setting or any value other than "0" enables logging. "0" switches it off.
			_LogUnhandleExceptions = (strLogging == null) || (strLogging != "0");

			string strVisualStyles = ConfigurationManager.AppSettings["EnableVisualStyles"];
			if (!string.IsNullOrEmpty(strVisualStyles))
			{
				// Only "1" or a case-insensitive "true" enables visual styles. This must happen
				// before any window is created.
				if ((strVisualStyles == "1") || (string.Compare(strVisualStyles, "true",
					StringComparison.InvariantCultureIgnoreCase) == 0))
					Application.EnableVisualStyles();
			}
			Application.SetCompatibleTextRenderingDefault(false);

			// Registry failures, such as missing rights to write HKEY_CLASSES_ROOT, are swallowed
			// so startup continues.
			try
			{
				// The working directory is set to the executable's folder before loading any
				// document or remoting configuration.
				string appDirectory = System.IO.Path.GetDirectoryName(Application.ExecutablePath);
				System.IO.Directory.SetCurrentDirectory(appDirectory);

				// Associate extension with application
				Microsoft.Win32.RegistryKey regTpx = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(".tpx");
				// Keys are written only when ".tpx" is absent. An existing association, even one
				// pointing to another executable, is never updated.
				if (regTpx == null)
				{
					using (regTpx = Microsoft.Win32.Registry.ClassesRoot.CreateSubKey(".tpx"))
					{
						// Add 'open' verb to tpx files
						using (Microsoft.Win32.RegistryKey regShell = regTpx.CreateSubKey("shell"))
						{
							using (Microsoft.Win32.RegistryKey regOpen = regShell.CreateSubKey("open"))
							using (Microsoft.Win32.RegistryKey regOpenCmd = regOpen.CreateSubKey("command"))
							{
								// The command is the executable path with "tpx" prepended, so
								// Explorer routes the file into the command-line branch below. The
								// path is quoted so that spaces in it do not split it.
								regOpenCmd.SetValue(null, "\"" + Application.ExecutablePath + "\" tpx \"%1\"",
									Microsoft.Win32.RegistryValueKind.String);
							}

							// Add 'print' verb to tpx files
							using (Microsoft.Win32.RegistryKey regOpen = regShell.CreateSubKey("print"))
							using (Microsoft.Win32.RegistryKey regOpenCmd = regOpen.CreateSubKey("command"))
							{
								regOpenCmd.SetValue(null, "\"" + Application.ExecutablePath + "\" tpx /p \"%1\"",
									Microsoft.Win32.RegistryValueKind.String);
							}

							// Add 'printto' verb to tpx files
							using (Microsoft.Win32.RegistryKey regOpen = regShell.CreateSubKey("printto"))
							using (Microsoft.Win32.RegistryKey regOpenCmd = regOpen.CreateSubKey("command"))
							{
								regOpenCmd.SetValue(null, "\"" + Application.ExecutablePath + "\" tpx /p \"%1\" \"%2\"",
									Microsoft.Win32.RegistryValueKind.String);
							}
						}
					}
				}
				else
				{
					regTpx.Close();
				}
			}
			catch
			{
				// Can not create registry keys
			}

			if (args.Length != 0)
			{
				try
				{
					if (string.Compare(args[0], "tpx", true) == 0 && args.Length != 1)
					{
						// Print with dialog
						if (string.Compare(args[1], "/p", true) == 0)
						{
							// "/p" without a file path is ignored. With a fourth argument, that
							// printer name is passed through to PrintOrPreviewTpx.
							if (args.Length >= 3)
								if (args.Length >= 4)
									PrintOrPreviewTpx(args[2], true, args[3]);
								else
									PrintOrPreviewTpx(args[2], true, null);
						}
							// Print preview
						else if (string.Compare(args[1], "/pp", true) == 0)
						{
							if (args.Length >= 3)
								PrintOrPreviewTpx(args[2], false, null);
						}
							// Just open
						else
						{
							PrintOrPreviewTpx(args[1], false, null);
						}
					}
				}
				catch (Exception ex)
				{
					Log.LogWarning(ex);
				}
				return;
			}

			try
			{
				Form mainForm;
				//Protection against multiple run
				string _Mutex = @"Local\{29C32CEC-433D-4fa6-9344-CF53E3D23F40}";
				// The mutex is held while remoting is configured, the start form is built and the
				// main window runs, and it is released after Application.Run returns. A second copy
				// that starts during that time exits silently.
				using (System.Threading.Mutex m = new System.Threading.Mutex(false, _Mutex))
				{
					if (!m.WaitOne(0, false))
						return;

					try
					{
						RemotingConfiguration.ApplicationName = "GEst.Client";
						RemotingConfiguration.Configure(Application.ExecutablePath + ".config", false);
						//Process start form
						mainForm = ClientAppDomain.CreateStartForm();

						Application.Run(mainForm);
					}
					finally
					{
						m.ReleaseMutex();
					}
				}
			}
			catch (Exception exc)
			{
				Log.LogWarning(exc);
			}
			// Each shutdown step is attempted independently, so a failure in one does not stop the
			// others.
			try
			{
				IXRARIX.Protection.PrimaryKeyProt.ProtClass.Stop();
			}
			catch
			{
			}
			try
			{
				//Unregister remoting channels
				System.Runtime.Remoting.Channels.IChannel[] __channels = System.Runtime.Remoting.Channels.ChannelServices.RegisteredChannels;
				for (int i = 0; i < __channels.Length; i++)
					System.Runtime.Remoting.Channels.ChannelServices.UnregisterChannel(__channels[i]);
				System.Lab.ldprot.HardProt.SwapToCD();

				// Environment.Exit(0) ends the process even if foreground threads remain. It is
				// skipped if unregistering a channel throws.
				Environment.Exit(0);
			}
			catch
			{
			}
		}

		private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
		{
			try
			{
				// This is a direct cast. A non-Exception object throws here and is reported by the
				// catch below.
				Exception exc = (Exception)e.ExceptionObject;

				// Log unhandle exception
				if (_LogUnhandleExceptions)
				{
					using (System.IO.StreamWriter sw = new System.IO.StreamWriter(
						System.IO.Path.Combine(Application.StartupPath, "unhandle.log"), true))
					{
						sw.WriteLine("Exception stack trace: {0}", (exc == null) ? null : exc.StackTrace);
						sw.WriteLine("Exception object: {0}", (e.ExceptionObject == null) ?
							"<NULL>" : e.ExceptionObject.ToString());
						sw.WriteLine("IsTerminating: {0}", e.IsTerminating);
						sw.Flush();
					}

					MessageBox.Show("Уважаемый пользователь. " +
						"Вывод этого окна сообщения означает, что в программе произошла критическая ошибка. " +
						"Пожалуйста, свяжитесь с разработчиками программы и проинформируйте об этой ошибке.",
						"Критическая ошибка", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
				else
				{
					// When logging is off, the full exception text is shown instead of the generic
					// message.
					MessageBox.Show(exc.ToString(),
						"Критическая ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
			catch (Exception exc)
			{
				MessageBox.Show(exc.ToString(), "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
		{
			try
			{
				// The handler keeps the UI thread alive after logging. Files and message boxes are
				// used only when the logger itself throws.
				Log.LogWarning(e.Exception);
			}
			catch (Exception exc)
			{
				// Log unhandle exception
				if (_LogUnhandleExceptions)
				{
					using (System.IO.StreamWriter sw = new System.IO.StreamWriter(
						System.IO.Path.Combine(Application.StartupPath, "unhandle.log"), true))
					{
						try
						{
							sw.WriteLine("Thread exception stack trace: {0}", e.Exception.ToString());
						}
						catch
						{
						}

						try
						{
							sw.WriteLine("Exception stack trace: {0}", exc.ToString());
						}
						catch
						{
						}
						sw.Flush();
					}

					MessageBox.Show("Уважаемый пользователь. " +
						"Вывод этого окна сообщения означает, что в программе произошла критическая ошибка. " +
						"Пожалуйста, свяжитесь с разработчиками программы и проинформируйте об этой ошибке.",
						"Критическая ошибка", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
				else
				{
					MessageBox.Show(exc.ToString(),
						"Критическая ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
		}

		/// <summary>
		/// Print single tpx file or preview it in print preview dialog.
		/// </summary>
		/// <param name="filePath">Tpx file to print or preview.</param>
		/// <param name="print">If true - print, otherwise - preview.</param>
		/// <param name="printerName">Not null value denote print report by name to certain printer without print dialog. If print if false - printerName ignoried.</param>
		static void PrintOrPreviewTpx(string filePath, bool print, string printerName)
		{
			// Loading failures propagate to the caller, which logs them as warnings.
			Document doc = Resources.LoadDocumentFromFile(filePath);

			if (print)
			{
				using (PrintDocument printDoc = new PrintDocument())
				{
					Mmi.GraphicEditor.Common.Printing.PrintRoutines.PrintDocument(doc, printDoc, printerName);
				}
			}
			else
			{
				using (PrintPreviewDialog _Fpv = new PrintPreviewDialog())
				using (PrintDocument printDoc = new PrintDocument())
				{
					_Fpv.Document = printDoc;
					_Fpv.UseAntiAlias = true;
					// The preview dialog is hosted by PrinterControl, which runs as its own
					// message loop, rather than being shown here.
					_Fpv.Visible = false;
					_Fpv.ShowInTaskbar = true;

					// Create printer page
					PrinterControl pagePrinter = new PrinterControl(doc, _Fpv);
					Application.Run(pagePrinter);
				}
			}
		}

		static bool _LogUnhandleExceptions = true;
	}
}
