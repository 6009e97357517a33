using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using ICSharpCode.SharpZipLib.Zip;
using RaldaVia.Update.Common;
using RaldaVia.Update.Common.Logging;

namespace RaldaVia.Update.Server {
	/// <summary>
	/// The remoting object of the update server: packs the versions of an application newer than the
	/// client's one (the files of each version folder and their MANIFEST.XML) into one zip package.
	/// </summary>
	public class UpdateServer : MarshalByRefObject, IServer {
		private const string ManifestName = "MANIFEST.XML";
		private static readonly Dictionary<string, byte[]> packages = new Dictionary<string, byte[]>();

		public void BeginUpdate(string appName, Version appVersion, out int updateSize, out string updateId) {
			byte[] package = GetPackage(appName, appVersion, out updateId);
			updateSize = package == null ? 0 : package.Length;
		}

		public byte[] GetUpdateBlock(string updateId, int blockOffset, int blockSize) {
			byte[] package;
			lock (packages) {
				package = packages[updateId];
			}
			int size = Math.Max(0, Math.Min(blockSize, package.Length - blockOffset));
			byte[] block = new byte[size];
			Array.Copy(package, blockOffset, block, 0, size);
			return block;
		}

		public bool IsUpdatePresent(string updateId) {
			lock (packages) {
				return updateId != null && packages.ContainsKey(updateId);
			}
		}

		/// <summary>
		/// Returns the package of the versions newer than appVersion, or null when there are none.
		/// </summary>
		public static byte[] GetPackage(string appName, Version appVersion, out string updateId) {
			updateId = null;
			string appFolder = Path.Combine(Configuration.VersionsFolder, Path.GetFileName(appName));
			if (!Directory.Exists(appFolder)) {
				TraceWrapper.WriteLine("No versions of " + appName, "UpdateServer", LogLevel.Warning);
				return null;
			}
			XmlDocument manifest = new XmlDocument();
			XmlElement root = manifest.CreateElement("manifest");
			manifest.AppendChild(root);
			XmlElement list = manifest.CreateElement("versions");
			Dictionary<Version, string> folders = new Dictionary<Version, string>();
			foreach (string folder in Directory.GetDirectories(appFolder)) {
				XmlDocument versionManifest = new XmlDocument();
				versionManifest.Load(Path.Combine(folder, ManifestName));
				foreach (XmlElement version in versionManifest.DocumentElement.SelectNodes("version")) {
					list.AppendChild(manifest.ImportNode(version, true));
					folders[new Version(version.GetAttribute("number"))] = folder;
				}
			}
			Versions versions = new Versions(list);
			ArrayList newer = versions.GetNewer(appVersion);
			if (newer.Count == 0) {
				return null;
			}
			updateId = appName + "_" + appVersion + "_" + versions.GetMax();
			lock (packages) {
				if (packages.ContainsKey(updateId)) {
					return packages[updateId];
				}
			}
			foreach (Version version in newer) {
				root.AppendChild(versions[version]);
			}
			MemoryStream result = new MemoryStream();
			using (ZipOutputStream zip = new ZipOutputStream(result)) {
				// The newest copy of a file goes into the package.
				HashSet<string> added = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
				added.Add(ManifestName);
				for (int i = newer.Count - 1; i >= 0; i--) {
					string folder = folders[(Version)newer[i]];
					foreach (string file in Directory.GetFiles(folder, "*", SearchOption.AllDirectories)) {
						string name = file.Substring(folder.Length + 1);
						if (added.Add(name)) {
							Utils.AddToZip(zip, folder, name);
						}
					}
				}
				MemoryStream manifestData = new MemoryStream();
				manifest.Save(manifestData);
				Utils.AddToZip(zip, ManifestName, manifestData.ToArray(), DateTime.Now);
			}
			byte[] package = result.ToArray();
			lock (packages) {
				packages[updateId] = package;
			}
			TraceWrapper.WriteLine(string.Format("Package {0}: {1} bytes", updateId, package.Length), "UpdateServer", LogLevel.Information);
			return package;
		}
	}
}
