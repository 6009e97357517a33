/*
 * Turns background process requests into downloadable archives of acts and expertise data. Execute
 * reads the process name and its parameters, then runs the matching branch. Four branches call a
 * stored procedure, read name and XML pairs, re-save each XML indented in code page 1251 and pack
 * it into its own zip. They return these zips as lists of file name and byte pairs, grouped in a
 * hashtable. The fifth branch loads registration cards, turns each into a JSON document in one
 * shared zip, and increments and saves each card's counter.
 */
namespace ActsUnloadProcesses
{
    /// <summary>
    /// Process handler whose Execute dispatches on process.Name; the class keeps no state of its
    /// own between calls, so every branch builds its result from the process parameters and the
    /// database.
    /// </summary>
    internal class ActsUnloadProcessor : ProcessHandlerBase
    {
        /// <summary>
        /// Each if block tests a different literal name, so at most one branch runs per call; a
        /// name that matches none returns without calling output.SetResult.
        /// </summary>
        public override void Execute(RaldaVia.Common.Process process,
                                     RaldaVia.Common.ProcessOutput output)
        {
            // Unloads acts for one medical act; the IsMEE and IsEKMP flags decide which hashtable
            // keys are filled and how many times the procedure runs.
            if (process.Name == "UnloadActsFormProcess")
            {
                // Progress is reported only once, at zero, before any database work; no later step
                // in this branch updates it.
                process.SetProgress(0,
                                    "Выгрузка актов...");

                // The false defaults are overwritten at once by the parameter reads, and a missing
                // or non-bool parameter makes the unboxing cast throw before any work starts.
                bool isMee = false;
                bool isEkmp = false;
                // Kept as object and unboxed to Guid only when each command parameter is built, so
                // a wrong type fails inside the branch that first uses it.
                object medActId = process.GetParameter("MedActID");
                isMee = (bool)process.GetParameter("IsMEE");
                isEkmp = (bool)process.GetParameter("IsEKMP");
                // Result keys depend on the flags: MEK alone when both flags are false, otherwise
                // MEE, EKMP or both.
                System.Collections.Hashtable result = new System.Collections.Hashtable();

                // MEK is produced only when neither MEE nor EKMP is requested; setting either flag
                // suppresses it entirely.
                if (!isMee && !isEkmp)
                {
                    System.Collections.Generic.List<System.Collections.DictionaryEntry> mekFiles = new System.Collections.Generic.List<System.Collections.DictionaryEntry>();

                    // The list is stored in the hashtable before it is filled; since it is the
                    // same object, rows added later appear in the result, and zero rows leave the
                    // key present with an empty list.
                    result.Add("MEK",
                               mekFiles);

                    // The command is created before the connection but wired to it after Open; the
                    // using blocks dispose the connection first and then the command.
                    using (System.Data.IDbCommand command = DataProvider.Instance.CreateCommand())
                    using (System.Data.IDbConnection connection = DataProvider.Instance.CreateConnection())
                    {
                        connection.Open();
                        command.Connection = connection;
                        command.CommandType = System.Data.CommandType.StoredProcedure;
                        command.CommandTimeout = ServerSettings.CommandTimeout;
                        // The procedure name is inserted into the schema-specific format string,
                        // so the schema prefix comes from DbSchema rather than being hard-coded
                        // here.
                        command.CommandText = string.Format(DbSchema.ProcedureFormat,
                                                            "sp_GetActsXml");
                        command.Parameters.Add(DataProvider.Instance.CreateParameter("MedActID",
                                                                                     (System.Guid)medActId));

                        // DbExecutor.Execute returns object, and the cast assumes the reader flags
                        // make it return a data reader; the loop below depends on that.
                        System.Data.IDataReader reader = (System.Data.IDataReader)DbExecutor.Execute(command,
                                                                                                     ReaderFlags.None,
                                                                                                     DbExecutor.DefaultOptions,
                                                                                                     null);

                        // Each result row becomes one zip archive, added in the order the
                        // procedure returns the rows.
                        while (reader.Read())
                        {
                            // Column 0 is the base file name and column 1 the XML text; a database
                            // null in either makes the string cast throw and stops the whole
                            // unload.
                            string name = (string)reader.GetValue(0);
                            string xml = (string)reader.GetValue(1);
                            // The XML is parsed and written back out, so malformed XML raises an
                            // exception here, and the saved file is re-indented and re-encoded in
                            // Windows code page 1251.
                            System.Xml.XmlDocument document = new System.Xml.XmlDocument();
                            // GetTempFileName creates an empty uniquely named file on disk, which
                            // the writer below overwrites.
                            string tempPath = System.IO.Path.GetTempFileName();

                            using (System.IO.StringReader stringReader = new System.IO.StringReader(xml))
                            {
                                document.Load(stringReader);

                                // The writer's encoding fixes the byte encoding of the temp file,
                                // so the archived XML is code page 1251 regardless of the database
                                // string's source encoding.
                                using (System.Xml.XmlTextWriter writer = new System.Xml.XmlTextWriter(tempPath,
                                                                                                      System.Text.Encoding.GetEncoding(1251)))
                                {
                                    writer.Formatting = System.Xml.Formatting.Indented;
                                    document.Save(writer);
                                }
                            }

                            // For example, a row named A1 yields A1.zip holding a single entry
                            // A1.xml with the re-encoded bytes.
                            UnloadFileGroup archive = new UnloadFileGroup()
                            {
                                FileName = name + ".zip"
                            };
                            ReportFile file = new ReportFile()
                            {
                                FileName = name + ".xml",
                                Content = System.IO.File.ReadAllBytes(tempPath)
                            };
                            // The temp file is deleted right after its bytes are read into memory,
                            // because the archive is packed from the in-memory Content.
                            System.IO.File.Delete(tempPath);
                            archive.Files.Add(file);
                            // Each entry pairs the zip file name with the packed zip bytes, which
                            // is the shape every list in this hashtable uses.
                            mekFiles.Add(new System.Collections.DictionaryEntry(archive.FileName,
                                                                                archive.Pack()));
                        }
                    }
                }

                // Runs the same procedure with the same MedActID as the MEK branch and processes
                // rows identically, but stores them under MEE; it does not depend on isEkmp, so
                // both blocks can run in one call, each on its own connection.
                if (isMee)
                {
                    System.Collections.Generic.List<System.Collections.DictionaryEntry> meeFiles = new System.Collections.Generic.List<System.Collections.DictionaryEntry>();

                    result.Add("MEE",
                               meeFiles);

                    using (System.Data.IDbCommand command = DataProvider.Instance.CreateCommand())
                    using (System.Data.IDbConnection connection = DataProvider.Instance.CreateConnection())
                    {
                        connection.Open();
                        command.Connection = connection;
                        command.CommandType = System.Data.CommandType.StoredProcedure;
                        command.CommandTimeout = ServerSettings.CommandTimeout;
                        command.CommandText = string.Format(DbSchema.ProcedureFormat,
                                                            "sp_GetActsXml");
                        command.Parameters.Add(DataProvider.Instance.CreateParameter("MedActID",
                                                                                     (System.Guid)medActId));

                        System.Data.IDataReader reader = (System.Data.IDataReader)DbExecutor.Execute(command,
                                                                                                     ReaderFlags.None,
                                                                                                     DbExecutor.DefaultOptions,
                                                                                                     null);

                        while (reader.Read())
                        {
                            string name = (string)reader.GetValue(0);
                            string xml = (string)reader.GetValue(1);
                            System.Xml.XmlDocument document = new System.Xml.XmlDocument();
                            string tempPath = System.IO.Path.GetTempFileName();

                            using (System.IO.StringReader stringReader = new System.IO.StringReader(xml))
                            {
                                document.Load(stringReader);

                                using (System.Xml.XmlTextWriter writer = new System.Xml.XmlTextWriter(tempPath,
                                                                                                      System.Text.Encoding.GetEncoding(1251)))
                                {
                                    writer.Formatting = System.Xml.Formatting.Indented;
                                    document.Save(writer);
                                }
                            }

                            UnloadFileGroup archive = new UnloadFileGroup()
                            {
                                FileName = name + ".zip"
                            };
                            ReportFile file = new ReportFile()
                            {
                                FileName = name + ".xml",
                                Content = System.IO.File.ReadAllBytes(tempPath)
                            };
                            System.IO.File.Delete(tempPath);
                            archive.Files.Add(file);
                            meeFiles.Add(new System.Collections.DictionaryEntry(archive.FileName,
                                                                                archive.Pack()));
                        }
                    }
                }

                // Same steps again, stored under EKMP; with both flags set, the procedure is
                // executed twice and the result holds two lists.
                if (isEkmp)
                {
                    System.Collections.Generic.List<System.Collections.DictionaryEntry> ekmpFiles = new System.Collections.Generic.List<System.Collections.DictionaryEntry>();

                    result.Add("EKMP",
                               ekmpFiles);

                    using (System.Data.IDbCommand command = DataProvider.Instance.CreateCommand())
                    using (System.Data.IDbConnection connection = DataProvider.Instance.CreateConnection())
                    {
                        connection.Open();
                        command.Connection = connection;
                        command.CommandType = System.Data.CommandType.StoredProcedure;
                        command.CommandTimeout = ServerSettings.CommandTimeout;
                        command.CommandText = string.Format(DbSchema.ProcedureFormat,
                                                            "sp_GetActsXml");
                        command.Parameters.Add(DataProvider.Instance.CreateParameter("MedActID",
                                                                                     (System.Guid)medActId));

                        System.Data.IDataReader reader = (System.Data.IDataReader)DbExecutor.Execute(command,
                                                                                                     ReaderFlags.None,
                                                                                                     DbExecutor.DefaultOptions,
                                                                                                     null);

                        while (reader.Read())
                        {
                            string name = (string)reader.GetValue(0);
                            string xml = (string)reader.GetValue(1);
                            System.Xml.XmlDocument document = new System.Xml.XmlDocument();
                            string tempPath = System.IO.Path.GetTempFileName();

                            using (System.IO.StringReader stringReader = new System.IO.StringReader(xml))
                            {
                                document.Load(stringReader);

                                using (System.Xml.XmlTextWriter writer = new System.Xml.XmlTextWriter(tempPath,
                                                                                                      System.Text.Encoding.GetEncoding(1251)))
                                {
                                    writer.Formatting = System.Xml.Formatting.Indented;
                                    document.Save(writer);
                                }
                            }

                            UnloadFileGroup archive = new UnloadFileGroup()
                            {
                                FileName = name + ".zip"
                            };
                            ReportFile file = new ReportFile()
                            {
                                FileName = name + ".xml",
                                Content = System.IO.File.ReadAllBytes(tempPath)
                            };
                            System.IO.File.Delete(tempPath);
                            archive.Files.Add(file);
                            ekmpFiles.Add(new System.Collections.DictionaryEntry(archive.FileName,
                                                                                 archive.Pack()));
                        }
                    }
                }

                // The hashtable is handed to the output only after all requested lists are
                // complete, so a failure in any block produces no result.
                output.SetResult(process,
                                 result);
            }

            // Unloads all acts for one reporting period, given as a year and month, into a single
            // ACTS list.
            if (process.Name == "UnloadActsReportPeriodProcess")
            {
                process.SetProgress(0,
                                    "Выгрузка экспертизы...");

                // Both values are unboxed to int, so a parameter stored as another numeric type or
                // missing makes the cast throw.
                int year = (int)process.GetParameter("Year");
                int month = (int)process.GetParameter("Month");
                // Unlike the act branch, this hashtable always holds exactly one key, ACTS,
                // whether or not the procedure returns rows.
                System.Collections.Hashtable result = new System.Collections.Hashtable();
                System.Collections.Generic.List<System.Collections.DictionaryEntry> actFiles = new System.Collections.Generic.List<System.Collections.DictionaryEntry>();

                result.Add("ACTS",
                           actFiles);

                using (System.Data.IDbCommand command = DataProvider.Instance.CreateCommand())
                using (System.Data.IDbConnection connection = DataProvider.Instance.CreateConnection())
                {
                    connection.Open();
                    command.Connection = connection;
                    command.CommandType = System.Data.CommandType.StoredProcedure;
                    command.CommandTimeout = ServerSettings.CommandTimeout;
                    // Uses a different procedure from the act branch, filtered by period instead
                    // of by act identifier.
                    command.CommandText = string.Format(DbSchema.ProcedureFormat,
                                                        "sp_GetActsReportPeriodXml");
                    command.Parameters.Add(DataProvider.Instance.CreateParameter("year",
                                                                                 year));
                    command.Parameters.Add(DataProvider.Instance.CreateParameter("month",
                                                                                 month));

                    System.Data.IDataReader reader = (System.Data.IDataReader)DbExecutor.Execute(command,
                                                                                                 ReaderFlags.None,
                                                                                                 DbExecutor.DefaultOptions,
                                                                                                 null);

                    // Row handling matches the act branch: column 0 names the file, column 1 holds
                    // the XML, and each row becomes its own name.zip containing name.xml.
                    while (reader.Read())
                    {
                        string name = (string)reader.GetValue(0);
                        string xml = (string)reader.GetValue(1);
                        System.Xml.XmlDocument document = new System.Xml.XmlDocument();
                        string tempPath = System.IO.Path.GetTempFileName();

                        using (System.IO.StringReader stringReader = new System.IO.StringReader(xml))
                        {
                            document.Load(stringReader);

                            using (System.Xml.XmlTextWriter writer = new System.Xml.XmlTextWriter(tempPath,
                                                                                                  System.Text.Encoding.GetEncoding(1251)))
                            {
                                writer.Formatting = System.Xml.Formatting.Indented;
                                document.Save(writer);
                            }
                        }

                        UnloadFileGroup archive = new UnloadFileGroup()
                        {
                            FileName = name + ".zip"
                        };
                        ReportFile file = new ReportFile()
                        {
                            FileName = name + ".xml",
                            Content = System.IO.File.ReadAllBytes(tempPath)
                        };
                        System.IO.File.Delete(tempPath);
                        archive.Files.Add(file);
                        // Archives are appended in reader order, so the output list follows the
                        // procedure's row order.
                        actFiles.Add(new System.Collections.DictionaryEntry(archive.FileName,
                                                                            archive.Pack()));
                    }
                }

                // The result is set only after the reader is exhausted and the connection is still
                // open inside the using block.
                output.SetResult(process,
                                 result);
            }

            // Unloads expertise for a date range; the MEK and MEE/EKMP flags are passed to the
            // procedure rather than used to branch here.
            if (process.Name == "UnloadSMOActsRBProcess")
            {
                process.SetProgress(0,
                                    "Выгрузка экспертизы...");

                System.DateTime dateBegin = (System.DateTime)process.GetParameter("DateBegin");
                System.DateTime dateEnd = (System.DateTime)process.GetParameter("DateEnd");
                // The parameter names differ in case from the other branch (isMEK versus IsMEE),
                // and the lookup must match exactly as written.
                bool isMek = (bool)process.GetParameter("isMEK");
                bool isMeeEkmp = (bool)process.GetParameter("isMEEEKMP");
                System.Collections.Hashtable result = new System.Collections.Hashtable();
                // Every generated archive from every row goes into the single RESULTS list.
                System.Collections.Generic.List<System.Collections.DictionaryEntry> resultFiles = new System.Collections.Generic.List<System.Collections.DictionaryEntry>();

                result.Add("RESULTS",
                           resultFiles);

                using (System.Data.IDbCommand command = DataProvider.Instance.CreateCommand())
                using (System.Data.IDbConnection connection = DataProvider.Instance.CreateConnection())
                {
                    connection.Open();
                    command.Connection = connection;
                    command.CommandType = System.Data.CommandType.StoredProcedure;
                    command.CommandTimeout = ServerSettings.CommandTimeout;
                    command.CommandText = string.Format(DbSchema.ProcedureFormat,
                                                        "sp_GetExpertiseXml");
                    // The range bounds are passed as databegin and dataend; which rows fall inside
                    // is decided by the procedure.
                    command.Parameters.Add(DataProvider.Instance.CreateParameter("databegin",
                                                                                 dateBegin));
                    command.Parameters.Add(DataProvider.Instance.CreateParameter("dataend",
                                                                                 dateEnd));
                    command.Parameters.Add(DataProvider.Instance.CreateParameter("isMEK",
                                                                                 isMek));
                    command.Parameters.Add(DataProvider.Instance.CreateParameter("isMEEEKMP",
                                                                                 isMeeEkmp));

                    System.Data.IDataReader reader = (System.Data.IDataReader)DbExecutor.Execute(command,
                                                                                                 ReaderFlags.None,
                                                                                                 DbExecutor.DefaultOptions,
                                                                                                 null);

                    // Rows here may be wide: each row can carry several name and XML pairs side by
                    // side.
                    while (reader.Read())
                    {
                        // GetValues copies all column values of the current row into the array
                        // sized by FieldCount.
                        object[] row = new object[reader.FieldCount];

                        reader.GetValues(row);

                        // Columns are read as pairs, name then XML, so the row must have an even
                        // column count; for example, four columns give pairs (0,1) and (2,3) and
                        // produce two archives from one row.
                        for (int index = 0; index < row.Length; index += 2)
                        {
                            // A database null in any name or XML column makes the string cast
                            // throw and aborts the branch.
                            string name = (string)row[index];
                            string xml = (string)row[index + 1];
                            System.Xml.XmlDocument document = new System.Xml.XmlDocument();
                            string tempPath = System.IO.Path.GetTempFileName();

                            using (System.IO.StringReader stringReader = new System.IO.StringReader(xml))
                            {
                                document.Load(stringReader);

                                using (System.Xml.XmlTextWriter writer = new System.Xml.XmlTextWriter(tempPath,
                                                                                                      System.Text.Encoding.GetEncoding(1251)))
                                {
                                    writer.Formatting = System.Xml.Formatting.Indented;
                                    document.Save(writer);
                                }
                            }

                            UnloadFileGroup archive = new UnloadFileGroup()
                            {
                                FileName = name + ".zip"
                            };
                            ReportFile file = new ReportFile()
                            {
                                FileName = name + ".xml",
                                Content = System.IO.File.ReadAllBytes(tempPath)
                            };
                            System.IO.File.Delete(tempPath);
                            archive.Files.Add(file);
                            // Archives from all pairs of all rows are flattened into one list, in
                            // column order within a row and in row order across rows.
                            resultFiles.Add(new System.Collections.DictionaryEntry(archive.FileName,
                                                                                   archive.Pack()));
                        }
                    }
                }

                output.SetResult(process,
                                 result);
            }

            // Builds one zip of JSON documents, one per control registration card selected by the
            // lexem, and bumps each card's counter.
            if (process.Name == "UnloadSSTUCRCProcess")
            {
                process.SetProgress(0,
                                    "Выгрузка файла...");

                // The lexem parameter is cast to XmlValueNode and then to FieldRef to serve as the
                // query's filter; any other parameter type fails the cast.
                XmlValueNode lexem = (XmlValueNode)process.GetParameter("lexem");
                EntityQuery query = new EntityQuery("IES.CONTROL_REGISTRATION_CARD",
                                                    (FieldRef)lexem);

                // Empty lookup arguments are set before fields are added, so the query runs with
                // only the lexem as its condition.
                query.Arguments = new LookupFactory.LookupArguments();
                // Each field added here must be loaded for the property reads in the loop below; a
                // multi-element FieldList is a path through related entities, for example card,
                // then insured policy, then FIO.
                query.Fields.Add(IXRARIX.Entities.CONTROL_REGISTRATION_CARD.sichSource);
                query.Fields.Add(IXRARIX.Entities.CONTROL_REGISTRATION_CARD.siaNumber);
                query.Fields.Add(IXRARIX.Entities.CONTROL_REGISTRATION_CARD.siaDateCall);
                query.Fields.Add(new FieldSelectorFactory.FieldList(new FieldRef[]
                                 {
                                     IXRARIX.Entities.CONTROL_REGISTRATION_CARD.sipInsuredPolicy,
                                     IXRARIX.Entities.INSURED_POLICY.siaLastName
                                 }));
                query.Fields.Add(new FieldSelectorFactory.FieldList(new FieldRef[]
                                 {
                                     IXRARIX.Entities.CONTROL_REGISTRATION_CARD.sipInsuredPolicy,
                                     IXRARIX.Entities.INSURED_POLICY.siaFirstName
                                 }));
                query.Fields.Add(new FieldSelectorFactory.FieldList(new FieldRef[]
                                 {
                                     IXRARIX.Entities.CONTROL_REGISTRATION_CARD.sipInsuredPolicy,
                                     IXRARIX.Entities.INSURED_POLICY.siaPatronymic
                                 }));
                query.Fields.Add(new FieldSelectorFactory.FieldList(new FieldRef[]
                                 {
                                     IXRARIX.Entities.CONTROL_REGISTRATION_CARD.sipInsuredPolicy,
                                     IXRARIX.Entities.INSURED_POLICY.siaFIO
                                 }));
                // Three-step path: card to insured policy, to its ADDRES_G address, to the address
                // text used for unload.address.
                query.Fields.Add(new FieldSelectorFactory.FieldList(new FieldRef[]
                                 {
                                     IXRARIX.Entities.CONTROL_REGISTRATION_CARD.sipInsuredPolicy,
                                     IXRARIX.Entities.INSURED_POLICY.sipADDRES_G,
                                     IXRARIX.Entities.ADDRESS.siaAddress
                                 }));
                query.Fields.Add(IXRARIX.Entities.CONTROL_REGISTRATION_CARD.siaEmailFree);
                query.Fields.Add(new FieldSelectorFactory.FieldList(new FieldRef[]
                                 {
                                     IXRARIX.Entities.CONTROL_REGISTRATION_CARD.sipF016Theme,
                                     IXRARIX.Entities.F016_THEME.siaCode
                                 }));
                // Name and base64 content are requested through the attachment document collection
                // of the rights-protection record, so each loaded document carries both values.
                query.Fields.Add(new FieldSelectorFactory.FieldList(new FieldRef[]
                                 {
                                     IXRARIX.Entities.CONTROL_REGISTRATION_CARD.sipInsuredRigthProtect,
                                     IXRARIX.Entities.INSURED_RIGTH_PROTECT.sicIrpAttachmentDocs,
                                     IXRARIX.Entities.IRP_ATTACHMENT_DOC.siaName
                                 }));
                query.Fields.Add(new FieldSelectorFactory.FieldList(new FieldRef[]
                                 {
                                     IXRARIX.Entities.CONTROL_REGISTRATION_CARD.sipInsuredRigthProtect,
                                     IXRARIX.Entities.INSURED_RIGTH_PROTECT.sicIrpAttachmentDocs,
                                     IXRARIX.Entities.IRP_ATTACHMENT_DOC.siaContentB64
                                 }));
                // The plan date feeds responseDate, and the counter is loaded so it can be
                // incremented and saved.
                query.Fields.Add(IXRARIX.Entities.CONTROL_REGISTRATION_CARD.siaDATA_PLAN);
                query.Fields.Add(IXRARIX.Entities.CONTROL_REGISTRATION_CARD.siaCounter);

                // All matching cards are loaded at once; an empty collection yields an archive
                // with no entries and nothing to save.
                EntityCollection cards = query.Load();
                // A placeholder process used only to collect modified card entities and persist
                // them together with one Save after the loop.
                RaldaVia.Common.Process saveProcess = new RaldaVia.Common.Process("BLANK_PROCESS");
                // No FileName is set on this archive because only its packed bytes are returned.
                UnloadFileGroup archive = new UnloadFileGroup();

                foreach (IXRARIX.Entities.CONTROL_REGISTRATION_CARD card in cards)
                {
                    string questionCode = string.Empty;
                    // Code.Value is read without a null check, so every card is expected to have a
                    // theme with a code.
                    string themeCode = card.F016Theme.Code.Value;

                    // Drops one trailing dot so Split does not yield an empty final part, which
                    // int.Parse would reject.
                    if (themeCode.EndsWith("."))
                    {
                        themeCode = themeCode.Substring(0,
                                                        themeCode.Length - 1);
                    }

                    // Each dot-separated part must be an integer; any non-numeric or empty part
                    // makes int.Parse throw and aborts the unload.
                    System.Collections.Generic.List<int> codeParts = System.Linq.Enumerable.ToList<int>(System.Linq.Enumerable.Select<string,
                                                                                                                              int>(themeCode.Split(new char[] { '.' }),
                                                                                                                                   new System.Func<string, int>(int.Parse)));

                    int partCount = codeParts.Count;

                    // Pads with zeros to four parts; codes with more than four parts keep them,
                    // but only the first four are used below.
                    if (partCount < 4)
                    {
                        for (int index = 0; index < (4 - partCount); index++)
                        {
                            codeParts.Add(0);
                        }
                    }

                    // Builds a fixed four-part code with each part zero-padded to four digits; for
                    // example, a theme code of 1.2.3. becomes 1.2.3, then [1,2,3,0], then
                    // 0001.0002.0003.0000.
                    for (int index = 0; index < 4; index++)
                    {
                        questionCode = questionCode + codeParts[index].ToString("D4");

                        if (index < 3)
                        {
                            questionCode = questionCode + ".";
                        }
                    }

                    IXRARIX.Communication.SSTUUnload unload = new IXRARIX.Communication.SSTUUnload();

                    unload.id = card.UnloadId;
                    // isDirect is true only when Source is present and its value Equals 1; a null
                    // Source or any other value gives false.
                    unload.isDirect = (card.Source.IsNull ?
                                          0 :
                                          card.Source.Value.Equals(1) ? 1 : 0) != 0;
                    // Format here and the question status below are fixed literals, the same for
                    // every card.
                    unload.format = "Electronic";
                    unload.number = card.Number.Value;
                    // Dates are written as yyyy-MM-dd; the call date is reused below as both the
                    // incoming and the registration date.
                    unload.createDate = card.DateCall.Value.ToString("yyyy-MM-dd");

                    // Name and address are set only when the related records were loaded;
                    // otherwise they keep their defaults in the serialized JSON.
                    if (card.InsuredPolicy != null)
                    {
                        unload.name = card.InsuredPolicy.FIO.Value;

                        if (card.InsuredPolicy.ADDRES_G != null)
                        {
                            unload.address = card.InsuredPolicy.ADDRES_G.Address;
                        }
                    }

                    unload.email = card.EmailFree.Value;
                    unload.question = new IXRARIX.Communication.Question();
                    unload.question.code = questionCode;
                    unload.question.status = "Explained";
                    unload.question.incomingDate = card.DateCall.Value.ToString("yyyy-MM-dd");
                    unload.question.registrationDate = card.DateCall.Value.ToString("yyyy-MM-dd");

                    // responseDate is set only when a plan date exists; otherwise it keeps its
                    // default in the JSON.
                    if (!card.DATA_PLAN.IsNull)
                    {
                        unload.question.responseDate = card.DATA_PLAN.Value.ToString("yyyy-MM-dd");
                    }

                    // An attachment is added only when the card has a rights-protection record
                    // with at least one document.
                    if (card.InsuredRigthProtect != null &&
                        card.InsuredRigthProtect.IrpAttachmentDocs.Count > 0)
                    {
                        IXRARIX.Communication.Attach attachment;

                        // A single document is passed through as stored: its name and its base64
                        // text, without decoding.
                        if (card.InsuredRigthProtect.IrpAttachmentDocs.Count == 1)
                        {
                            IXRARIX.Communication.Attach singleAttachment = new IXRARIX.Communication.Attach();

                            singleAttachment.name = ((IXRARIX.Entities.IRP_ATTACHMENT_DOC)card.InsuredRigthProtect.IrpAttachmentDocs[0]).Name.Value;
                            singleAttachment.content = ((IXRARIX.Entities.IRP_ATTACHMENT_DOC)card.InsuredRigthProtect.IrpAttachmentDocs[0]).ContentB64.Value;
                            attachment = singleAttachment;
                        }
                        else
                        {
                            // Several documents are decoded from base64, zipped together as
                            // attachment.zip and re-encoded, so three documents become one
                            // attachment holding a zip of three files.
                            UnloadFileGroup attachmentArchive = new UnloadFileGroup()
                            {
                                FileName = "attachment.zip"
                            };

                            foreach (IXRARIX.Entities.IRP_ATTACHMENT_DOC attachmentDoc in card.InsuredRigthProtect.IrpAttachmentDocs)
                            {
                                // FromBase64String throws if any stored content is not valid
                                // base64, which aborts the whole unload.
                                ReportFile attachmentFile = new ReportFile()
                                {
                                    FileName = attachmentDoc.Name.Value,
                                    Content = System.Convert.FromBase64String(attachmentDoc.ContentB64.Value)
                                };
                                attachmentArchive.Files.Add(attachmentFile);
                            }

                            IXRARIX.Communication.Attach archiveAttachment = new IXRARIX.Communication.Attach();

                            archiveAttachment.name = attachmentArchive.FileName;
                            archiveAttachment.content = System.Convert.ToBase64String(attachmentArchive.Pack());
                            attachment = archiveAttachment;
                        }

                        unload.question.attachment = attachment;
                    }

                    // JavaScriptSerializer takes the JSON property names from the member names of
                    // the unload object, so renaming those members changes the output format.
                    string json = new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(unload);
                    // Each card's JSON is named after its UnloadId and stored as UTF-8 bytes in
                    // the shared archive.
                    ReportFile jsonFile = new ReportFile()
                    {
                        FileName = card.UnloadId + ".json",
                        Content = System.Text.Encoding.UTF8.GetBytes(json)
                    };

                    archive.Files.Add(jsonFile);

                    // A null counter starts at 1; otherwise it is increased by one, so it records
                    // how many times the card has been unloaded.
                    if (card.Counter.IsNull)
                    {
                        card.Counter.Value = 1;
                    }
                    else
                    {
                        IntegerField counter = card.Counter;
                        counter.Value = counter.Value + 1;
                    }

                    // Only the in-memory entity is modified and queued here; nothing is written to
                    // the database until Save below.
                    saveProcess.AddEntity(card.Entity);
                }

                // All counter changes are saved in one call after every card is serialized; an
                // exception in any card earlier in the loop means Save is never reached.
                saveProcess.Save();
                // Unlike the other branches, this result is the packed zip byte array itself
                // rather than a hashtable of named lists.
                output.SetResult(process,
                                 archive.Pack());
            }
        }
    }
}
