/*
 * Builds exported XML files for a SCHET entity from XML text returned by stored procedures, for
 * two process names. For "SchetActXmlProcesss" it fetches the main act XML and, depending on the
 * ActResult parameter, either rebuilds files named after the existing act file or composes a new
 * outgoing name; extra XML documents from sp_GetSchetActMoreXml are added alongside. IsZipActFile
 * chooses between returning loose files and a single packed archive. For "SchetActSignProcesss" it
 * packs every XML row of sp_GetSchetOmsXml (or its SMO variant) into one archive and reports the
 * archive's file name. All XML is re-serialized indented in Windows-1251 before it is output.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Text;
using System.IO;
using System.Data;

using IXRARIX.Entities;
using RaldaVia.Common;
using ProcessCore;
using EntityModel;
using EntityReferences;
using ExpressionModel;
using ArchiveModel;
using ExportFiles;
using DataAccess;

namespace SchetActs
{
    /// <summary>
    /// Process handler that turns database-produced XML into files; it keeps no state between
    /// calls, and each query opens and disposes its own connection.
    /// </summary>
    internal sealed class SchetActXmlProcessor : ProcessHandlerBase
    {
        /// <summary>
        /// Dispatches on the process name; any other name, or an entity that is not a SCHET, leaves
        /// processOutput untouched.
        /// </summary>
        public override void Execute(Process process, ProcessOutput processOutput)
        {
            if (process.Name == "SchetActXmlProcesss")
            {
                SCHET schet = process.Entity as SCHET;

                if (schet != null)
                {
                    // The paths are registered before Load(); the values read later (the two file
                    // names, OMS FILENAME, both TF_KOD codes and YEAR) are the ones these paths
                    // reach.
                    schet.LoadPaths.Add(new GEst.Expression.Path(new EntityField[] { SCHET.silSchetFile, RaldaVia.Entities.FILE.siaName }));
                    schet.LoadPaths.Add(new GEst.Expression.Path(new EntityField[] { SCHET.silSchetActFile, RaldaVia.Entities.FILE.siaName }));
                    schet.LoadPaths.Add(new GEst.Expression.Path(new EntityField[] { new EntityReference("IES.OMS_SCHET"), OMS_SCHET.siaFILENAME }));
                    schet.LoadPaths.Add(new GEst.Expression.Path(new EntityField[] { new EntityReference("IES.MTR_SCHET_IN"), MTR_SCHET.sipTFOMS_IN, F001_TFOMS.siaTF_KOD }));
                    schet.LoadPaths.Add(new GEst.Expression.Path(new EntityField[] { new EntityReference("IES.MTR_SCHET_IN"), MTR_SCHET.sipTFOMS_OUT, F001_TFOMS.siaTF_KOD }));
                    schet.LoadPaths.Add(new GEst.Expression.Path((PathOperand)SCHET.siaYEAR));

                    schet.Load();

                    // Direct unboxing casts, so IsZipActFile must be set to a bool and ActResult
                    // to a string or null; a missing IsZipActFile throws here.
                    bool isZipActFile = (bool)process.GetParameter("IsZipActFile");
                    string actResult = (string)process.GetParameter("ActResult");

                    XmlDocument actDocument = new XmlDocument();

                    using (IDbCommand command = Database.Factory.CreateCommand())
                    {
                        using (IDbConnection connection = Database.Factory.CreateConnection())
                        {
                            connection.Open();
                            command.Connection = connection;

                            command.CommandType = CommandType.StoredProcedure;
                            command.CommandTimeout = DbSettings.CommandTimeout;
                            command.CommandText = string.Format(DbNames.ProcedureNameFormat, "sp_GetSchetActXml");

                            command.Parameters.Add(Database.CreateParameter(Database.Factory, "SchetID", schet.ID));

                            // XmlDocument.Load replaces the document's content on each row, so if
                            // the procedure returns several rows only the last one is kept; with
                            // no rows actDocument stays empty.
                            using (IDataReader reader = (IDataReader)DbExecutor.ExecuteReader(command, DataAccess.CommandBehavior.Default, DbExecutor.DefaultOptions, null))
                            {
                                while (reader.Read())
                                {
                                    string xml = reader.GetValue(0) as string;

                                    // A database NULL reaches here as null through the "as string"
                                    // cast and gets the first message; an empty or whitespace-only
                                    // string gets the second.
                                    if (xml == null)
                                    {
                                        throw new Exception("Xml файл пустой. Обратитесь к разработчикам");
                                    }
                                    else if (string.IsNullOrWhiteSpace(xml))
                                    {
                                        throw new Exception("Xml файл не создан. Обратитесь к разработчикам");
                                    }

                                    using (StringReader xmlReader = new StringReader(xml))
                                    {
                                        actDocument.Load(xmlReader);
                                    }
                                }
                            }
                        }
                    }

                    // Re-creation branch: every output name is derived from the existing act file
                    // name, and the method returns at the end of this block instead of composing a
                    // new name.
                    if (actResult == "ReCreateActFileWithoutName")
                    {
                        // Example: an act file named "AHM123.zip " trims and loses its extension
                        // to give the base "AHM123".
                        string baseName = System.IO.Path.GetFileNameWithoutExtension(schet.SchetActFile.Name.Trim());

                        string archiveExtension;

                        // MTR_SCHET accounts are packed with an ".oms" extension, all others with
                        // ".zip"; the extension is only used when IsZipActFile is true.
                        if (schet is MTR_SCHET)
                        {
                            archiveExtension = ".oms";
                        }
                        else
                        {
                            archiveExtension = ".zip";
                        }

                        ArchiveEntryList archive = new ArchiveEntryList();

                        Dictionary<string, byte[]> files = new Dictionary<string, byte[]>();

                        MemoryStream actStream = new MemoryStream();

                        using (System.Xml.XmlWriter actWriter = System.Xml.XmlWriter.Create(actStream, new System.Xml.XmlWriterSettings { Indent = true, Encoding = Encoding.GetEncoding("Windows-1251") }))
                        {
                            actDocument.Save(actWriter);
                        }

                        byte[] actData = actStream.ToArray();

                        // When zipping, entries are collected in the archive and the dictionary
                        // later receives only the packed archive; otherwise each XML is a separate
                        // dictionary entry.
                        if (isZipActFile)
                        {
                            archive.Files.Add(new ExportFile(string.Concat(baseName, ".XML"), actData));
                        }
                        else
                        {
                            files.Add(string.Concat(baseName, ".XML"), actData);
                        }

                        using (IDbCommand moreCommand = Database.Factory.CreateCommand())
                        {
                            using (IDbConnection moreConnection = Database.Factory.CreateConnection())
                            {
                                moreConnection.Open();
                                moreCommand.Connection = moreConnection;

                                moreCommand.CommandType = CommandType.StoredProcedure;
                                moreCommand.CommandTimeout = DbSettings.CommandTimeout;
                                moreCommand.CommandText = "sp_GetSchetActMoreXml";

                                moreCommand.Parameters.Add(Database.CreateParameter(Database.Factory, "SchetID", schet.ID));

                                using (IDataReader moreReader = (IDataReader)DbExecutor.ExecuteReader(moreCommand, DataAccess.CommandBehavior.Default, DbExecutor.DefaultOptions, null))
                                {
                                    while (moreReader.Read())
                                    {
                                        // Both columns are cast directly, so a NULL in either one
                                        // raises InvalidCastException rather than being skipped.
                                        string prefix = (string)moreReader.GetValue(0);
                                        string moreXml = (string)moreReader.GetValue(1);

                                        XmlDocument moreDocument = new XmlDocument();

                                        using (StringReader moreXmlReader = new StringReader(moreXml))
                                        {
                                            moreDocument.Load(moreXmlReader);

                                            MemoryStream moreBuilder = new MemoryStream();

                                            using (System.Xml.XmlWriter moreWriter = System.Xml.XmlWriter.Create(moreBuilder, new System.Xml.XmlWriterSettings { Indent = true, Encoding = Encoding.GetEncoding("Windows-1251") }))
                                            {
                                                moreDocument.Save(moreWriter);
                                            }

                                            // Each extra document is named prefix plus base name,
                                            // e.g. prefix "H" and base "AHM123" give
                                            // "HAHM123.XML"; two rows with the same prefix make
                                            // Dictionary.Add throw in the unzipped case.
                                            string moreFileName = string.Format("{0}{1}.XML", prefix, baseName);
                                            byte[] moreData = moreBuilder.ToArray();

                                            if (isZipActFile)
                                            {
                                                archive.Files.Add(new ExportFile(moreFileName, moreData));
                                            }
                                            else
                                            {
                                                files.Add(moreFileName, moreData);
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        // Example: base "AHM123" for a non-MTR account yields a single result
                        // entry "AHM123.zip" holding the main act and all extra documents.
                        if (isZipActFile)
                        {
                            files.Add(string.Concat(baseName, archiveExtension), archive.Pack());
                        }

                        processOutput.AddResult(process, files);
                        return;
                    }

                    string fileName;
                    string extension;
                    // Outgoing-name branch: MTR accounts get a name built from codes and a packet
                    // counter, other accounts must be OMS_SCHET and get a name from their
                    // FILENAME.
                    MTR_SCHET mtrSchet = schet as MTR_SCHET;

                    if (mtrSchet != null)
                    {
                        // NumberSequence is keyed by the outgoing TF_KOD, e.g.
                        // "MtrOutSchetActPacket-77", so each outgoing fund code has its own
                        // counter; every run of this branch consumes one number, padded to four
                        // digits (12 becomes "0012").
                        string packetNumber = string.Format("{0:0000}", NumberSequence.GetNext("IES.MTR_SCHET_OUT", string.Format("MtrOutSchetActPacket-{0}", mtrSchet.TFOMS_OUT.TF_KOD.Trim())));

                        // Example: TFOMS_IN "45", TFOMS_OUT "77", YEAR 2023 and packet "0012" give
                        // "A4577230012.XML"; Substring(2) keeps the last two digits of a
                        // four-digit year, and the format on packetNumber has no effect because it
                        // is already a string.
                        fileName = string.Format("A{0}{1}{2}{3:0000}.XML", new object[] { mtrSchet.TFOMS_IN.TF_KOD.Trim(), mtrSchet.TFOMS_OUT.TF_KOD.Trim(), Convert.ToInt32(mtrSchet.YEAR).ToString().Substring(2), packetNumber });
                        extension = ".oms";
                    }
                    else if (string.IsNullOrEmpty(((OMS_SCHET)schet).FILENAME))
                    {
                        throw new Exception("Не правильно указан файл.Обратитесь к разработчикам");
                    }
                    else
                    {
                        // Example: FILENAME "HM123.xml" gives "AHM123.XML".
                        fileName = string.Format("A{0}.XML", System.IO.Path.GetFileNameWithoutExtension(((OMS_SCHET)schet).FILENAME.Trim()));
                        extension = ".zip";
                    }

                    ArchiveEntryList outArchive = new ArchiveEntryList();

                    Dictionary<string, byte[]> outFiles = new Dictionary<string, byte[]>();

                    MemoryStream outBuilder = new MemoryStream();

                    using (System.Xml.XmlWriter outWriter = System.Xml.XmlWriter.Create(outBuilder, new System.Xml.XmlWriterSettings { Indent = true, Encoding = Encoding.GetEncoding("Windows-1251") }))
                    {
                        actDocument.Save(outWriter);
                    }

                    using (IDbCommand nameCommand = Database.Factory.CreateCommand())
                    {
                        using (IDbConnection nameConnection = Database.Factory.CreateConnection())
                        {
                            nameConnection.Open();
                            nameCommand.Connection = nameConnection;

                            nameCommand.CommandType = CommandType.StoredProcedure;
                            nameCommand.CommandTimeout = DbSettings.CommandTimeout;
                            nameCommand.CommandText = "sp_GetOuterFilenameBySchet";

                            nameCommand.Parameters.Add(Database.CreateParameter(Database.Factory, "SchetID", schet.ID));
                            // The composed name is passed in so the procedure can return the name
                            // actually used; if it returns rows, the last row's value replaces
                            // fileName, and with no rows the composed name stays.
                            nameCommand.Parameters.Add(Database.CreateParameter(Database.Factory, "filename", fileName));

                            using (IDataReader nameReader = (IDataReader)DbExecutor.ExecuteReader(nameCommand, DataAccess.CommandBehavior.Default, DbExecutor.DefaultOptions, null))
                            {
                                while (nameReader.Read())
                                {
                                    fileName = (string)nameReader.GetValue(0);
                                }
                            }
                        }
                    }

                    // The act XML was already serialized above; only its bytes are taken here,
                    // after the final name is known.
                    byte[] outData = outBuilder.ToArray();

                    if (isZipActFile)
                    {
                        outArchive.Files.Add(new ExportFile(fileName, outData));
                    }
                    else
                    {
                        outFiles.Add(fileName, outData);
                    }

                    // Extra documents are added only when the account has its own SchetFile; their
                    // names use that file's base name, not the act file name.
                    if (schet.SchetFile != null)
                    {
                        using (IDbCommand moreCommand = Database.Factory.CreateCommand())
                        {
                            using (IDbConnection moreConnection = Database.Factory.CreateConnection())
                            {
                                moreConnection.Open();
                                moreCommand.Connection = moreConnection;

                                moreCommand.CommandType = CommandType.StoredProcedure;
                                moreCommand.CommandTimeout = DbSettings.CommandTimeout;
                                moreCommand.CommandText = "sp_GetSchetActMoreXml";

                                moreCommand.Parameters.Add(Database.CreateParameter(Database.Factory, "SchetID", schet.ID));

                                using (IDataReader moreReader = (IDataReader)DbExecutor.ExecuteReader(moreCommand, DataAccess.CommandBehavior.Default, DbExecutor.DefaultOptions, null))
                                {
                                    while (moreReader.Read())
                                    {
                                        string prefix = (string)moreReader.GetValue(0);
                                        string moreXml = (string)moreReader.GetValue(1);

                                        XmlDocument moreDocument = new XmlDocument();

                                        using (StringReader moreXmlReader = new StringReader(moreXml))
                                        {
                                            moreDocument.Load(moreXmlReader);

                                            MemoryStream moreBuilder = new MemoryStream();

                                            using (System.Xml.XmlWriter moreWriter = System.Xml.XmlWriter.Create(moreBuilder, new System.Xml.XmlWriterSettings { Indent = true, Encoding = Encoding.GetEncoding("Windows-1251") }))
                                            {
                                                moreDocument.Save(moreWriter);
                                            }

                                            // Example: prefix "H" and a SchetFile named
                                            // "HM123.xml" give "HHM123.XML".
                                            string moreFileName = string.Format("{0}{1}.XML", prefix, System.IO.Path.GetFileNameWithoutExtension(schet.SchetFile.Name.Trim()));
                                            byte[] moreData = moreBuilder.ToArray();

                                            if (isZipActFile)
                                            {
                                                outArchive.Files.Add(new ExportFile(moreFileName, moreData));
                                            }
                                            else
                                            {
                                                outFiles.Add(moreFileName, moreData);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // The archive takes the final act name with the branch's extension, e.g.
                    // "A4577230012.XML" becomes "A4577230012.oms".
                    if (isZipActFile)
                    {
                        outFiles.Add(string.Format("{0}{1}", System.IO.Path.GetFileNameWithoutExtension(fileName), extension), outArchive.Pack());
                    }

                    processOutput.AddResult(process, outFiles);
                }
            }
            else if (process.Name == "SchetActSignProcesss")
            {
                // Sign branch: every XML row from the chosen procedure goes into one archive,
                // always packed regardless of IsZipActFile.
                SCHET signSchet = process.Entity as SCHET;

                if (signSchet != null)
                {
                    // The second path reaches the main account's file, used as a fallback name
                    // source when this account has no file of its own.
                    signSchet.LoadPaths.Add(new GEst.Expression.Path(new EntityField[] { SCHET.silSchetFile, RaldaVia.Entities.FILE.siaName }));
                    signSchet.LoadPaths.Add(new GEst.Expression.Path(new EntityField[] { SCHET.sipSchetMain, SCHET.silSchetFile, RaldaVia.Entities.FILE.siaName }));

                    signSchet.Load();

                    string signResult = (string)process.GetParameter("ActResult");

                    string signFileName = string.Empty;

                    string procedureName = "sp_GetSchetOmsXml";

                    // Only the exact value "CreateToSMO" switches to the SMO procedure; any other
                    // ActResult, including null, uses sp_GetSchetOmsXml.
                    if (signResult == "CreateToSMO")
                    {
                        procedureName = "sp_GetSchetOmsXmlForSMO";
                    }

                    // Example: a SchetFile named "HM123.xml" gives "HM123.sig"; with neither file
                    // present the name stays empty.
                    if (signSchet.SchetFile != null)
                    {
                        signFileName = string.Format("{0}.sig", System.IO.Path.GetFileNameWithoutExtension(signSchet.SchetFile.Name.Trim()));
                    }
                    else if (signSchet.SchetMain != null && signSchet.SchetMain.SchetFile != null)
                    {
                        signFileName = string.Format("{0}.sig", System.IO.Path.GetFileNameWithoutExtension(signSchet.SchetMain.SchetFile.Name.Trim()));
                    }

                    using (IDbCommand signCommand = Database.Factory.CreateCommand())
                    {
                        using (IDbConnection signConnection = Database.Factory.CreateConnection())
                        {
                            signConnection.Open();
                            signCommand.Connection = signConnection;

                            signCommand.CommandType = CommandType.StoredProcedure;
                            signCommand.CommandTimeout = DbSettings.CommandTimeout;
                            signCommand.CommandText = string.Format(DbNames.ProcedureNameFormat, procedureName);

                            signCommand.Parameters.Add(Database.CreateParameter(Database.Factory, "SchetID", signSchet.ID));

                            // isFirst marks the first row, whose entry name becomes the archive
                            // name and the reported FileName.
                            bool isFirst = true;

                            // The ".sig" name is copied before the loop because signFileName is
                            // overwritten by the first entry name, while every short-named row
                            // still needs the original.
                            string signBaseName = signFileName;

                            ArchiveEntryList signArchive = new ArchiveEntryList();

                            using (IDataReader signReader = (IDataReader)DbExecutor.ExecuteReader(signCommand, DataAccess.CommandBehavior.Default, DbExecutor.DefaultOptions, null))
                            {
                                while (signReader.Read())
                                {
                                    string name = (string)signReader.GetValue(0);
                                    string xml = (string)signReader.GetValue(1);

                                    // A row name longer than one character is used as is; a
                                    // one-character name is joined to the ".sig" name minus its
                                    // first character, e.g. "H" and "HM123.sig" give
                                    // "HM123.sig.xml".
                                    string entryName = name.Length > 1 ? name : string.Format("{0}{1}.xml", name, signBaseName.Substring(1));

                                    if (isFirst)
                                    {
                                        isFirst = false;
                                        signFileName = entryName;
                                    }

                                    XmlDocument entryDocument = new XmlDocument();
                                    entryDocument.LoadXml(xml);

                                    MemoryStream entryStream = new MemoryStream();

                                    // Code page 1251 is the same Windows-1251 encoding used in the
                                    // other branch.
                                    using (System.Xml.XmlWriter entryWriter = System.Xml.XmlWriter.Create(entryStream, new System.Xml.XmlWriterSettings { Indent = true, Encoding = Encoding.GetEncoding(1251) }))
                                    {
                                        entryDocument.Save(entryWriter);
                                    }

                                    signArchive.Files.Add(new ExportFile(entryName, entryStream.ToArray()));
                                }
                            }

                            // With no rows returned, the archive and the reported FileName keep
                            // the ".sig" name (or the empty string).
                            signArchive.FileName = signFileName;

                            // Two results are recorded: the file name under the "FileName" key,
                            // and the packed archive bytes under the process.
                            processOutput.AddResult("FileName", signFileName);
                            processOutput.AddResult(process, signArchive.Pack());
                        }
                    }
                }
            }
        }
    }
}
