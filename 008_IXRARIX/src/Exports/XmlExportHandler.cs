/*
 * Runs a configured XML export and lists the export definitions the current user may run. For an
 * export request, a parsed condition selects hierarchy items, and for each item a stored procedure
 * runs in its own transaction with parameters evaluated against that item. Every returned row of
 * file name and XML text becomes a re-encoded file. Depending on the request, these files are
 * returned one by one or packed per item into a container. All of them are gathered into one
 * name-to-bytes dictionary that becomes the process result. The listing path instead returns the
 * definitions whose roles match the user's roles.
 */
namespace Exports
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using System.Text;
    using RaldaVia.Common;
    using GEst.Expression;
    using Ly = GEst.Layer.LayerExtension;
    using IXRARIX.Processes.FileAccessProcess;
    using IXRARIX.Entities;
    using RaldaVia.Tools;
    using GEst.Attributes;
    using GEst.Layer;
    using GEst.Reflection;
    using GEst.Storage;
    using System.Xml;
    using System.IO;

    /// <summary>
    /// Выгрузка XML по набору характеристик
    /// </summary>
    internal class XmlExportHandler : ValidationCore.ProcessBase
    {
        /// <summary>
        /// Handles only the two process names checked below. Any other name returns without setting
        /// a result.
        /// </summary>
        public override void Execute(Process process, ProcessOutput processOutput)
        {
            String processName = process.instanceName;

            if (processName == "AskExportCommandsProcessName" || processName == "ExportXmlDataServerProcessName")
            {
                if (processName == "AskExportCommandsProcessName")
                {
                    GetExportCommands(process, processOutput);
                    return;
                }

                // The request is the export definition: it holds the selection lexeme, the
                // parameter lexemes, the procedure name and the archive options.
                EXPORT_XML_DATA request = (EXPORT_XML_DATA)process.inputs.GetInput("Data");
                Dictionary<String, PathSegment> paramsValue = process.inputs.GetInput("ExportXmlDataUqoParams") as Dictionary<String, PathSegment>;

                process.ChangeProgress(0, "Подготовка выгрузки XML - " + request.EXPORT_XSLX_NAME);

                // When no parameter dictionary is supplied, nothing is exported and no result is
                // set.
                if (paramsValue != null)
                {
                    // The selection condition and each parameter lexeme below are parsed and then
                    // applied with the same caller-supplied parameter dictionary.
                    PathSegment source = (PathSegment)LexemeParser.Parse(request.EXPORT_XML_DATA_LEX_NAME);

                    LexemeParameters.Apply(source, paramsValue);

                    Dictionary<String, PathSegment> dictXmlParams = new Dictionary<String, PathSegment>();

                    Dictionary<String, byte[]> zipFiles = new Dictionary<String, byte[]>();

                    // The keys are the parameter names and become the stored procedure's parameter
                    // names, so two parameters with the same name make Dictionary.Add throw.
                    foreach (EXPORT_XML_DATA_PARAMS param in request.EXPORT_XML_DATA_PARAMSSet())
                    {
                        PathSegment p = (PathSegment)LexemeParser.Parse(param.EXPORT_XML_DATA_PARAMS_LEX_NAME);

                        LexemeParameters.Apply(p, paramsValue);

                        if (p == null)
                        {
                            throw new Exception("Лексема параметра " + param.EXPORT_XML_DATA_PARAMS_NAME + " пустая!");
                        }

                        dictXmlParams.Add(param.EXPORT_XML_DATA_PARAMS_NAME, p);
                    }

                    Int32 currentProgress = 0;

                    // Queries the entity named in the definition, filtered by the parsed
                    // condition. Each returned item drives one procedure call.
                    Lexems.EntityQuery hierarhyItemsRequest = new Lexems.EntityQuery(request.EXPORT_XML_DATA_ENTITY.Name);

                    hierarhyItemsRequest.Condition = source;

                    hierarhyItemsRequest.cModifyLastLevelAutomatic = true;

                    var hierarhyItems = INST.get(hierarhyItemsRequest);

                    foreach (var phraseHierarchy in hierarhyItems)
                    {
                        currentProgress++;

                        // Integer percentage of items processed; with 3 items it reports 33, 66,
                        // then 100. The loop body never runs for an empty result, so the division
                        // never sees a zero count.
                        Int32 progress = currentProgress * 100 / hierarhyItems.Count;

                        process.ChangeProgress(progress, $"{currentProgress} файлов из {hierarhyItems.Count}");

                        // A new connection and transaction are opened per item. If any step throws
                        // before the commit, that item's transaction is not committed and the
                        // whole export fails.
                        using (IDbConnection connection = DBMS.Connect(Globals.ApplicationCaption))
                        {

                            connection.Open();

                            using (IDbTransaction transaction = connection.BeginTransaction())
                            {
                                using (IDbCommand command = DBMS.CreateCommand(Globals.ApplicationCaption))
                                {
                                    command.Transaction = transaction;

                                    command.Connection = transaction.Connection;

                                    command.CommandText = request.EXPORT_XML_DATA_PROCEDURE;

                                    command.CommandType = CommandType.StoredProcedure;

                                    // IDbCommand.CommandTimeout is in seconds, so this allows 100
                                    // minutes per call.
                                    command.CommandTimeout = 6000;

                                    // Получаем все параметры
                                    foreach (var param in dictXmlParams)
                                    {
                                        // Each parameter expression is evaluated against the
                                        // current hierarchy item. A ReferenceExpression result is
                                        // replaced by its value, so the database parameter
                                        // receives a plain value.
                                        Object value = param.Value.Evaluate(phraseHierarchy, null);

                                        if (value is ReferenceExpression)
                                        {
                                            value = ((ReferenceExpression)value).GetValue();
                                        }

                                        command.Parameters.Add(DBMS.CreateParameter(Globals.ApplicationCaption, param.Key, value));
                                    }

                                    // После выполнения - вытащим выходные данные

                                    List<Object> outputValues = new List<object>();

                                    using (IDataReader reader = command.ExecuteReader())
                                    {
                                        while (reader.Read())
                                        {
                                            // Column 0 is read as the output file name and column
                                            // 1 as the XML text. A value of another type becomes
                                            // null through the as-casts.
                                            string fileName = reader.GetValue(0) as string;
                                            string xmlDoc = reader.GetValue(1) as string;

                                            // Rows with an empty file name are skipped silently. A
                                            // named row with empty XML aborts the export.
                                            if (!String.IsNullOrEmpty(fileName))
                                            {
                                                if (String.IsNullOrEmpty(xmlDoc))
                                                {
                                                    throw new Exception("Процедура " + request.EXPORT_XML_DATA_PROCEDURE + " вернула пустой xml!");
                                                }
                                                else
                                                {
                                                    XmlDocument firstXml = new XmlDocument();
                                                    // Parsing first means malformed XML throws here
                                                    // instead of producing a broken file.
                                                    firstXml.LoadXml(xmlDoc);

                                                    MemoryStream memoryStream = new MemoryStream();

                                                    // The XML is rewritten indented in code page 1251.
                                                    // The writer must be disposed so it flushes into the
                                                    // stream before ToArray reads the bytes.
                                                    using (XmlWriter xw = XmlWriter.Create(memoryStream, new XmlWriterSettings { Indent = true, Encoding = Encoding.GetEncoding(1251) }))
                                                    {
                                                        firstXml.Save(xw);
                                                    }
                                                    outputValues.Add(new PackageFile(fileName, memoryStream.ToArray()));
                                                }
                                            }

                                        }
                                    }

                                    // A null flag is treated as false, so the files are returned
                                    // individually.
                                    if (request.EXPORT_IN_ARCHIVE != null && request.EXPORT_IN_ARCHIVE.Value)
                                    {

                                        #region Собираем отдельные пачки в один файл

                                        #region Собираем XML в cab

                                        ProcessFileCollection xmlFileContainer = new ProcessFileCollection();

                                        foreach (var v in outputValues)
                                        {
                                            xmlFileContainer.fileList.Add(v as PackageFile);
                                        }

                                        if (xmlFileContainer.fileList.Count > 0)
                                        {
                                            if (request.EXPORT_ARCHIVE_NAME != null)
                                            {
                                                // The container is named after the first file
                                                // without its extension, plus a dot and
                                                // EXPORT_ARCHIVE_NAME, or ".zip" by default. For
                                                // example, "report_01.xml" gives "report_01.zip".
                                                xmlFileContainer.containerFileName = System.IO.Path.GetFileNameWithoutExtension(xmlFileContainer.fileList[0].fileName) + "." + request.EXPORT_ARCHIVE_NAME;
                                            }
                                            else
                                            {
                                                xmlFileContainer.containerFileName = System.IO.Path.GetFileNameWithoutExtension(xmlFileContainer.fileList[0].fileName) + ".zip";
                                            }

                                            // Container names must be unique across all items. A
                                            // repeat aborts the whole export instead of
                                            // overwriting an earlier container.
                                            if (!zipFiles.ContainsKey(xmlFileContainer.containerFileName))
                                            {
                                                zipFiles.Add(xmlFileContainer.containerFileName, ProcessFileCollection.GetContainer(xmlFileContainer));
                                            }
                                            else
                                            {
                                                throw new Exception("Процедура " + request.EXPORT_XML_DATA_PROCEDURE + " вернула дублирующее имя файла " + xmlFileContainer.containerFileName);
                                            }
                                        }
                                        #endregion

                                        #endregion
                                    }
                                    else
                                    {
                                        // Without archiving, each file is added under its own
                                        // name. Names must be unique across every item's output.
                                        foreach (var v in outputValues)
                                        {
                                            var xmlFile = v as PackageFile;

                                            if (!zipFiles.ContainsKey(xmlFile.fileName))
                                            {
                                                zipFiles.Add(xmlFile.fileName, xmlFile.fileStream);
                                            }
                                            else
                                            {
                                                throw new Exception("Процедура " + request.EXPORT_XML_DATA_PROCEDURE + " вернула дублирующее имя файла " + xmlFile.fileName);
                                            }
                                        }
                                    }
                                }

                                // The commit happens only after all rows were read and the files
                                // collected for this item.
                                transaction.Commit();
                            }
                        }
                    }

                    // The result is the dictionary of file name to bytes, covering files or
                    // containers from all items.
                    process.ChangeProgress(true, true, true, 100, "Экспорт XML - " + request.EXPORT_XSLX_NAME);

                    processOutput.SetResult(process, zipFiles);
                    //завершенное действие
                    process.ChangeProgress(100, "Готово...");
                }
            }
        }

        /// <summary>
        /// Does anything only when no "Data" input is given, and returns the definitions visible to
        /// the current user's roles.
        /// </summary>
        private void GetExportCommands(Process process, ProcessOutput processOutput)
        {
            RoleCollection roles = UserSession.Current.Roles;

            if (process.inputs.GetInput("Data") == null)
            {
                // Loads every export definition with its name and role links, so the filtering
                // below works on data already fetched.
                Lexems.EntityQuery request = new Lexems.EntityQuery("IES.EXPORT_XML_DATA");
                request.Attributes.Add(EXPORT_XML_DATA.siaName);
                request.Attributes.Add(new GEst.Expression.Path(new PathSegment[] { EXPORT_XML_DATA.sicExportXmlDataRoless, EXPORT_XML_DATA_ROLES.sipRoles }));

                var dataPortion = INST.get(request);

                List<EXPORT_XML_DATA> definitionFiles = new List<EXPORT_XML_DATA>();

                // A definition is kept if any of its role links matches any of the user's roles.
                // The Contains check stops a definition that matches several roles from being
                // added twice. The result is ordered by the first matching role, then by query
                // order.
                foreach (RoleRecord role in roles.Items)
                {
                    foreach (EXPORT_XML_DATA definitionFile in dataPortion)
                    {
                        if (definitionFile.EXPORT_XML_DATA_ROLESSet().Where(s => s.ROLES == role.ROLES).FirstOrDefault() != null)
                        {
                            if (!(definitionFiles.Contains(definitionFile)))
                            {
                                definitionFiles.Add(definitionFile);
                            }
                        }
                    }
                }

                processOutput.SetResult(process, definitionFiles);
            }
        }
    }
}
