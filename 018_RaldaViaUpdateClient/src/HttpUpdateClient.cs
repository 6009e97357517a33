/*
 * Fetches and applies an update package over HTTP from Configuration.ServerAddress. The calls go
 * in this order: CheckUpdates, then DownloadUpdate to fetch the zip and unpack it into the temp
 * folder, then LoadManifest to read MANIFEST.XML from there. ApplyUpdatePart then runs per part,
 * and RemoveUpdate empties the temp folder. ApplyUpdatePart passes each manifest item to a handler
 * from Configuration and undoes the already applied items if one fails.
 */
using System;
using System.IO;
using System.Net;
using System.Xml;
using RaldaVia.Update.Client.Properties;

using ICSharpCode.SharpZipLib.Zip;
using System.Net.Cache;

namespace RaldaVia.Update.Client {
	public class HttpUpdateClient : IUpdateClient {
		// Методы
		// Конструкторы
		public HttpUpdateClient(Version version, string appName) {
			this.version = version;
			this.AppName = appName;
		}

		public void ApplyUpdatePart(string partName) {
			// The manifest field is null until LoadManifest has succeeded, so LoadManifest must
			// come first.
			XmlNodeList itemNodes = manifest.SelectNodes(@"/manifest/version/part[@name='" + partName + "']/item");
			int applied = 0;
			try {
				for (int i = 0; i < itemNodes.Count; i++) {
					XmlElement item = (XmlElement)itemNodes[i];
					string handlerName = item.GetAttribute("handler");
					IHandler handler = Configuration.GetHandler(handlerName);
					if (handler == null) {
						throw new UpdateException(Properties.Resources.UpdateClient_NoItemHandler, handlerName, item.GetAttribute("name"));
					}
					handler.ApplyItem(Configuration.AppFolder, Configuration.TempFolder, item);
					// Only items whose ApplyItem returned are counted, so the failing item itself
					// is not rolled back. Example: items 0..4 with item 3 failing leave applied at
					// 3, and items 2, 1, 0 are rolled back in that order.
					applied++;
				}
			} catch {
				for (int i = applied - 1; i >= 0; i--) {
					XmlElement item = (XmlElement)itemNodes[i];
					IHandler handler = Configuration.GetHandler(item.GetAttribute("handler"));
					if (handler != null) { 
						handler.RollbackItem(Configuration.AppFolder, Configuration.TempFolder, item);
					}
				}
				// The original exception is rethrown so the caller reports it. An exception from a
				// RollbackItem call replaces it and stops the remaining rollbacks.
				throw;
			}
		}

		public bool CheckUpdates() {
			string result = null;
			using (StreamReader reader = new StreamReader(WebRequest.Create(Configuration.ServerAddress + string.Format("/checkupdates?version={0}&appname={1}", version, AppName.ToString())).GetResponse().GetResponseStream())) {
				result = reader.ReadToEnd();
			}
			XmlDocument doc = new XmlDocument();
			doc.XmlResolver = null;
			doc.LoadXml(result);
			// The reply's text content must read "true" or "false" in any letter case; anything
			// else makes bool.Parse throw FormatException.
			return bool.Parse(doc.InnerText);
		}

		public string DownloadUpdate() {
			WebRequest request = WebRequest.Create(Configuration.ServerAddress + string.Format("/getupdatefrom?version={0}&appname={1}", version, AppName.ToString()));
			request.CachePolicy = new HttpRequestCachePolicy(HttpRequestCacheLevel.CacheIfAvailable);
			WebResponse response = request.GetResponse();
			string ageHeader = response.Headers["Age"];
			// Age is in seconds, so a cached copy older than an hour is discarded and the request
			// is repeated with revalidation.
			if (ageHeader != null && long.Parse(ageHeader) > 3600) {
				request = WebRequest.Create(Configuration.ServerAddress + string.Format("/getupdatefrom?version={0}&appname={1}", version, AppName.ToString()));
				request.CachePolicy = new RequestCachePolicy(RequestCacheLevel.Revalidate);
				response.Close();
				response = request.GetResponse();
			}
			Stream responseStream = response.GetResponseStream();
			// Создаем имя файла из GUID
			string tmpFilename = Guid.NewGuid().ToString();
			FileInfo tempFile = new FileInfo(Path.Combine(Configuration.TempFolder, tmpFilename));
			FileStream fs = tempFile.Create();
			byte[] buffer = new byte[16384];
			byte[] data;
			using (response)
			using (responseStream)
			using (MemoryStream ms = new MemoryStream()) {
				int count;
				while ((count = responseStream.Read(buffer, 0, buffer.Length)) > 0) {
					ms.Write(buffer, 0, count);
				}
				// The whole package is buffered in memory, then written to a temp file named by a
				// new GUID.
				data = ms.ToArray();
			}
			fs.Write(data, 0, data.Length);
			fs.Flush();
			fs.Close();
			fs = tempFile.OpenRead();
			try {
				UnpackUpdate(fs, Configuration.TempFolder);
			} finally {
				fs.Close();
			}
			// The zip stays in the temp folder next to the unpacked files until RemoveUpdate
			// clears it.
			return tmpFilename;
		}

