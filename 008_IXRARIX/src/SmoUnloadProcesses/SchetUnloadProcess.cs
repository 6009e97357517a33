/*
 * Builds Windows-1251 XML packages for closed OMS accounts from the stored procedure
 * sp_GetSchetOmsXml, plus act archives. Execute picks one of three branches by process name.
 * "SchetUnloadToDataBus" packages the single account in the process context and passes it to
 * Unloader. "UnloadSchetsProcess" and "UnloadActsProcess" query accounts whose register closed
 * within a date range. They zip one archive per account and return the archives in a Hashtable
 * through outputParams. The query branches report progress as they go.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using GEst.Expression;
using IXRARIX.Entities;
using StoredProcedureReplace;
using RaldaVia.Common;
using RaldaVia.Entities;
using RaldaVia.Tools;

namespace SmoUnloadProcesses
{

    /// <summary>
    /// Stateless between calls: every branch builds its own queries, connections and result tables
    /// inside Execute.
    /// </summary>
    class SchetUnloadProcess : ValidationCore.ProcessBase
    {
        #region ProcessBase

        /// <summary>
        /// Process names other than the three compared below do nothing and set no result.
        /// </summary>
        public override void Execute(RaldaVia.Common.Process p, ProcessOutput outputParams)
        {
            if ((string)p.Name == "SchetUnloadToDataBus")
            {
                // If the context is not an OMS_SCHET, the branch quietly does nothing.
                var schet = p.Context as OMS_SCHET;
                if (schet != null)
                {
                    // Loads only the file name column, so that FILENAME can be filled from it on
                    // the next line.
                    Schet.LoadSchetFileData(schet, new ColumnSet(new Path(SCHET.silSchetFile, FILE.siaName)));
                    schet.FILENAME = schet.SCHET.SchetFile.Name;
                    Schet.upgradeSch(schet);
                    // The zip is named after the account file name, for example FILENAME "HM123"
                    // gives "HM123.zip".
                    var unSettings = new UnloadRequest { Name = "SMOUnload" };
                    unSettings.zipSettings = new ProcessFileCollection();
                    unSettings.zipSettings.zipName = schet.FILENAME.GetFormattedString() + ".zip";
                    // A fresh command and connection are created and disposed for this one
                    // procedure call.
                    using (var dc = EntityManager.EntityConnectionManager.CommandCreate())
                    using (var conn = EntityManager.EntityConnectionManager.GetConnection())
                    {
                        conn.Open();
                        Database.SetConnection(dc, conn);
                        Command.SetOwner(dc, EntityManager.Connection);
                        Command.SetCommandType(dc, CommandType.StoredProcedure);
                        // The procedure name goes through SpReplaceProcessor, so the name actually
                        // executed may differ from the literal.
                        Database.SetCommandText(dc, Command.ReplaceName(SpReplaceProcessor.Instance, "sp_GetSchetOmsXml"));
                        Database.AddParameter(dc.Parameters, DbEntity.NameOfParameter(EntityManager.Connection, "SchetID"), schet.SchetID);
                        // Each row holds a file name prefix in column 0 and an XML text in column
                        // 1; both are cast straight to string.
                        var data_reder = (IDataReader)dc.ExecuteReader(CommandBehavior2.Default, EntityManager.GetSchemaName(), null);
                        while (data_reder.Read())
                        {
                            string msfn = (string)data_reder[0];
                            string xml = (string)data_reder[1];
                            XmlDocument doc = new XmlDocument();
                            // The temporary file name is relative, so it is created in the
                            // process's current directory.
                            string path = "tmp" + Guid.NewGuid().ToString();
                            using (StringReader sreader = new StringReader(xml))
                            {
                                doc.Load(sreader);

                                // The XML is reparsed and rewritten indented in Windows-1251
                                // before its bytes are read back.
                                using (XmlTextWriter writer = new XmlTextWriter(path, Encoding.GetEncoding(1251)))
                                {
                                    writer.Formatting = Formatting.Indented;
                                    doc.WriteContentTo(writer);
                                }
                            }
                            // The entry name is the prefix plus FILENAME without its first
                            // character, for example prefix "L" and FILENAME "HM123" give
                            // "LM123.xml".
                            PackageFile uf = new PackageFile(string.Format("{0}{1}.xml", msfn, schet.FILENAME.GetFormattedString().Substring(1)), File.ReadAllBytes(path));
                            File.Delete(path);
                            unSettings.zipSettings.Files.Add(uf);
                        }
                    }
                    // The payer company found for the account supplies the SMO code; it and the MO
                    // code are passed to Unloader with the package.
                    var company = IXRARIX.Entities.Schet.GetSmoByOSM(schet);
                    Unloader.Unload(unSettings, DbEntity.NameOfValue(company.SMOCOD), DbEntity.NameOfValue(schet.CODE_MO));
                }
            }
            else if ((string)p.Name == "UnloadSchetsProcess")
            {
                ProcessHelper.SetProgress(p, 0, "Выгрузка счетов...");

                // Both parameters must be boxed DateTime values, or the casts throw.
                var dBegin = (DateTime)p.Parameters["DateBegin"];
                var dEnd = (DateTime)p.Parameters["DateEnd"];
                Lexems.EntityQuery path = new Lexems.EntityQuery("IES.OMS_SCHET");
                var exprRzrs = new ConditionGroup();
                exprRzrs.AddRestriction(new FieldCondition(SCHET.sichSchetType, new ConstantValue(693)));
                // Only the date part of DateBegin is used, so the range starts at midnight of that
                // day.
                exprRzrs.AddRestriction(new FieldCondition(new Path(SCHET.silReestrCloseInfo, REESTR_CLOSE_INFO.siaCloseDate), new ConstantValue(dBegin.Date), ExistCompareOperations.GE));
                // The upper bound is exclusive and one day after DateEnd, so a DateEnd at midnight
                // includes that whole day.
                exprRzrs.AddRestriction(new FieldCondition(new Path(SCHET.silReestrCloseInfo, REESTR_CLOSE_INFO.siaCloseDate), new ConstantValue(dEnd.AddDays(1.0)), ExistCompareOperations.LT));
                path.Restrictions = exprRzrs;

                // Selects the payer SMO code, the MO code and the file name; ordering by payer and
                // then MO groups the output.
                var columns = new ColumnSet(new Path(IXRARIX.Entities.OMS_SCHET.sipPLAT, F002_SMO.siaSMOCOD));
                columns.Add(new Path(IXRARIX.Entities.OMS_SCHET.sipCODE_MO, F003_MO.siaMCOD));
                columns.Add(new Path(IXRARIX.Entities.OMS_SCHET.siaFILENAME));
                path.AddSelect(columns);
                path.OrderBy(IXRARIX.Entities.OMS_SCHET.sipPLAT);
                path.OrderBy(IXRARIX.Entities.OMS_SCHET.sipCODE_MO);

                // Result shape: SMO code maps to a table with "REPORT" (always null here) and
                // "FILES". "FILES" maps each MO code to a list of (zip name, zipped bytes)
                // entries.
                var data = new Hashtable();

                int row = 0;
                var children = path.Children();
                int childrenCount = children.Count;
                using (var PathProc = children.GetEnumerator())
                    while (PathProc.MoveNext())
                    {
                        OMS_SCHET enumSchet = (OMS_SCHET)PathProc.Current;
                        row++;
                        // Integer progress, for example row 3 of 8 gives 37. An empty result never
                        // enters the loop, so no division by zero occurs.
                        int progress = (row * 100) / childrenCount;

                        // Accounts missing a payer or an MO are skipped but still advance the row
                        // count.
                        if (enumSchet.F002_SMO != null && enumSchet.F003_MO != null)
                        {

                            ProcessHelper.SetProgress(p, progress, string.Format("Выгрузка счетов... {0} -> {1}", enumSchet.F002_SMO.SMOCOD.GetFormattedString(), enumSchet.F003_MO.MCOD.GetFormattedString()));
                            // The per-SMO entry is created on first sight of a code, so later
                            // accounts of the same SMO share it.
                            if (!data.Contains(enumSchet.F002_SMO.SMOCOD.GetFormattedString()))
                            {
                                Hashtable _schetSMO = new Hashtable();
                                Hashtable _schetSMOFiles = new Hashtable();
                                _schetSMO.Add("REPORT", null);
                                _schetSMO.Add("FILES", _schetSMOFiles);
                                data.Add(enumSchet.F002_SMO.SMOCOD.GetFormattedString(), _schetSMO);
                            }

                            Hashtable schetSMO = (Hashtable)data[enumSchet.F002_SMO.SMOCOD.GetFormattedString()];
                            Hashtable schetSMOFiles = (Hashtable)schetSMO["FILES"];

                            // Each account gets its own package; its default zip name comes from
                            // the account file name.
                            UnloadRequest unSettings = new UnloadRequest { Name = "SMOUnload" };
                            unSettings.zipSettings = new ProcessFileCollection();
                            unSettings.zipSettings.zipName = enumSchet.FILENAME.GetFormattedString() + ".zip";

                            using (var dc = EntityManager.EntityConnectionManager.CommandCreate())
                            using (var conn = EntityManager.EntityConnectionManager.GetConnection())
                            {
                                conn.Open();
                                Database.SetConnection(dc, conn);
                                Command.SetOwner(dc, EntityManager.Connection);
                                Command.SetCommandType(dc, CommandType.StoredProcedure);
                                Database.SetCommandText(dc, Command.ReplaceName(SpReplaceProcessor.Instance, "sp_GetSchetOmsXml"));
                                Database.AddParameter(dc.Parameters, DbEntity.NameOfParameter(EntityManager.Connection, "SchetID"), enumSchet.SchetID);
                                var data_reder = (IDataReader)dc.ExecuteReader(CommandBehavior2.Default, EntityManager.GetSchemaName(), null);
                                while (data_reder.Read())
                                {
                                    string msfn = (string)data_reder[0];
                                    string xml = (string)data_reder[1];
                                    // A prefix longer than one character is used as the full entry
                                    // name. A one-character prefix is expanded as in the
                                    // single-account branch.
                                    string path_file = msfn.Length > 1 ? msfn : string.Format("{0}{1}.xml", msfn, enumSchet.FILENAME.GetFormattedString().Substring(1));

                                    // A full file name not starting with 'L' renames the zip, for
                                    // example "HM1.xml" gives "HM1.zip". If several rows qualify,
                                    // the last one wins.
                                    if (msfn.Length > 1 && msfn[0] != 'L')
                                    {
                                        unSettings.zipSettings.zipName = System.IO.Path.GetFileNameWithoutExtension(msfn) + ".zip";
                                    }

                                    XmlDocument doc = new XmlDocument();
                                    using (StringReader sreader = new StringReader(xml))
                                    {
                                        doc.Load(sreader);
                                        // Unlike the single-account branch, this path writes to a
                                        // MemoryStream rather than a temporary file.
                                        var sb = new MemoryStream();

                                        using (var writer = XmlWriter.Create(sb, new XmlWriterSettings() { Indent=true, Encoding = Encoding.GetEncoding(1251)}))
                                        {
                                            doc.WriteContentTo(writer);
                                        }

                                        // The indented text is written in memory as Windows-1251
                                        // bytes, so no temporary file is needed.
                                        unSettings.zipSettings.Files.Add(new PackageFile(path_file, sb.ToArray()));
                                    }
                                }
                            }

                            // Accounts of the same SMO and MO collect in one list, in query order.
                            List<DictionaryEntry> arr = null;
                            if (!schetSMOFiles.Contains(enumSchet.F003_MO.MCOD.GetFormattedString()))
                            {
                                arr = new List<DictionaryEntry>();
                                schetSMOFiles.Add(enumSchet.F003_MO.MCOD.GetFormattedString(), arr);
                            }
                            else
                            {
                                arr = (List<DictionaryEntry>)schetSMOFiles[enumSchet.F003_MO.MCOD.GetFormattedString()];
                            }

                            // Packer.Zip runs after the connection is disposed, on the files
                            // collected from every procedure row.
                            arr.Add(new DictionaryEntry(unSettings.zipSettings.zipName, Packer.Zip(unSettings.zipSettings)));
                        }
                    }

                // The whole SMO table is returned as the process result only after the loop
                // finishes.
                ProcessHelper.SetProgress(p, 100, "Процесс завершен!");
                outputParams.SetResult(p, data);
            }
            else if ((string)p.Name == "UnloadActsProcess")
            {
                // The company settings supply the encoding passed to Acts.GetActs.
                var company_settings = (IXRARIX.Entities.CompanySettingsHolder.CurrentHolder[CompanySettingsHolder.DefaultSettingsKey]);
                ProcessHelper.SetProgress(p, 0, "Выгрузка актов...");

                var dBegin = (DateTime)p.Parameters["DateBegin"];
                var dEnd = (DateTime)p.Parameters["DateEnd"];

                Lexems.EntityQuery path = new Lexems.EntityQuery("IES.OMS_SCHET");
                var exprRzrs = new ConditionGroup();

                exprRzrs.AddRestriction(new FieldCondition(SCHET.sichSchetType, new ConstantValue(693)));

                exprRzrs.AddRestriction(new FieldCondition(new Path(SCHET.silReestrCloseInfo, REESTR_CLOSE_INFO.siaCloseDate), new ConstantValue(dBegin.Date), ExistCompareOperations.GE));
                exprRzrs.AddRestriction(new FieldCondition(new Path(SCHET.silReestrCloseInfo, REESTR_CLOSE_INFO.siaCloseDate), new ConstantValue(dEnd.AddDays(1.0)), ExistCompareOperations.LT));
                path.Restrictions = exprRzrs;
                // Selects the MO code, file name and account number; ordering by MO groups acts
                // per medical organisation.
                var columns = new ColumnSet();
                columns.Add(new Path(IXRARIX.Entities.OMS_SCHET.sipCODE_MO, F003_MO.siaMCOD));
                columns.Add(new Path(IXRARIX.Entities.OMS_SCHET.siaFILENAME));
                columns.Add(new Path(SCHET.siaNSCHET));
                path.AddSelect(columns);
                path.OrderBy(IXRARIX.Entities.OMS_SCHET.sipCODE_MO);

                var children = path.Children();
                // Maps archive name to zipped bytes. Hashtable.Add throws on a repeated name,
                // which the counter in each name prevents.
                Hashtable arrGenerated = new Hashtable();

                int i = 0;
                foreach (OMS_SCHET enumSchet in children)
                {
                    // i counts only accounts with an MO, so skipped accounts make the percentage
                    // lag behind the row position.
                    int progress = (i * 100) / children.Count;

                    if (enumSchet.F003_MO != null)
                    {
                        ProcessHelper.SetProgress(p, progress, string.Format("Выгрузка акта в МО {0} для счета № {1}", enumSchet.F003_MO.MCOD.GetFormattedString(), enumSchet.NSCHET.GetFormattedString()));

                        var _act_typename = string.Empty;

                        // The first letter of FILENAME picks a suffix for the protocol name ('T',
                        // 'D' or 'C'); any other letter leaves it empty.
                        if (!(enumSchet.FILENAME == null) && enumSchet.FILENAME.GetFormattedString()[0] == 'T')
                        {
                            _act_typename = " ВМП";
                        }
                        else if (!(enumSchet.FILENAME == null) && enumSchet.FILENAME.GetFormattedString()[0] == 'D')
                        {
                            _act_typename = " Диспансеризация";
                        }
                        else if (!(enumSchet.FILENAME == null) && enumSchet.FILENAME.GetFormattedString()[0] == 'C')
                        {
                            _act_typename = " ЗНО";
                        }

                        // The name combines the MO code, the account number, the counter and the
                        // suffix, for example "MO1-№42-0 Протокол ВМП".
                        var name = String.Format("{0}-№{1}-{2} Протокол{3}", enumSchet.F003_MO.MCOD.GetFormattedString(), enumSchet.NSCHET.GetFormattedString(), i, _act_typename);
                        UnloadRequest unSettings = new UnloadRequest()
                        {
                            Name = "SMOUnload",
                            zipSettings = new ProcessFileCollection() { zipName= name + ".zip" }
                        };

                        var acts = Acts.GetActs(enumSchet, Company.JEncoding(company_settings), null);

                        // More than one act aborts the whole process with an exception, so
                        // archives already built are not returned.
                        if (acts.Count > 1)
                        {
                           throw new Exception("Акт с дополнительными суммами не должен выгружаться");
                        }

                        // A null FILENAME yields just "A" because of the null-conditional
                        // operator.
                        var name1 = $"A{enumSchet.FILENAME?.GetFormattedString()}";

                        // First on an empty act collection throws, so at least one act must come
                        // back.
                        unSettings.zipSettings.Files.Add(new PackageFile($"{name1}.zip", acts.First().Value));
                        // The MEK act sheet takes the base name of the first act's key with an
                        // .xls extension.
                        unSettings.zipSettings.Files.Add(new PackageFile(System.IO.Path.GetFileNameWithoutExtension(acts.First().Key) + ".xls", enumSchet.File("SCHET_ACT_MEK")));
                        unSettings.zipSettings.Files.Add(new PackageFile("PersSchet.xls", enumSchet.File("SchetReeMain")));

                        // Each account's archive is zipped at once and stored under its protocol
                        // name.
                        arrGenerated.Add(unSettings.zipSettings.zipName, Packer.Zip(unSettings.zipSettings));
                        i++;
                    }
                }
                ProcessHelper.SetProgress(p, 100, "Процесс завершен!");
                // Returns the name-to-bytes table after progress is set to 100.
                outputParams.SetResult(p, arrGenerated);
            }
        }

        #endregion
    }
}
