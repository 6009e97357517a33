/*
 * Turns an account entity into exported XML files for two named process requests. For the act-XML
 * request it loads the account's related data and reads the act XML from a stored procedure. It
 * then names the output either after the source file or by a bill or invoice rule with a database
 * name lookup, and adds extra documents from a second procedure. Every document is rewritten as
 * indented Windows-1251 XML and returned either as loose named files or as one packed archive,
 * depending on IsZipActFile. For the sign request it picks a procedure from ActResult and packs
 * every returned row into one package, named after its first entry. Each database call opens its
 * own connection, and commands and connections are disposed in finally blocks.
 */
namespace Billing
{
    /// <summary>
    /// Handler with no fields, so each request works only from the process object, the loaded
    /// entities and the database.
    /// </summary>
    sealed class ActFileProcessor : Processing.ProcessHandler
    {
        /// <summary>
        /// Dispatches on the process name: the act-XML branch and the sign branch each write to
        /// output and return. Both the name test and the AccountEntity test must pass before
        /// anything is written. Exceptions from the database, the XML parser or the explicit checks
        /// are not caught here. They propagate to the caller after the surrounding finally blocks
        /// have disposed their commands and connections.
        /// </summary>
        public override void ProcessActRequest(RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput output)
        {
            if (AppServices.TextMatcher.AreEqual(AppServices.ProcessNames.GetName(process), "SchetActXmlProcesss"))
            {
                MedicalActResultTypes.AccountEntity account = AppServices.ProcessTargets.GetTarget(process) as MedicalActResultTypes.AccountEntity;

                // The as cast gives null for a target of any other type. Control then falls to the
                // sign check below, whose name test does not match this process, so nothing is
                // written.
                if (account != null)
                {
                    // These loads cover the members read later: act file and source file content,
                    // invoice records under the "IES.OMS_SCHET" context, sender and recipient
                    // codes under "IES.MTR_SCHET_IN", and the account details. The source file
                    // name feeds baseName, the sender and recipient codes feed the bill file name,
                    // and the act file feeds the extra document names.
                    AppServices.EntityLoader.Load(AppServices.EntityContexts.GetContext(account), new Filtering.ConditionGroup(new Filters.Condition[] { MedicalActResultTypes.AccountEntity.ActFile, Storage.StoredFile.Content }));
                    AppServices.EntityLoader.Load(AppServices.EntityContexts.GetContext(account), new Filtering.ConditionGroup(new Filters.Condition[] { MedicalActResultTypes.AccountEntity.SourceFile, Storage.StoredFile.Content }));
                    AppServices.EntityLoader.Load(AppServices.EntityContexts.GetContext(account), new Filtering.ConditionGroup(new Filters.Condition[] { new Keys.ContextKey("IES.OMS_SCHET"), Invoicing.Invoice.Records }));
                    AppServices.EntityLoader.Load(AppServices.EntityContexts.GetContext(account), new Filtering.ConditionGroup(new Filters.Condition[] { new Keys.ContextKey("IES.MTR_SCHET_IN"), Bills.Bill.Sender, Schema.Column.Code }));
                    AppServices.EntityLoader.Load(AppServices.EntityContexts.GetContext(account), new Filtering.ConditionGroup(new Filters.Condition[] { new Keys.ContextKey("IES.MTR_SCHET_IN"), Bills.Bill.Recipient, Schema.Column.Code }));
                    AppServices.EntityLoader.Load(AppServices.EntityContexts.GetContext(account), new Filtering.ConditionGroup((Operators.CompareOperator)MedicalActResultTypes.AccountEntity.Details));
                    AppServices.EntityPreparer.Prepare(account);
                    // Both parameters are read once and steer everything below. IsZipActFile
                    // chooses between one packed archive and loose files, and ActResult chooses
                    // the naming scheme. The bool cast unboxes, so a null or non-bool parameter
                    // throws before any database work starts.
                    bool isZipActFile = (bool)AppServices.ProcessLookup.GetParameter(process, "IsZipActFile");
                    string actResult = (string)AppServices.ProcessLookup.GetParameter(process, "ActResult");
                    // Filled by the reader loop below and later serialized by whichever naming
                    // branch runs. If the procedure returns no rows it is never loaded.
                    System.Xml.XmlDocument actDocument = new System.Xml.XmlDocument();


                    // The command is created before the connection and disposed in the outer
                    // finally. It is released even when creating or opening the connection or
                    // running the procedure throws.
                    System.Data.IDbCommand actCommand = AppServices.CommandFactory.CreateCommand(AppServices.ProviderFactories.GetFactory());

                    try
                    {
                        System.Data.IDbConnection actConnection = AppServices.ConnectionFactory.CreateConnection(AppServices.ProviderFactories.GetFactory());

                        try
                        {
                            // Setup order: open the connection, attach it to the command, mark the
                            // command as a stored procedure, apply the configured timeout, then
                            // set the name. The name is SchemaPrefix joined to
                            // "sp_GetSchetActXml", and the only parameter is SchetID, the
                            // account's id.
                            AppServices.ConnectionOpener.Open(actConnection);
                            AppServices.CommandConnections.SetConnection(actCommand, actConnection);
                            AppServices.CommandTypes.SetCommandType(actCommand, System.Data.CommandType.StoredProcedure);
                            AppServices.CommandTimeouts.SetTimeout(actCommand, AppServices.TimeoutSettings.GetCommandTimeout());
                            AppServices.CommandTexts.SetText(actCommand, AppServices.TextConcat.Concat(DataAccess.DbSettings.SchemaPrefix, "sp_GetSchetActXml"));
                            AppServices.ParameterCollections.Add(AppServices.CommandParameters.GetParameters(actCommand), AppServices.ParameterFactory.Create(AppServices.ProviderFactories.GetFactory(), "SchetID", AppServices.EntityIds.GetId(account)));

                            // Each result row carries the act XML text in column 0.
                            System.Data.IDataReader actReader = (System.Data.IDataReader)AppServices.ReaderExecutor.Execute(actCommand, DataReading.ReaderBehavior.Default, AppServices.ExecutionSettings.GetDefault(), null);

                            // Every row is loaded into the same actDocument rather than a new one.
                            while (AppServices.ReaderRows.Read(actReader))
                            {
                                string actXml = AppServices.ReaderValues.GetValue(actReader, 0) as string;

                                // A value that is not a string, such as a DBNull, also becomes
                                // null through the as cast and throws with the first message. A
                                // string that TextChecks.IsBlank rejects throws with the second.
                                // Either way no document is written and the finally blocks still
                                // run.
                                if (actXml == null)
                                {
                                    throw new System.Exception("Xml файл пустой. Обратитесь к разработчикам");
                                }

                                if (AppServices.TextChecks.IsBlank(actXml))
                                {
                                    throw new System.Exception("Xml файл не создан. Обратитесь к разработчикам");
                                }

                                // The reader wrapping the XML text is disposed in finally, even
                                // when parsing throws.
                                System.IO.StringReader actXmlReader = new System.IO.StringReader(actXml);
                                try
                                {
                                    AppServices.XmlReaderLoader.Load(actDocument, actXmlReader);
                                }
                                finally
                                {
                                    if (actXmlReader != null)
                                    {
                                        AppServices.Disposer.Dispose(actXmlReader);
                                    }
                                }
                            }
                        }
                        finally
                        {
                            if (actConnection != null)
                            {
                                AppServices.Disposer.Dispose(actConnection);
                            }
                        }
                    }

                    finally
                    {
                        if (actCommand != null)
                        {
                            AppServices.Disposer.Dispose(actCommand);
                        }
                    }

                    // Only this exact ActResult takes the branch that names files after the
                    // account's source file. Any other value builds names by the bill or invoice
                    // rule in the else branch.
                    if (AppServices.TextMatcher.AreEqual(actResult, "ReCreateActFileWithoutName"))
                    {

                        // baseName is the source file name without its extension. A source file
                        // "HM123.xml" gives "HM123", so the act file becomes "HM123.XML" and a
                        // zip-mode archive "HM123.zip" or "HM123.oms".
                        string baseName = AppServices.PathNames.GetFileNameWithoutExtension(AppServices.TextConverter.ToText(AppServices.FileNames.GetName(AppServices.AccountSourceFiles.GetSourceFile(account))));
                        string archiveExtension;

                        // Bills get an ".oms" archive and every other AccountEntity gets ".zip".
                        // The extension is used only when IsZipActFile is true.
                        if (account is Bills.Bill)
                        {
                            archiveExtension = ".oms";
                        }
                        else
                        {
                            archiveExtension = ".zip";
                        }

                        // The two collectors have split roles. In zip mode every XML goes into
                        // archive, and files ends up holding only the packed archive. Otherwise
                        // each XML goes straight into files, keyed by its name, where
                        // Dictionary.Add throws ArgumentException on a repeated name.
                        Packaging.FileSet archive = new Packaging.FileSet();

                        System.Collections.Generic.Dictionary<string, byte[]> files = new System.Collections.Generic.Dictionary<string, byte[]>();

                        System.IO.MemoryStream actBuilder = new System.IO.MemoryStream();

                        System.Xml.XmlWriterSettings actSettings = new System.Xml.XmlWriterSettings();

                        AppServices.XmlSettingsIndent.SetIndent(actSettings, true);
                        AppServices.XmlSettingsEncoding.SetEncoding(actSettings, AppServices.CodePages.GetEncoding(1251));

                        // ToArray is read only after the writer is disposed in finally, so the
                        // writer's buffered output has reached actBuilder by then.
                        System.Xml.XmlWriter actWriter = AppServices.XmlWriters.Create(actBuilder, actSettings);
                        try
                        {
                            AppServices.XmlSaver.Save(actDocument, actWriter);
                        }
                        finally
                        {
                            if (actWriter != null)
                            {
                                AppServices.Disposer.Dispose(actWriter);
                            }
                        }

                        // The writer gives Windows-1251 bytes, and its declaration names that
                        // encoding. The same encoding is used for every file in this method.
                        byte[] actBytes = actBuilder.ToArray();

                        // The act file keeps the name baseName plus ".XML" in both modes; only its
                        // destination differs.
                        if (isZipActFile)
                        {
                            Export.ExportFile actFile = new Export.ExportFile();
                            actFile.FileName = AppServices.FileNameConcat.Concat(baseName, ".XML");
                            actFile.Content = actBytes;

                            AppServices.FileSetFiles.GetFiles(archive).Add(actFile);
                        }
                        else
                        {
                            files.Add(AppServices.FileNameConcat.Concat(baseName, ".XML"), actBytes);
                        }

                        // Second query: sp_GetSchetActMoreXml with the same SchetID returns extra
                        // documents, with a name prefix in column 0 and XML text in column 1. Each
                        // one is parsed and written again with the same indentation and encoding
                        // as the act file.
                        System.Data.IDbCommand moreCommand = AppServices.CommandFactory.CreateCommand(AppServices.ProviderFactories.GetFactory());

                        try
                        {
                            System.Data.IDbConnection moreConnection = AppServices.ConnectionFactory.CreateConnection(AppServices.ProviderFactories.GetFactory());

                            try
                            {
                                AppServices.ConnectionOpener.Open(moreConnection);
                                AppServices.CommandConnections.SetConnection(moreCommand, moreConnection);
                                AppServices.CommandTypes.SetCommandType(moreCommand, System.Data.CommandType.StoredProcedure);
                                AppServices.CommandTimeouts.SetTimeout(moreCommand, AppServices.TimeoutSettings.GetCommandTimeout());
                                AppServices.CommandTexts.SetText(moreCommand, "sp_GetSchetActMoreXml");
                                AppServices.ParameterCollections.Add(AppServices.CommandParameters.GetParameters(moreCommand), AppServices.ParameterFactory.Create(AppServices.ProviderFactories.GetFactory(), "SchetID", AppServices.EntityIds.GetId(account)));

                                System.Data.IDataReader moreReader = (System.Data.IDataReader)AppServices.ReaderExecutor.Execute(moreCommand, DataReading.ReaderBehavior.Default, AppServices.ExecutionSettings.GetDefault(), null);

                                try
                                {
                                    while (AppServices.ReaderRows.Read(moreReader))
                                    {
                                        // The direct string casts throw InvalidCastException when
                                        // a column holds DBNull. A null moreXml makes the
                                        // StringReader constructor throw ArgumentNullException.
                                        string prefix = (string)AppServices.ReaderValues.GetValue(moreReader, 0);
                                        string moreXml = (string)AppServices.ReaderValues.GetValue(moreReader, 1);
                                        System.Xml.XmlDocument moreDocument = new System.Xml.XmlDocument();

                                        System.IO.StringReader moreXmlReader = new System.IO.StringReader(moreXml);

                                        try
                                        {
                                            AppServices.XmlReaderLoader.Load(moreDocument, moreXmlReader);

                                            System.IO.MemoryStream moreBuilder = new System.IO.MemoryStream();

                                            System.Xml.XmlWriterSettings moreSettings = new System.Xml.XmlWriterSettings();

                                            AppServices.XmlSettingsIndent.SetIndent(moreSettings, true);
                                            AppServices.XmlSettingsEncoding.SetEncoding(moreSettings, AppServices.CodePages.GetEncoding(1251));

                                            System.Xml.XmlWriter moreWriter = AppServices.XmlWriters.Create(moreBuilder, moreSettings);
                                            try
                                            {
                                                AppServices.XmlSaver.Save(moreDocument, moreWriter);
                                            }
                                            finally
                                            {
                                                if (moreWriter != null)
                                                {
                                                    AppServices.Disposer.Dispose(moreWriter);
                                                }
                                            }

                                            // The name is the prefix followed by baseName: prefix
                                            // "L" with baseName "HM123" gives "LHM123.XML". An
                                            // empty prefix gives "HM123.XML", the act file's own
                                            // name, and in loose mode files.Add then throws on the
                                            // duplicate key.
                                            string moreName = AppServices.TextFormatter.Format("{0}{1}.XML", prefix, baseName);

                                            byte[] moreBytes = moreBuilder.ToArray();

                                            if (isZipActFile)
                                            {
                                                Export.ExportFile moreFile = new Export.ExportFile();
                                                moreFile.FileName = moreName;
                                                moreFile.Content = moreBytes;

                                                AppServices.FileSetFiles.GetFiles(archive).Add(moreFile);
                                            }
                                            else
                                            {
                                                files.Add(moreName, moreBytes);
                                            }
                                        }

                                        finally
                                        {
                                            if (moreXmlReader != null)
                                            {
                                                AppServices.Disposer.Dispose(moreXmlReader);
                                            }
                                        }
                                    }
                                }

                                finally
                                {
                                    if (moreReader != null)
                                    {
                                        AppServices.Disposer.Dispose(moreReader);
                                    }
                                }
                            }

                            finally
                            {
                                if (moreConnection != null)
                                {
                                    AppServices.Disposer.Dispose(moreConnection);
                                }
                            }
                        }

                        finally
                        {
                            if (moreCommand != null)
                            {
                                AppServices.Disposer.Dispose(moreCommand);
                            }
                        }

                        // Packing comes after both queries, so the archive holds the act file and
                        // every extra document. It is stored under baseName plus archiveExtension,
                        // for example "HM123.oms" for a bill.
                        if (isZipActFile)
                        {
                            files.Add(AppServices.FileNameConcat.Concat(baseName, archiveExtension), AppServices.FileSetPacker.Pack(archive));
                        }

                        // The response holds one archive entry in zip mode, or the act file and
                        // each extra file otherwise. The return keeps the sign check below from
                        // running.
                        AppServices.ResponseWriter.Write(output, process, files);

                        return;
                    }

                    else {

                        // Names come from the account type: bills use organization codes and a
                        // counter, and invoices use the invoice's own file name. A database lookup
                        // below may then replace the name.
                        string fileName, extension;
                        Bills.Bill bill = (object)account as Bills.Bill;

                        if (bill != null)
                        {
                            // Draws the next value of the "IES.MTR_SCHET_OUT" sequence under a key
                            // that ends with the recipient code, so different recipients use
                            // different keys. Under .NET composite formatting "{0:0000}" pads to
                            // four digits, so 7 becomes "0007". A value is drawn on every request
                            // of this kind, even when the name lookup below later replaces the
                            // name.
                            string number = AppServices.ValueFormatter.Format("{0:0000}", (object)AppServices.Sequences.Next("IES.MTR_SCHET_OUT", AppServices.ValueFormatter.Format("MtrOutSchetActPacket-{0}", AppServices.TextConverter.ToText(AppServices.OrganizationCodes.GetCode(AppServices.BillParties.GetRecipient(bill))))));

                            // Pattern: "A", sender code, recipient code, the year text from index
                            // 2, the number, then ".XML". Sender "S1", recipient "R2", year 2024
                            // (giving "24") and number "0007" produce "AS1R2240007.XML". Because
                            // number is already a string, the ":0000" in the pattern leaves it
                            // unchanged under .NET formatting.
                            fileName = AppServices.ArrayFormatter.Format("A{0}{1}{2}{3:0000}.XML",
                                new object[]{
                                        AppServices.TextConverter.ToText(AppServices.OrganizationCodes.GetCode(AppServices.BillParties.GetSender(bill))),
                                        AppServices.TextConverter.ToText(AppServices.OrganizationCodes.GetCode(AppServices.BillParties.GetRecipient(bill))),
                                        AppServices.TextParts.Substring(AppServices.DateParts.GetYear(AppServices.BillDates.GetDate(bill)).ToString(), 2),
                                        number
                                });

                            extension = ".oms";
                        }
                        else {

                            // The cast to Invoice throws InvalidCastException for an AccountEntity
                            // that is neither a Bill nor an Invoice. An empty invoice file name
                            // throws the explicit exception before any name is built.
                            if (AppServices.ValueChecks.IsEmpty(AppServices.InvoiceFiles.GetFileName((Invoicing.Invoice)(object)account)))
                            {
                                throw new System.Exception("Не правильно указан файл.Обратитесь к разработчикам");
                            }

                            // "A" plus the invoice file name without its extension, plus ".XML":
                            // an invoice file "HM123.xml" gives "AHM123.XML".
                            fileName = AppServices.ValueFormatter.Format("A{0}.XML", AppServices.PathNames.GetFileNameWithoutExtension(AppServices.TextConverter.ToText(AppServices.InvoiceFiles.GetFileName((Invoicing.Invoice)(object)account))));

                            extension = ".zip";
                        }

                        Packaging.FileSet package = new Packaging.FileSet();

                        System.Collections.Generic.Dictionary<string, byte[]> result = new System.Collections.Generic.Dictionary<string, byte[]>();

                        // actDocument is serialized here, before the name lookup, so its bytes do
                        // not depend on the final file name.
                        System.IO.MemoryStream documentBuilder = new System.IO.MemoryStream();

                        System.Xml.XmlWriterSettings documentSettings = new System.Xml.XmlWriterSettings();

                        AppServices.XmlSettingsIndent.SetIndent(documentSettings, true);
                        AppServices.XmlSettingsEncoding.SetEncoding(documentSettings, AppServices.CodePages.GetEncoding(1251));

                        System.Xml.XmlWriter documentWriter = AppServices.XmlWriters.Create(documentBuilder, documentSettings);
                        try
                        {
                            AppServices.XmlSaver.Save(actDocument, documentWriter);
                        }
                        finally
                        {
                            if (documentWriter != null)
                            {
                                AppServices.Disposer.Dispose(documentWriter);
                            }
                        }

                        {

                            // sp_GetOuterFilenameBySchet receives SchetID and the name built
                            // above. Its result may replace that name.
                            System.Data.IDbCommand nameCommand = AppServices.CommandFactory.CreateCommand(AppServices.ProviderFactories.GetFactory());

                            try
                            {
                                System.Data.IDbConnection nameConnection = AppServices.ConnectionFactory.CreateConnection(AppServices.ProviderFactories.GetFactory());

                                try
                                {
                                    AppServices.ConnectionOpener.Open(nameConnection);
                                    AppServices.CommandConnections.SetConnection(nameCommand, nameConnection);
                                    AppServices.CommandTypes.SetCommandType(nameCommand, System.Data.CommandType.StoredProcedure);
                                    AppServices.CommandTimeouts.SetTimeout(nameCommand, AppServices.TimeoutSettings.GetCommandTimeout());
                                    AppServices.CommandTexts.SetText(nameCommand, "sp_GetOuterFilenameBySchet");
                                    AppServices.ParameterCollections.Add(AppServices.CommandParameters.GetParameters(nameCommand), AppServices.ParameterFactory.Create(AppServices.ProviderFactories.GetFactory(), "SchetID", AppServices.EntityIds.GetId(account)));
                                    AppServices.ParameterCollections.Add(AppServices.CommandParameters.GetParameters(nameCommand), AppServices.ParameterFactory.Create(AppServices.ProviderFactories.GetFactory(), "filename", fileName));

                                    System.Data.IDataReader nameReader = (System.Data.IDataReader)AppServices.ReaderExecutor.Execute(nameCommand, DataReading.ReaderBehavior.Default, AppServices.ExecutionSettings.GetDefault(), null);

                                    try
                                    {
                                        // Each row overwrites fileName with column 0, so the last
                                        // row wins. With no rows the computed name stays, and a
                                        // DBNull value makes the string cast throw.
                                        while (AppServices.ReaderRows.Read(nameReader))

                                            fileName = (string)AppServices.ReaderValues.GetValue(nameReader, 0);
                                    }

                                    finally
                                    {
                                        if (nameReader != null)
                                        {
                                            AppServices.Disposer.Dispose(nameReader);
                                        }
                                    }
                                }

                                finally
                                {
                                    if (nameConnection != null)
                                    {
                                        AppServices.Disposer.Dispose(nameConnection);
                                    }
                                }
                            }

                            finally
                            {
                                if (nameCommand != null)
                                {
                                    AppServices.Disposer.Dispose(nameCommand);
                                }
                            }

                            byte[] documentBytes = documentBuilder.ToArray();
                            // The act document is stored under the final fileName, either as an
                            // archive entry or as a loose file.
                            if (isZipActFile)
                            {
                                Export.ExportFile documentFile = new Export.ExportFile();
                                documentFile.FileName = fileName;
                                documentFile.Content = documentBytes;

                                AppServices.FileSetFiles.GetFiles(package).Add(documentFile);
                            }
                            else
                            {
                                result.Add(fileName, documentBytes);
                            }

                            // Extra documents are added only when the account has an act file,
                            // because their names are built from that file's name. They come from
                            // the same procedure used by the rebuild branch.
                            if (AppServices.ActFiles.GetActFile(account) != null)
                            {
                                System.Data.IDbCommand extraCommand = AppServices.CommandFactory.CreateCommand(AppServices.ProviderFactories.GetFactory());

                                try
                                {
                                    System.Data.IDbConnection extraConnection = AppServices.ConnectionFactory.CreateConnection(AppServices.ProviderFactories.GetFactory());

                                    try
                                    {

                                        AppServices.ConnectionOpener.Open(extraConnection);
                                        AppServices.CommandConnections.SetConnection(extraCommand, extraConnection);
                                        AppServices.CommandTypes.SetCommandType(extraCommand, System.Data.CommandType.StoredProcedure);
                                        AppServices.CommandTimeouts.SetTimeout(extraCommand, AppServices.TimeoutSettings.GetCommandTimeout());
                                        AppServices.CommandTexts.SetText(extraCommand, "sp_GetSchetActMoreXml");
                                        AppServices.ParameterCollections.Add(AppServices.CommandParameters.GetParameters(extraCommand), AppServices.ParameterFactory.Create(AppServices.ProviderFactories.GetFactory(), "SchetID", AppServices.EntityIds.GetId(account)));

                                        System.Data.IDataReader extraReader = (System.Data.IDataReader)AppServices.ReaderExecutor.Execute(extraCommand, DataReading.ReaderBehavior.Default, AppServices.ExecutionSettings.GetDefault(), null);

                                        try
                                        {
                                            while (AppServices.ReaderRows.Read(extraReader))
                                            {
                                                string extraPrefix = (string)AppServices.ReaderValues.GetValue(extraReader, 0);
                                                string extraXml = (string)AppServices.ReaderValues.GetValue(extraReader, 1);
                                                System.Xml.XmlDocument extraDocument = new System.Xml.XmlDocument();
                                                // A null extraXml makes this constructor throw
                                                // ArgumentNullException, and a DBNull in either
                                                // column fails the string casts just above.
                                                System.IO.StringReader extraXmlReader = new System.IO.StringReader(extraXml);
                                                try
                                                {
                                                    AppServices.XmlReaderLoader.Load(extraDocument, extraXmlReader);
                                                    System.IO.MemoryStream extraBuilder = new System.IO.MemoryStream();
                                                    System.Xml.XmlWriterSettings extraSettings = new System.Xml.XmlWriterSettings();

                                                    AppServices.XmlSettingsIndent.SetIndent(extraSettings, true);
                                                    AppServices.XmlSettingsEncoding.SetEncoding(extraSettings, AppServices.CodePages.GetEncoding(1251));
                                                    System.Xml.XmlWriter extraWriter = AppServices.XmlWriters.Create(extraBuilder, extraSettings);
                                                    try
                                                    {
                                                        AppServices.XmlSaver.Save(extraDocument, extraWriter);
                                                    }
                                                    finally
                                                    {
                                                        if (extraWriter != null)
                                                        {
                                                            AppServices.Disposer.Dispose(extraWriter);
                                                        }
                                                    }
                                                    // The name is the prefix plus the act file name
                                                    // without extension: prefix "L" with act file
                                                    // "A555.XML" gives "LA555.XML". It does not depend
                                                    // on fileName.
                                                    string extraName = AppServices.TextFormatter.Format("{0}{1}.XML", extraPrefix, AppServices.PathNames.GetFileNameWithoutExtension(AppServices.TextConverter.ToText(AppServices.FileNames.GetName(AppServices.ActFiles.GetActFile(account)))));
                                                    byte[] extraBytes = extraBuilder.ToArray();
                                                    if (isZipActFile)
                                                    {
                                                        Export.ExportFile extraFile = new Export.ExportFile();
                                                        extraFile.FileName = extraName;
                                                        extraFile.Content = extraBytes;

                                                        AppServices.FileSetFiles.GetFiles(package).Add(extraFile);
                                                    }
                                                    else {
                                                        // A name equal to one already in result makes
                                                        // Dictionary.Add throw ArgumentException.
                                                        result.Add(extraName, extraBytes);
                                                    }
                                                }
                                                finally
                                                {
                                                    if (extraXmlReader != null)
                                                    {
                                                        AppServices.Disposer.Dispose(extraXmlReader);
                                                    }
                                                }
                                            }
                                        }
                                        finally
                                        {
                                            if (extraReader != null)
                                            {
                                                AppServices.Disposer.Dispose(extraReader);
                                            }
                                        }
                                    }
                                    finally
                                    {
                                        if (extraConnection != null)
                                        {
                                            AppServices.Disposer.Dispose(extraConnection);
                                        }
                                    }
                                }
                                finally
                                {
                                    if (extraCommand != null)
                                    {
                                        AppServices.Disposer.Dispose(extraCommand);
                                    }
                                }
                            }

                            if (isZipActFile)
                            {
                                // The archive name reuses the final fileName with the type's
                                // extension: "AS1R2240007.XML" for a bill becomes
                                // "AS1R2240007.oms".
                                result.Add(AppServices.TextFormatter.Format("{0}{1}", AppServices.PathNames.GetFileNameWithoutExtension(fileName), extension), AppServices.FileSetPacker.Pack(package));
                            }

                            // The response is written and the return ends the method. The finally
                            // blocks above have already disposed the name and extra commands and
                            // connections.
                            AppServices.ResponseWriter.Write(output, process, result);

                            return;
                        }
                    }
                }
            }

            // Reached only when the act-XML branch did not return, that is for a different process
            // name or a target that is not an AccountEntity.
            if (AppServices.TextMatcher.AreEqual(AppServices.ProcessNames.GetName(process), "SchetActSignProcesss"))
            {
                MedicalActResultTypes.AccountEntity signAccount = AppServices.ProcessTargets.GetTarget(process) as MedicalActResultTypes.AccountEntity;

                if (signAccount != null)
                {
                    // The account's act file and its parent's act file are both loaded, so the
                    // fallback name below can use either one.
                    AppServices.EntityLoader.Load(AppServices.EntityContexts.GetContext(signAccount), new Filtering.ConditionGroup(new Filters.Condition[] { MedicalActResultTypes.AccountEntity.ActFile, Storage.StoredFile.Content }));
                    AppServices.EntityLoader.Load(AppServices.EntityContexts.GetContext(signAccount), new Filtering.ConditionGroup(new Filters.Condition[] { MedicalActResultTypes.AccountEntity.Parent, MedicalActResultTypes.AccountEntity.ActFile, Storage.StoredFile.Content }));
                    AppServices.EntityPreparer.Prepare(signAccount);
                    string signResult = (string)AppServices.ProcessLookup.GetParameter(process, "ActResult");
                    string signFileName = string.Empty;
                    // The default procedure is sp_GetSchetOmsXml, and ActResult "CreateToSMO"
                    // switches to sp_GetSchetOmsXmlForSMO. Either one is prefixed with
                    // SchemaPrefix before use.
                    string procedureName = "sp_GetSchetOmsXml";
                    if (AppServices.TextMatcher.AreEqual(signResult, "CreateToSMO"))
                    {
                        procedureName = "sp_GetSchetOmsXmlForSMO";
                    }
                    // The ".sig" name comes from the account's own act file, otherwise from its
                    // parent's, otherwise it stays empty. An act file "A123.XML" gives "A123.sig".
                    // The && stops GetActFile being called on a null parent.
                    if (AppServices.ActFiles.GetActFile(signAccount) != null)
                    {
                        signFileName = AppServices.ValueFormatter.Format("{0}.sig", AppServices.PathNames.GetFileNameWithoutExtension(AppServices.TextConverter.ToText(AppServices.FileNames.GetName(AppServices.ActFiles.GetActFile(signAccount)))));
                    }
                    else if (AppServices.AccountParents.GetParent(signAccount) != null && AppServices.ActFiles.GetActFile(AppServices.AccountParents.GetParent(signAccount)) != null)
                    {
                        signFileName = AppServices.ValueFormatter.Format("{0}.sig", AppServices.PathNames.GetFileNameWithoutExtension(AppServices.TextConverter.ToText(AppServices.FileNames.GetName(AppServices.ActFiles.GetActFile(AppServices.AccountParents.GetParent(signAccount))))));
                    }

                    System.Data.IDbCommand signCommand = AppServices.CommandFactory.CreateCommand(AppServices.ProviderFactories.GetFactory());

                    try
                    {
                        System.Data.IDbConnection signConnection = AppServices.ConnectionFactory.CreateConnection(AppServices.ProviderFactories.GetFactory());

                        try
                        {
                            AppServices.ConnectionOpener.Open(signConnection);
                            AppServices.CommandConnections.SetConnection(signCommand, signConnection);
                            AppServices.CommandTypes.SetCommandType(signCommand, System.Data.CommandType.StoredProcedure);
                            AppServices.CommandTimeouts.SetTimeout(signCommand, AppServices.TimeoutSettings.GetCommandTimeout());

                            AppServices.CommandTexts.SetText(signCommand, AppServices.TextConcat.Concat(DataAccess.DbSettings.SchemaPrefix, procedureName));
                            AppServices.ParameterCollections.Add(AppServices.CommandParameters.GetParameters(signCommand), AppServices.ParameterFactory.Create(AppServices.ProviderFactories.GetFactory(), "SchetID", AppServices.EntityIds.GetId(signAccount)));

                            // Marks the first row, whose entry name becomes the package name and
                            // the FileName returned to the caller.
                            bool isFirstEntry = true;

                            // Holds the ".sig" name as chosen above, because signFileName is
                            // replaced once the first row is read.
                            string signBaseName = signFileName;

                            Packaging.FileSet signPackage = new Packaging.FileSet();

                            System.Data.IDataReader signReader = (System.Data.IDataReader)AppServices.ReaderExecutor.Execute(signCommand, DataReading.ReaderBehavior.Default, AppServices.ExecutionSettings.GetDefault(), null);

                            try
                            {
                                while (AppServices.ReaderRows.Read(signReader))
                                {

                                    // A prefix longer than one character is used as the whole
                                    // entry name. A prefix of one character or less is joined to
                                    // the part of the ".sig" name (signBaseName) that
                                    // TextParts.Substring gives for 1, plus ".xml", for every row,
                                    // although signFileName is replaced on the first row.
                                    string entryPrefix = (string)AppServices.ReaderValues.GetValue(signReader, 0);
                                    string entryXml = (string)AppServices.ReaderValues.GetValue(signReader, 1);
                                    string entryName = AppServices.TextLengths.GetLength(entryPrefix) > 1 ? entryPrefix : AppServices.TextFormatter.Format("{0}{1}.xml", entryPrefix, AppServices.TextParts.Substring(signBaseName, 1));

                                    if (isFirstEntry)
                                    {
                                        isFirstEntry = false;
                                        signFileName = entryName;
                                    }

                                    System.Xml.XmlDocument entryDocument = new System.Xml.XmlDocument();

                                    // The XML text is parsed directly from the string. Null or
                                    // malformed text throws, ending the request with nothing
                                    // written, while the finally blocks still dispose the reader,
                                    // connection and command.
                                    AppServices.XmlTextLoader.LoadXml(entryDocument, entryXml);

                                    System.IO.MemoryStream entryBuilder = new System.IO.MemoryStream();

                                    System.Xml.XmlWriterSettings entrySettings = new System.Xml.XmlWriterSettings();

                                    AppServices.XmlSettingsIndent.SetIndent(entrySettings, true);
                                    // Windows-1251 is set on the writer settings, so the bytes
                                    // and the declaration share it.
                                    AppServices.XmlSettingsEncoding.SetEncoding(entrySettings, AppServices.CodePages.GetEncoding(1251));

                                    System.Xml.XmlWriter entryWriter = AppServices.XmlWriters.Create(entryBuilder, entrySettings);
                                    try
                                    {
                                        AppServices.XmlSaver.Save(entryDocument, entryWriter);
                                    }
                                    finally
                                    {
                                        if (entryWriter != null)
                                        {
                                            AppServices.Disposer.Dispose(entryWriter);
                                        }
                                    }
                                    // Every row becomes one entry in signPackage; this branch has
                                    // no loose-file mode and never reads IsZipActFile.
                                    Export.ExportFile entryFile = new Export.ExportFile();

                                    entryFile.FileName = entryName;
                                    entryFile.Content = entryBuilder.ToArray();

                                    AppServices.FileSetFiles.GetFiles(signPackage).Add(entryFile);
                                }
                            }

                            finally
                            {
                                if (signReader != null)
                                {
                                    AppServices.Disposer.Dispose(signReader);
                                }
                            }

                            // With no rows the package is empty and keeps the ".sig" name, or the
                            // empty name when no act file was found.
                            signPackage.Name = signFileName;

                            // The name is written under "FileName" before the packed bytes. The
                            // return sits inside the try, so the finally blocks still dispose the
                            // connection and the command.
                            AppServices.ResponseWriter.Write(output, "FileName", signFileName);
                            AppServices.ResponseWriter.Write(output, process, AppServices.FileSetPacker.Pack(signPackage));

                            return;
                        }

                        finally
                        {
                            if (signConnection != null)
                            {
                                AppServices.Disposer.Dispose(signConnection);
                            }
                        }
                    }

                    finally
                    {
                        if (signCommand != null)
                        {
                            AppServices.Disposer.Dispose(signCommand);
                        }
                    }
                }
            }
        }
    }
}
