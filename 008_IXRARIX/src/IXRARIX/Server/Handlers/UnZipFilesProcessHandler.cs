/*
 * Extracts the files of a zip archive, given as bytes or as a file path, into the temp directory
 * of the TempFileHolder component. It returns a map from each file name to the path written.
 * Initialize resolves that component, which GetReferences declares as a dependency, so Initialize
 * must run before Prepare. Any failure during extraction is rethrown as UnZipException.
 */
using GEst.Common;
using IXRARIX.Entities;
using IXRARIX.Exceptions;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;
using RaldaVia.Common;
using RaldaVia.Server.Holders;

namespace IXRARIX.Server.Handlers
{
	/// <summary>
	/// For unzip file.
	/// </summary>
	class UnZipFilesProcessHandler : BaseHandler
	{
		public static readonly ComponentKey Key = new ComponentKey("IES", "UnZipFilesProcessHandler");

		/// <summary>
		/// Process TEMP folder for temp files.
		/// </summary>
		private ComponentInfo _tempFileHolder;

		public override void Initialize(ComponentInfo info)
		{
			base.Initialize(info);
			_tempFileHolder = info.Provider.GetComponentInfo(TempFileHolder.Key);
        }

		public override List<ProcessKey> GetProcessKeys()
		{
			List<ProcessKey> processKeys = base.GetProcessKeys();
			processKeys.Add(new ProcessKey("UnZip", null));
			return processKeys;
		}

		public override IList<ComponentKey> GetReferences()
		{
			IList<ComponentKey> references = base.GetReferences();
			references.Add(TempFileHolder.Key);
			return references;
		}

		public override void Prepare(RaldaVia.Common.Process process, ProcessOutput processOutput)
		{
			switch (process.Name)
			{
				case "UnZip":
					try
					{
						var dir = _tempFileHolder.Get<TempFileHolder>().GetDirectory();
						string fullDir = Path.GetFullPath(dir);
						// The trailing separator stops the prefix check below from accepting a
						// sibling folder: for dir C:\tmp, a path C:\tmp2\x would otherwise pass.
						if (!fullDir.EndsWith(Path.DirectorySeparatorChar.ToString()))
							fullDir += Path.DirectorySeparatorChar;
						Encoding encoding = null;
						int encodingType;

						// Without an int EncodingType the encoding stays null and ZipArchive uses
						// its default for entry names; an int is taken as a code page number.
						if (process.GetParameterValue("EncodingType") is int @params)
						{
							encodingType = @params;
							encoding = Encoding.GetEncoding(encodingType);
						}


						Dictionary<string, string> results = new Dictionary<string, string>();
						using (Stream zipStream = openZippedStream(process.Object))
						{
							using (ZipArchive zipArchive = new ZipArchive(zipStream, ZipArchiveMode.Read, false, encoding))
							{
								foreach (ZipArchiveEntry entry in zipArchive.Entries)
								{
									// Entries with an empty Name are folder entries, so they are
									// skipped.
									if (string.IsNullOrEmpty(entry.Name))
										continue;

									// Only the last part of the entry path is used, so folder
									// structure is flattened; an entry whose Name is ".." resolves
									// outside the directory, and the check below throws.
									string filename = Path.Combine(dir, entry.Name);
									if (!Path.GetFullPath(filename).StartsWith(fullDir, StringComparison.Ordinal))
										throw new InvalidDataException("Zip entry '" + entry.FullName + "' is outside the target directory.");
									using (var entryStream = entry.Open())
									{
										using (var fs = System.IO.File.OpenWrite(filename))
										{
											entryStream.CopyTo(fs);
											// Two entries with the same Name in different folders
											// make Add throw on the second one, which then
											// surfaces as UnZipException.
											results.Add(entry.Name, filename);
										}
									}
								}
							}
						}

						processOutput[process] = results;
					}
					catch (Exception e)
					{
						throw new UnZipException(null, "UnZip failed", e);
					}
					break;
			}
		}

		private Stream openZippedStream(object content)
		{
			switch (content)
			{
				case byte[] binary:
					return new MemoryStream(binary);

				case string file:
					return System.IO.File.OpenRead(file);

				default:
					// Any other kind of object gives an empty stream.
					return new MemoryStream(new byte[] { });
			}
		}
	}
}
