/*
 * Holds three separate classes: an error-record formatter nested in a report catalog, a listener
 * that writes files returned by a server process to disk, and a startup module that installs
 * bundled TrueType fonts. ServerFileSaver registers itself at construction for the process named
 * SAVE_FILE_FROM_SERVER. When that process reaches BeforeEnd, it writes each returned result under
 * the process's SAVE_PATH, skipping any whose combined path resolves outside that folder.
 * FontInstaller copies each missing .ttf from the assembly's folder into the fonts folder, builds
 * and adds a font resource, records it in the registry, and broadcasts a message after the loop.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Text;
using System.IO;
using System.Reflection;
using Microsoft.Win32;
using RaldaVia.Common.Exceptions;
using RaldaVia.Entities.Definitions;

namespace ErrorReports
{
	public class ErrorReportCatalog : CatalogBase
	{
		/// <summary>
		/// Wraps one ErrorReport for display, and ToString joins the object key mnemonic, object
		/// type mnemonic, short date and confirmation date with spaces, leaving the last field
		/// empty when no confirmation date is set.
		/// </summary>
		private struct ErrorRecord
		{
			private readonly ErrorReport error;

			public ErrorRecord(ErrorReport error)
			{
				this.error = error;
			}
			
			public override string ToString()
			{
				return string.Format("{0} {1} {2} {3}", new object[]
				{
					this.error.ErrorObjectKey.Mnemonic,
					this.error.ErrorObjectType.Mnemonic,
					this.error.Date.Value.ToShortDateString(),
					!this.error.Confirmed.HasValue ? string.Empty : this.error.Confirmed.Value.ToShortDateString()
				});
			}
		}
	}
}

namespace ServerFileSaving
{
	public class ServerFileSaver : ProcessListener
	{
		public ServerFileSaver()
		{
			// Registered both as a listener and as a function under the same process name, at
			// application scope.
			global::RaldaVia.Global.InstancesManager.RegisterListener(ProcessScope.Application, "SAVE_FILE_FROM_SERVER", null, this);
			global::RaldaVia.Global.FunctionsManager.RegisterFunction(ProcessScope.Application, "SAVE_FILE_FROM_SERVER", null, this);
		}

		public override void ProcessSaveResults(ProcessStage stage, global::RaldaVia.Common.Process process, global::RaldaVia.Common.ProcessOutput output)
		{
			if (stage == ProcessStage.BeforeEnd && string.Equals(process.Name, "SAVE_FILE_FROM_SERVER"))
			{
				global::RaldaVia.Common.Collections.ReportResults reportResults = process.Result as global::RaldaVia.Common.Collections.ReportResults;
				// The result list and the target folder both come from the process, and SAVE_PATH
				// is read as a string.
				string savePath = (string)process.GetData("SAVE_PATH");
				List<global::RaldaVia.Common.Collections.ReportResult>.Enumerator enumerator = reportResults.GetEnumerator();
				while (enumerator.MoveNext())
				{
					global::RaldaVia.Common.Collections.ReportResult current = enumerator.Current;
					string filePath = global::System.IO.Path.Combine(savePath, current.FileName);
					// Results whose name leads out of the folder are skipped without notice, e.g.
					// SAVE_PATH C:\out with name ..\x.txt resolves to C:\x.txt and is not written.
					if (!ServerFileSaver.IsInsideFolder(savePath, filePath))
					{
						continue;
					}
					filePath = global::System.IO.Path.GetFullPath(filePath);
					string directoryName = global::System.IO.Path.GetDirectoryName(filePath);
					// Subfolders in a result name are created first, and WriteAllBytes overwrites
					// any existing file.
					if (!global::System.IO.Directory.Exists(directoryName))
					{
						global::System.IO.Directory.CreateDirectory(directoryName);
					}
					global::System.IO.File.WriteAllBytes(filePath, current.Content);
				}
				// Turns off the process's own result display once the files are written.
				process.ShowResults = false;
			}
		}

		private static bool IsInsideFolder(string basePath, string filePath)
		{
			// A null or empty base stands for the current directory.
			string baseFull = global::System.IO.Path.GetFullPath(string.IsNullOrEmpty(basePath) ? "." : basePath);
			string separator = global::System.IO.Path.DirectorySeparatorChar.ToString();
			// The trailing separator stops a sibling folder from matching by prefix: base C:\out
			// becomes C:\out\, so C:\output\a.txt fails while C:\out\a.txt passes.
			if (!baseFull.EndsWith(separator, StringComparison.Ordinal))
			{
				baseFull += separator;
			}
			string fullPath = global::System.IO.Path.GetFullPath(filePath);
			// Case is ignored when comparing the two paths.
			return fullPath.StartsWith(baseFull, StringComparison.OrdinalIgnoreCase);
		}
	}
}

namespace Fonts
{
	public class FontInstaller : StartupModule
	{
		public FontInstaller(ModuleStarter starter) : base(starter)
		{
		}
		
		public override string CodeName
		{
			get
			{
				return "IXRARIX";
			}
		}
		
		public override void InstallFonts()
		{
			string fontsFolder = global::RaldaVia.Global.GraphicFunctions.GetFontsFolder();
			// Only .ttf files in the folder that holds this assembly are considered, and with none
			// found nothing below runs, including the broadcast.
			string[] fontFiles = global::System.IO.Directory.GetFiles(global::System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "*.ttf");
			if (fontFiles.Length > 0)
			{
				foreach (string fileName in fontFiles)
				{
					FileInfo fileInfo = new FileInfo(fileName);
					if (global::RaldaVia.Global.GraphicFunctions.IsFontMissing(fileInfo))
					{
						string targetPath = Path.Combine(fontsFolder, fileInfo.Name);
						global::System.IO.File.Copy(fileInfo.FullName, targetPath, true);
						// Replaces the four-character .ttf ending with .fot, e.g. Foo.ttf gives
						// Foo.fot in the fonts folder.
						string resourcePath = global::System.IO.Path.Combine(fontsFolder, fileInfo.Name.Substring(0, fileInfo.Name.Length - 4) + ".fot");
						global::RaldaVia.Global.GraphicFunctions.CreateScalableFontResource(0, resourcePath, targetPath, string.Empty);
						global::RaldaVia.Global.GraphicFunctions.AddFontResource(resourcePath);
						PrivateFontCollection privateFontCollection = new PrivateFontCollection();
						privateFontCollection.AddFontFile(fileInfo.FullName);
						// The registry value name is the file's first family name plus "
						// (TrueType)", and its data is the bare file name.
						string name = privateFontCollection.Families[0].Name + " (TrueType)";
						Registry.SetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows NT\CurrentVersion\Fonts", name, fileInfo.Name, RegistryValueKind.String);
						global::RaldaVia.Global.FunctionsManager.RegisterFontFile(fileInfo.FullName);
					}
				}
				// Sent once after the loop, even when no font was missing.
				global::RaldaVia.Global.GraphicFunctions.SendMessage(global::RaldaVia.Global.GraphicFunctions.GetBroadcastHandle(), 29, IntPtr.Zero, IntPtr.Zero);
			}
		}
		
		public override void OnInitialize()
		{
		}
		
		public override void OnFinish()
		{
		}
	}
}