		protected void UnpackUpdate(Stream update, string folder) {
			if (!Directory.Exists(folder)) {
				Directory.CreateDirectory(folder);
			}
			byte[] buffer = new byte[65536];
			ZipInputStream archive = new ZipInputStream(update);
			try {
				ZipEntry sourceFile;
				while ((sourceFile = archive.GetNextEntry()) != null) {
					string entryPath = GetEntryPath(folder, sourceFile.Name);
					string path = Path.GetDirectoryName(entryPath);
					if (!string.IsNullOrEmpty(path)) {
						Directory.CreateDirectory(path);
					}
					// A directory entry only yields the folder created above. A file entry is
					// copied in 64 KB chunks and overwrites any existing file.
					if (!sourceFile.IsDirectory) {
						FileStream dest = new FileStream(entryPath, FileMode.Create);
						try {
							int count;
							while ((count = archive.Read(buffer, 0, buffer.Length)) > 0) {
								dest.Write(buffer, 0, count);
							}
						} finally {
							dest.Close();
						}
					}
				}
			} finally {
				archive.Close();
			}
		}

		private static string GetEntryPath(string folder, string entryName) {
			string root = Path.GetFullPath(folder);
			string separator = Path.DirectorySeparatorChar.ToString();
			if (!root.EndsWith(separator)) {
				root += separator;
			}
			// Example: folder C:\Tmp with entry "bin/a.dll" gives C:\Tmp\bin\a.dll, which passes.
			// "..\a.dll" gives C:\a.dll, which lacks the C:\Tmp\ prefix and throws
			// UpdateException. The second test accepts an entry that resolves to the root itself.
			string fullPath = Path.GetFullPath(Path.Combine(root, entryName));
			if (!fullPath.StartsWith(root, StringComparison.OrdinalIgnoreCase)
				&& !string.Equals(fullPath + separator, root, StringComparison.OrdinalIgnoreCase)) {
				throw new UpdateException("Invalid entry name in update package: " + entryName);
			}
			return fullPath;
		}
		
		/// <summary>
		/// MainForm uses this after applying to decide whether the temp folder is emptied.
		/// </summary>
		public bool IsUpdatePartPresent(string partName) {
			if (manifest == null) {
				return false;
			}
			return manifest.SelectNodes("manifest/version/part[@name='" + partName + "']").Count > 0;
		}

		public bool LoadManifest() {
			string manifestFile = Path.Combine(Configuration.TempFolder, "MANIFEST.XML");
			if (File.Exists(manifestFile)) {
				manifest = new XmlDocument();
				// With no resolver set, external DTDs and entities that the manifest references
				// are not fetched.
				manifest.XmlResolver = null;
				manifest.Load(manifestFile);
				return true;
			}
			return false;
		}
		public void RemoveUpdate() {
			// Removes every file and subfolder, including BACKUP and the downloaded zip, but keeps
			// the temp folder itself; rollback is impossible afterwards.
			DirectoryInfo tmpDir = new DirectoryInfo(Configuration.TempFolder);
			foreach (DirectoryInfo dir in tmpDir.GetDirectories()) {
				dir.Delete(true);
			}
			foreach (FileInfo file in tmpDir.GetFiles()) {
				file.Delete();
			}
		}

		// Поля
		private Version version;
		private string AppName;
		private XmlDocument manifest;
	}
}
