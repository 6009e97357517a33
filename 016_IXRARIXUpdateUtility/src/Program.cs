using System;
using System.Windows.Forms;
using RaldaVia.Update.Client;

namespace IXRARIX.UpdateUtility
{
	/// <summary>
	/// Inherits its form behaviour from the base update client form and adds only the process entry
	/// point, the error handlers and the assembly redirection.
	/// </summary>
	public class MainForm : RaldaVia.Update.Client.MainForm
	{
		public MainForm(string appName, string[] args)
			: base(appName, args)
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
		}

		[STAThread]
		private static void Main(string[] args)
		{
			try
			{
				AppDomain.CurrentDomain.UnhandledException += OnUnhandledException;
				// Hooked before Run so the first touch of RaldaVia types inside MainForm can already
				// be redirected.
				AppDomain.CurrentDomain.AssemblyResolve += AssemblyResolveEventHandler;

				// Exceptions raised on the UI thread while Run's message loop is active reach
				// OnThreadException instead of ending the process.
				Application.ThreadException += OnThreadException;
				Run(args);
				Application.ThreadException -= OnThreadException;

				// The handlers are removed only after the message loop returns normally; if Run
				// throws, they stay attached while the catch below shows its message.
				AppDomain.CurrentDomain.AssemblyResolve -= AssemblyResolveEventHandler;
				AppDomain.CurrentDomain.UnhandledException -= OnUnhandledException;
			}
			catch (Exception ex)
			{
				// Only exceptions that escape Run on this thread land here, such as a failure
				// while building the form.
				MessageBox.Show(ex.Message, "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private static void Run(string[] args)
		{
			MainForm form = new MainForm("IXRARIX", args);
			Application.Run(form);
		}

		private static void OnThreadException(object sender, System.Threading.ThreadExceptionEventArgs t)
		{
			try
			{
				// If the full exception text cannot be shown, a plain box appears and the
				// application exits; after a successful display the loop keeps running.
				MessageBox.Show(t.Exception.ToString(), "Fatal Error");
			}
			catch
			{
				try
				{
					MessageBox.Show("Fatal Error");
				}
				finally
				{
					Application.Exit();
				}
			}
		}

		private static bool EnableUnhandledExceptionLogging = true;

		private static void OnUnhandledException(object sender, UnhandledExceptionEventArgs e)
		{
			try
			{
				// A non-Exception object makes this cast throw, so the outer catch shows the cast
				// error instead.
				Exception ex = (Exception)e.ExceptionObject;
				if (EnableUnhandledExceptionLogging)
				{
					// The log sits beside the executable and is opened for appending, so earlier
					// entries are kept.
					string logFileName = System.IO.Path.Combine(Application.StartupPath, "unhandle.log");
					using (System.IO.StreamWriter wrt = new System.IO.StreamWriter(logFileName, true))
					{
						wrt.WriteLine("Exception stack trace: {0}", e.ToString());
						wrt.WriteLine("Exception object: {0}", e.ExceptionObject == null ? "<NULL>" : e.ExceptionObject.ToString());
						wrt.WriteLine("IsTerminating: {0}", e.IsTerminating);
						wrt.Flush();
					}
					MessageBox.Show("Уважаемый пользователь. Вывод этого окна сообщения означает, что в программе произошла критическая ошибка. Пожалуйста, свяжитесь с разработчиками программы и проинформируйте об этой ошибке.", "Критическая ошибка", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
				else
				{
					MessageBox.Show(ex.ToString(), "Критическая ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.ToString(), "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Перенаправление сборок, которые в обычном состоянии содержит ядро.
		/// </summary>
		private static System.Reflection.Assembly AssemblyResolveEventHandler(object sender, ResolveEventArgs args)
		{
			// args.Name is a full display name such as "RaldaVia.Update.Client, Version=...,
			// Culture=..."; splitting on comma and space keeps only the simple name, so any
			// version or key matches.
			string name = args.Name.Split(_delims)[0];

			// The runtime raises AssemblyResolve only after normal loading fails, so only these
			// two simple names are redirected.
			if (String.Equals(name, "RaldaVia.Update.Common", StringComparison.InvariantCultureIgnoreCase) ||
				String.Equals(name, "RaldaVia.Update.Client", StringComparison.InvariantCultureIgnoreCase))
			{
				// The running executable is returned as the answer for both names.
				return System.Reflection.Assembly.GetExecutingAssembly();
			}

			return null;
		}

		private static readonly char[] _delims = new char[] { ',', ' ' };
	}
}
