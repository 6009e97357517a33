/*
 * Runs a configured stored procedure once for each entity matched by an organization filter, and
 * collects the XML it returns as named files in memory. Execute picks a branch by factory name:
 * one branch lists the export definitions visible to the caller's organizations, and the other
 * runs the export. For the export, parameter expressions are resolved once, then evaluated against
 * every source row to build the procedure's parameters. Every returned XML string is re-encoded,
 * and the results are either kept as separate files or packed into one archive per row. Everything
 * is merged into a single name-to-bytes dictionary, which becomes the process output.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using IXRARIX.Entities;
using RaldaVia.Common;
using RaldaVia.Server;
using RaldaVia.Tools;

namespace ExportProcesses
{
    class ExportXmlDataProcess : ProcessCore.ProcessHandlerBase
    {
        /// <summary>
        /// The two names added here are the only factory names that Execute acts on; any other name
        /// makes Execute return without output.
        /// </summary>
        public override List<ProcessModel.ProcessDescriptor> GetParameters()
        {
            List<ProcessModel.ProcessDescriptor> acts = base.GetParameters();
            acts.Add(new ProcessModel.ProcessDescriptor("ExportXmlDataServerProcessName", null));
            acts.Add(new ProcessModel.ProcessDescriptor("AskExportCommandsProcessName", null));
            return acts;
        }

        public override void Execute(Process process, ProcessOutput processOutput)
        {
            string factoryName = Process.getFactoryName(process);

            if (factoryName == "AskExportCommandsProcessName")
            {
                SetOrgParams(process, processOutput);
                return;
            }

            // Past this check, the only remaining case is the export branch.
            if (factoryName != "ExportXmlDataServerProcessName")
            {
                return;
            }

            IXRARIX.Entities.EXPORT_XML_DATA export_xml_data = (IXRARIX.Entities.EXPORT_XML_DATA)Process.getOperation(process);

            // If this input is missing or is not a dictionary of path segments, the whole export
            // below is skipped and no output is set.
            Dictionary<string, ExpressionCore.PathSegment> processParams = Process.getInParam(process, "ExportXmlDataUqoParams") as Dictionary<string, ExpressionCore.PathSegment>;

            Process.publishProgress(process, 0, "Подготовка выгрузки XML - " + export_xml_data.name);

            if (processParams != null)
            {
                ExpressionCore.PathSegment export_org = (ExpressionCore.PathSegment)getCimObject(export_xml_data.__Guid_organization);

                updateParselWay(export_org, processParams);

                Dictionary<string, ExpressionCore.PathSegment> xml_args = new Dictionary<string, ExpressionCore.PathSegment>();

                Dictionary<string, byte[]> fileSet = new Dictionary<string, byte[]>();


                #region Init Active Parameters

                // Each parameter's lexeme is resolved once, before any rows are read, so all
                // source rows share the same set of expressions.
                foreach (IXRARIX.Entities.EXPORT_XML_DATA_PARAMS ixdp in export_xml_data.export_xml_data_paramses)
                {
                    ExpressionCore.PathSegment text_lex = (ExpressionCore.PathSegment)getCimObject(ixdp.lexeme);
                    updateParselWay(text_lex, processParams);

                    // A parameter without a lexeme object stops the export before the query runs.
                    if (text_lex == null)
                    {
                        throw new Exception("Лексема параметра " + ixdp.name + " пустая!");
                    }

                    // The parameter name is used as the dictionary key, so two parameters with the
                    // same name make Add throw.
                    xml_args.Add(ixdp.name, text_lex);
                }

                #endregion


                int processedNumber = 0;

                // The organization expression becomes the query filter, and Distinct stops the
                // same entity from being exported twice.
                QueryModel.EntityQuery query = new QueryModel.EntityQuery(export_xml_data.source_class.full_name);
                query.Filter = export_org;
                query.Distinct = true;
                QueryResult roleResponse = query.Execute();


                foreach (Evaluation.EntityItem int_par in roleResponse)
                {

                    processedNumber++;

                    // Integer division rounds the percentage down, so row 3 of 8 reports 37.
                    int percent = (int)((processedNumber * 100) / roleResponse.Count);

                    Process.publishProgress(process, percent, String.Format("{0} файлов из {1}", processedNumber, roleResponse.Count));


                    // Every source row gets its own connection and transaction, and the commit
                    // comes only after all of that row's files are collected. An exception thrown
                    // in between means the transaction is never committed.
                    using (IDbConnection cn = Config.getConnObjects().getConnection())
                    {
                        cn.Open();
                        using (IDbTransaction tr = cn.BeginTransaction())
                        {
                            using (IDbCommand cm = Config.getConnObjects().getCommand())
                            {
                                cm.Transaction = tr;
                                cm.Connection = tr.Connection;
                                // The definition's id is used directly as the stored procedure
                                // name.
                                cm.CommandText = export_xml_data.id;
                                cm.CommandType = CommandType.StoredProcedure;
                                cm.CommandTimeout = 6000;

                                foreach (KeyValuePair<string, ExpressionCore.PathSegment> param2 in xml_args)
                                {
                                    // Each argument expression is evaluated against the current
                                    // source row, so the same parameter name gets a different
                                    // value for each row.
                                    object val = getPathValue(param2.Value, int_par, null);

                                    // A large object is passed to the database as its key value,
                                    // not as the object itself.
                                    if (val is LargeObject)
                                        val = getKeyValue((LargeObject)val);

                                    cm.Parameters.Add(Config.getConnObjects().getParameter(param2.Key, val));
                                }

                                string firstFileName = string.Empty;
                                List<FileAttachment> xmlPocedureSet = new List<FileAttachment>();
                                using (IDataReader dr = cm.ExecuteReader())
                                {
                                    while (dr.Read())
                                    {
                                        // The procedure must return the file name in the first
                                        // column and the XML text in the second. Rows with an
                                        // empty file name are skipped without any error.
                                        string file_name = dr[0] as string;
                                        string xml = dr[1] as string;

                                        if (!String.IsNullOrEmpty(file_name))
                                        {
                                            // In single-file mode, the first named row only needs
                                            // to supply the archive's base name, so its XML may be
                                            // empty. Every later row lands in the else branch, so
                                            // an empty XML there throws. Outside single-file mode,
                                            // any empty XML throws.
                                            if (string.IsNullOrEmpty(firstFileName) && export_xml_data.one_file_export != null && (bool)export_xml_data.one_file_export)
                                            {
                                                firstFileName = Path.GetFileNameWithoutExtension(file_name);
                                            }
                                            else if (string.IsNullOrEmpty(xml))
                                            {
                                                throw new Exception("Процедура " + export_xml_data.id + " вернула пустой xml!");
                                            }

                                            if (!string.IsNullOrEmpty(xml))
                                            {
                                                // Parsing the string first means malformed XML from
                                                // the procedure raises an exception here.
                                                XmlDocument xmlDoc = new XmlDocument();
                                                xmlDoc.LoadXml(xml);
                                                // The document is written again with indentation and
                                                // with code page 1251 as its encoding, so the stored
                                                // bytes follow that code page.
                                                MemoryStream memoryStream = new MemoryStream();
                                                using (XmlWriter xmlWriter = XmlWriter.Create(memoryStream, new XmlWriterSettings
                                                {
                                                    Indent = true,
                                                    Encoding = Encoding.GetEncoding(1251)
                                                }))
                                                {
                                                    xmlDoc.WriteContentTo(xmlWriter);
                                                }

                                                xmlPocedureSet.Add(new FileAttachment(file_name, memoryStream.ToArray()));
                                            }

                                        }

                                    }
                                }

                                // In single-file mode, all files from this row are zipped into one
                                // archive. Only the archive's name and bytes go into the result.
                                if (export_xml_data.one_file_export != null && (bool)export_xml_data.one_file_export)
                                {
                                    ZipModel.ZipArchive expFile = new ZipModel.ZipArchive();
                                    foreach (FileAttachment exp in xmlPocedureSet)
                                    {
                                        expFile.Dataset.Add(exp);
                                    }

                                    // If the row produced no XML files, no archive entry is added
                                    // at all.
                                    if (expFile.Dataset.Count > 0)
                                    {
                                        // The archive takes its base name from the first file
                                        // name, minus its extension. For example, "a.xml" gives
                                        // "a.zip", or "a." followed by the configured suffix when
                                        // one is set.
                                        if (export_xml_data.multipleFilesNameParameter != null)
                                        {
                                            expFile.FileName = firstFileName + "." + export_xml_data.multipleFilesNameParameter;
                                        }
                                        else
                                        {
                                            expFile.FileName = String.Concat(firstFileName, ".zip");
                                        }

                                        // fileSet collects files across all source rows, so a name
                                        // repeated by a later row also throws.
                                        if (!fileSet.ContainsKey(expFile.FileName))
                                        {
                                            fileSet.Add(expFile.FileName, expFile.Data);

                                        }
                                        else
                                        {
                                            throw new Exception("Процедура " + export_xml_data.id + " вернула дублирующее имя файла " + expFile.FileName);
                                        }
                                    }


                                }
                                else
                                {
                                    foreach (FileAttachment exp in xmlPocedureSet)
                                    {
                                        if (!fileSet.ContainsKey(exp.FileName))
                                        {
                                            fileSet.Add(exp.FileName, exp.Data);
                                        }
                                        else
                                        {
                                            throw new Exception("Процедура " + export_xml_data.id + " вернула дублирующее имя файла " + exp.FileName);
                                        }
                                    }
                                }
                            }

                            tr.Commit();
                        }
                    }
                }

                // Success is reported only after every row has been committed. The output is then
                // the full name-to-bytes dictionary.
                Process.processSuccessful(process, true, true, true, 100, "Экспорт XML - " + export_xml_data.name);

                Process.setOutParams(processOutput, process, fileSet);

                Process.publishProgress(process, 100, "Готово...");

            }
        }

        /// <summary>
        /// Handles the listing branch: when no operation is attached, returns the export
        /// definitions whose role lists include at least one of the context's organizations.
        /// </summary>
        private void SetOrgParams(Process process, ProcessOutput processOutput)
        {
            ProcessContext c = ProcessContext.createPrivate(Config.getConnectionString());

            if (Process.getOperation(process) == null)
            {
                // Only the name and the role links are requested, because only these are needed
                // for the role match below.
                QueryModel.EntityQuery query = new QueryModel.EntityQuery("IES.EXPORT_XML_DATA");
                query.Attributes.Add(EXPORT_XML_DATA.siaName);
                query.Attributes.Add(new GEst.Expression.Path(new ExpressionCore.PathSegment[] { EXPORT_XML_DATA.sicExportXmlDataRoless, EXPORT_XML_DATA_ROLES.sipRoles }));
                QueryResult response = query.Execute();
                List<IXRARIX.Entities.EXPORT_XML_DATA> views = new List<IXRARIX.Entities.EXPORT_XML_DATA>();

                foreach (ExportCandidate org in c.Organizations)
                {
                    foreach (IXRARIX.Entities.EXPORT_XML_DATA xml_data in response)
                    {
                        // GUIDs are compared after upper-casing, so case differences do not
                        // matter. The Contains check stops a definition that matches several
                        // organizations from being listed more than once.
                        if (xml_data.export_xml_data_roless.Where(n => n.roles.Select(s => s.__Guid.ToUpper()).Contains((org.__Guid).ToUpper())).FirstOrDefault() != null)
                            if (!views.Contains(xml_data))
                                views.Add(xml_data);
                    }
                }

                Process.setOutParams(processOutput, process, views);
            }
        }
    }
}
