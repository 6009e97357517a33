/*
 * Starts a Windows Forms client. It sets a fixed culture, attaches two crash handlers, reads two
 * app settings and registers a .tpx file association if none exists. With a first argument of
 * "tpx" it loads a .tpx document and prints or previews it. With no arguments it runs the main
 * form, one instance per session, guarded by a named mutex. Crashes are appended to unhandle.log
 * beside the executable with a generic message, or are shown in full when the setting turns
 * logging off.
 */
using System;
using System.Configuration;
using System.Globalization;
using System.Drawing.Printing;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Threading;
using Microsoft.Win32;
using IXRARIX.Client;

namespace IXRARIX.ClientApp
{
	[ComVisible(false)]
	class Console
	{
		/// <summary>
		/// Stays true until Start reads the setting, so a crash before that point is still logged.
		/// </summary>
		static private bool EnableUnhandledExceptionLogging = true;
		/// <summary>
		/// Runs for exceptions no handler caught, on any thread. It appends three lines to the log,
		/// then shows a fixed notice. The outer catch shows whatever failed while logging, such as
		/// a folder that cannot be written.
		/// </summary>
		static private void OnUnhandledException(object sender, UnhandledExceptionEventArgs e)
		{
			try
			{
				// If a non-Exception object was thrown, this cast throws and the outer catch
				// reports that instead.
				Exception eo = (Exception)e.ExceptionObject;
				if (EnableUnhandledExceptionLogging)
				{
					string isLogFile = Path.Combine(Application.StartupPath,"unhandle.log");
					using (StreamWriter sw = new StreamWriter(isLogFile, true))
					{
						sw.WriteLine("Exception stack trace: {0}", e.ToString());
						sw.WriteLine("Exception object: {0}", e.ExceptionObject == null ? "<NULL>" : e.ExceptionObject.ToString());
						sw.WriteLine("IsTerminating: {0}", e.IsTerminating);
						sw.Flush();
					}
					MessageBox.Show("Уважаемый пользователь. "
					+ "Вывод этого окна сообщения означает, что в программе "
					+ "произошла критическая ошибка. Пожалуйста, свяжитесь с разработчиками "
					+ "программы и проинформируйте об этой ошибке." ,
					"Критическая ошибка", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
				else
					MessageBox.Show(eo.ToString(), "Критическая ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			catch (Exception error)
			{
				MessageBox.Show(error.ToString(), "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error); 
			}
		}

		/// <summary>
		/// Receives UI-thread exceptions in place of the default Windows Forms dialog. The
		/// exception goes to _App.CatchException first, and is logged here only if that call itself
		/// throws.
		/// </summary>
		static private void OnThreadException(object sender, ThreadExceptionEventArgs t)
		{
			try
			{
				_App.CatchException(t.Exception);
			}
			catch (Exception oh)
			{
				if (EnableUnhandledExceptionLogging)
				{
					string isLogFile = Path.Combine(Application.StartupPath, "unhandle.log");
					using (StreamWriter sw = new StreamWriter(isLogFile, true))
					{
						// Each write is guarded separately, so a failing ToString does not lose
						// the other line.
						try{sw.WriteLine("Thread exception stack trace: {0}", t.Exception.ToString());}catch{}
						try{sw.WriteLine("Exception stack trace: {0}", oh.ToString());}catch{}
						sw.Flush();
					}
					MessageBox.Show("Уважаемый пользователь. "
					+ "Вывод этого окна сообщения означает, что в программе "
					+ "произошла критическая ошибка. Пожалуйста, свяжитесь с разработчиками "
					+ "программы и проинформируйте об этой ошибке." ,
					"Критическая ошибка", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
				else
					MessageBox.Show(oh.ToString(), "Критическая ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error); 
			}
		}

		/// <summary>
		/// Loads the document once. Printing sends it to the named printer, or passes null when no
		/// printer was given. Preview runs the dialog in its own message loop and returns when the
		/// dialog closes.
		/// </summary>
		static private void TpxPrint(string file, bool print, string printer)
		{
			GraphicObjects.Document doc = GraphicObjects.Document.Load(file);
			if (print)
				using (PrintDocument pd = new PrintDocument())
				{
					doc.Print(pd, printer);
				}
			else
				using (PrintPreviewDialog ppd = new PrintPreviewDialog())
				using (PrintDocument pd = ppd.Document = new PrintDocument())
				{
					ppd.TopMost = false;
					ppd.UseAntiAlias = true;
					ppd.ShowInTaskbar = ppd.MinimizeBox = true;
					Application.Run(doc.PreparePrintPreview(ppd));
				}
		}
		

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main(string[] args)
		{
			// The program reads and writes dates and numbers in the ru-RU culture of the machines it was written for.
			CultureInfo.DefaultThreadCurrentCulture = CultureInfo.DefaultThreadCurrentUICulture = CultureInfo.CurrentCulture = CultureInfo.CurrentUICulture = new CultureInfo("ru-RU");
			AppDomain domain = AppDomain.CurrentDomain;
			domain.UnhandledException +=new UnhandledExceptionEventHandler(OnUnhandledException);
			Application.ThreadException += new ThreadExceptionEventHandler(OnThreadException);

			Start(args);
		}

		static private void Start(string[] args)
		{
			DiagnosticsConfiguration.InitializeListeners();
			// Makes legacy code-page encodings available, which .NET Core and later do not provide
			// by default.
			System.Text.Encoding.RegisterProvider(System.Text.CodePagesEncodingProvider.Instance);

			string enable = ConfigurationManager.AppSettings["EnableUnhandledExceptionLogging"];
			// Only the exact value "0" disables logging, so a missing value or "false" keeps it
			// on.
			EnableUnhandledExceptionLogging = (enable == null || enable != "0");

			string enableVisualStyles = ConfigurationManager.AppSettings["EnableVisualStyles"];
			// Accepts "1" or "true" in any letter case; any other value leaves visual styles off.
			if(!String.IsNullOrEmpty(enableVisualStyles) && (enableVisualStyles == "1" || String.Compare(enableVisualStyles, "true", StringComparison.InvariantCultureIgnoreCase)==0))
				Application.EnableVisualStyles();
		
			// Must run before any window is created, or Windows Forms throws.
			Application.SetCompatibleTextRenderingDefault(false);


			try			//registering handling of .tpx files
			{
				string path = System.Reflection.Assembly.GetExecutingAssembly().Location;
				string dir = Path.GetDirectoryName(path);
				// Creates the association only when .tpx is absent and keeps an existing key as
				// is. Writing to HKEY_CLASSES_ROOT can fail without rights, and the empty catch
				// ignores that. The three verbs produce "tpx file", "tpx /p file" and "tpx /p file
				// printer", which match the parsing below.
				RegistryKey key = Registry.ClassesRoot.OpenSubKey(".tpx");
				if (key == null)
				{
					using (key = Registry.ClassesRoot.CreateSubKey(".tpx"))
					using (RegistryKey shell = key.CreateSubKey("shell"))
					{
						using (RegistryKey open = shell.CreateSubKey("open"))
						using (RegistryKey command = open.CreateSubKey("command"))
						{command.SetValue(null, "\"" + path + "\" tpx \"%1\"", RegistryValueKind.String);}
						using (RegistryKey print = shell.CreateSubKey("print"))
						using (RegistryKey command = print.CreateSubKey("command"))
						{command.SetValue(null, "\"" + path + "\" tpx /p \"%1\"", RegistryValueKind.String);}
						using (RegistryKey printto = shell.CreateSubKey("printto"))
						using (RegistryKey command = printto.CreateSubKey("command"))
						{command.SetValue(null, "\"" + path + "\" tpx /p \"%1\" \"%2\"", RegistryValueKind.String);}
					}
				}
				else
					key.Close();
			}
			catch { }

			if (args.Length!=0)
			{
				try
				{
					// The comparison ignores case. Any other first argument matches no case, so
					// the program ends without showing a form.
					switch (String.Compare(args[0], "tpx", true))
					{
						case 0:
							if (args.Length == 1)
								return;
							// Examples: tpx /p a.tpx P prints to P; tpx /pp a.tpx previews; tpx
							// a.tpx previews; tpx /p alone does nothing.
							if (String.Compare(args[1], "/p", true) == 0)
							{
								if (args.Length > 2)
								{
									if (args.Length > 3)
										TpxPrint(args[2], true, args[3]);
									else
										TpxPrint(args[2], true, null);
								}
							}
							else
								if (String.Compare(args[1], "/pp", true) == 0)
								{
									if (args.Length>2) TpxPrint(args[2], false, null);
								}
								else TpxPrint(args[1], false, null);
							break;
					}
				}
				catch (Exception error)
				{
					_App.CatchException(error);
				}
			}
			else
			{
				try
				{
					// The Local\ prefix scopes the mutex to the current session. WaitOne(0) does
					// not wait, so a second instance returns at once.
					const string mxName = @"Local\{29C32CEC-433D-4fa6-9344-CF53E3D23F40}";
					Form f;
					using (Mutex mx = new Mutex(false, mxName))
					{
						if (!mx.WaitOne(0, false))
							return;
						try
						{
							var clientSection = ConfigurationManager.GetSection("GEst.Client");
							string cfg = Application.ExecutablePath + ".config";
							f = _App.Start();
							Application.Run(f);
						}
						finally
						{
							// Released in finally on the thread that acquired it, after the
							// message loop ends, even if the form threw.
							mx.ReleaseMutex();
						}
					}
				}
				catch (Exception e)
				{
					_App.CatchException(e);
				}
				try
				{
					// Runs whether or not startup succeeded, and its errors are ignored.
					_App.Stop();
				}
				catch { }
				
				// Вызов Application.Exit в случае неправильного подключения
				// к БД вызывает критическую ошибку и завершении работы программы
				try
				{
					Application.Exit();
					// Ends the process with code 0 even if foreground threads are still running.
					System.Environment.Exit(0);
				}
				catch
				{
				}
			}
		}
	}
}
