/*
 * Writes files into a SharpZipLib zip stream, one entry each. The path-based overload reads a
 * file's bytes and last write time, then hands them to the byte-array overload, which computes a
 * CRC-32, builds the entry and writes, flushes and closes it.
 */
using System;
using System.IO;
using ICSharpCode.SharpZipLib.Checksum;
using ICSharpCode.SharpZipLib.Zip;

namespace RaldaVia.Update {
	public sealed class Utils {
		private Utils() {
		}

		public static void AddToZip(ZipOutputStream zip, string baseDir, string fileName) {
			string fullName = fileName;

			// Only the read path gets baseDir; the entry keeps the bare fileName as its name.
			if (baseDir != null && string.Empty != baseDir) {
				fullName = Path.Combine(baseDir, fullName);
			}

			FileInfo fi = new FileInfo(fullName);
			DateTime fileTime = fi.LastWriteTimeUtc;
			int      fileSize = (int) fi.Length;

			using (FileStream fs = new FileStream(fullName, FileMode.Open, FileAccess.Read, FileShare.Read)) {
				byte[]  fileContent = new byte[fileSize];
				fs.Read(fileContent, 0, fileSize);
				AddToZip(zip, fileName, fileContent, fileTime);
			}
		}

		public static void AddToZip(ZipOutputStream zip, string fileName, byte[] fileContent, DateTime fileTime) {
			Crc32 crc = new Crc32();
			crc.Reset();
			crc.Update(fileContent);

			// Separators become '/', so on Windows "sub\a.txt" is stored as "sub/a.txt".
			ZipEntry entry = new ZipEntry(fileName.Replace(Path.DirectorySeparatorChar, '/')) {
				DateTime = fileTime,
				Crc      = crc.Value,
				Size     = fileContent.Length,
				IsUnicodeText = true
			};

			zip.PutNextEntry(entry);
			zip.Write(fileContent, 0, fileContent.Length);
			zip.Flush();
			zip.CloseEntry();
		}
	}
}
