/*
 * Turns invoices into XML file sets for export. Each call checks pr.ProcType and takes one of
 * three paths. For one invoice, a stored procedure returns rows of name and XML; each XML is
 * re-encoded as Windows-1251, and the files are sent in one task through ExportRequest. The two
 * batch paths query invoices of type 693 closed within a date range and report progress through
 * process.Position. One groups zipped XML file sets by SMO code and then by LPU. The other builds
 * one archive of act reports per invoice. Each batch path publishes its result through
 * AppServices.ResponseWriter.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;

namespace SmoUnloading
{
    /// <summary>
    /// Each branch of ExecuteProcess matches a different ProcType literal, so at most one branch
    /// does work per call. An unmatched ProcType returns without doing anything.
    /// </summary>
    internal class SmoUnloadHandler : ProcessHandlerBase
    {
        public override void ExecuteProcess(RaldaVia.Common.Process pr, RaldaVia.Common.ProcessOutput res)
        {
            // Both conditions must hold. If ProcType matches but Obj is not an Invoice, nothing is
            // sent and no error is raised.
            if (pr.ProcType == "SchetUnloadToDataBus" && pr.Obj is Invoice)
            {
                var src = (Invoice)pr.Obj;
                // The related data is loaded and refreshed before SchetCode and ID are read below.
                src.Load(new MessageList(new ConditionGroup(new Condition[] { AccountEntity.Details, AccountDetail.Items })));
                src.Accounts.Include(Invoice.Register);
                src.Refresh();

                var cs = new ActTask();
                cs.Kind = "SMOUnload";
                cs.Files = new FileSet();
                // String.Concat of a single null object gives an empty string, so a null SchetCode
                // yields the archive name ".zip".
                cs.Files.Name = String.Concat(String.Concat(src.SchetCode), ".zip");

                using (var c = Context.OpenCommand())
                using (var cn = Context.OpenConnection())
                {
                    cn.Open();
                    c.Connection = cn;
                    c.CommandType = CommandType.StoredProcedure;
                    c.CommandTimeout = DbSettings.CommandTimeout;
                    // The procedure is expected to return the file name or prefix in column 0 and
                    // the XML text in column 1, with one row per file. Both casts to string fail
                    // if a column holds a non-string value.
                    c.CommandText = String.Concat(DbSchema.Prefix, "sp_GetSchetOmsXml");
                    c.Parameters.Add(Context.CreateParameter("SchetID", src.ID));

                    var re = (IDataReader)DbExecutor.ExecuteReader(c, ReaderBehavior.Default, DbSettings.ReaderOptions, null);

                    while (re.Read())
                    {
                        string fileName = (string)re.GetValue(0);
                        string xml = (string)re.GetValue(1);

                        // Xml-представление счета
                        XmlDocument xmlData = new XmlDocument();
                        // A temporary file is the target of the code-page 1251 writer. Its bytes
                        // are read back into the export file and the file is then deleted.
                        string fzip = Path.GetTempFileName();

                        using (StringReader sr = new StringReader(xml))
                        {
                            xmlData.Load(sr);

                            using (XmlTextWriter tw = new XmlTextWriter(fzip, Encoding.GetEncoding(1251)))
                            {
                                tw.Formatting = Formatting.Indented;
                                xmlData.WriteTo(tw);
                            }
                        }

                        var x = new ExportFile();
                        // The name is the column 0 value, then SchetCode without its first
                        // character, then ".xml". For example, "H" and "T123" give "H123.xml". An
                        // empty SchetCode makes Substring(1) throw.
                        x.Name = String.Format("{0}{1}.xml", fileName, String.Concat(src.SchetCode).Substring(1));
                        x.Data = File.ReadAllBytes(fzip);

                        // Очищаем временный файл
                        File.Delete(fzip);

                        cs.Files.Items.Add(x);
                    }
                }

                var request = new ExportRequest();
                // The source is looked up by SourceKey converted to a string. Its Address and the
                // current SmoContext Code are passed to Send as strings.
                var source = SmoSources.Cache.Get(Convert.ToString(SmoSettings.Current.SourceKey));
                request.Send(String.Concat(source.Address), String.Concat(SmoContext.Current.Code), cs, "Schet", true, DeliveryFlags.DeliveryMode.Default);
            }

            if (pr.ProcType == "UnloadSchetsProcess")
            {
                process.Position(pr, 0, "Выгрузка счетов...");

                var DateBegin = (DateTime)process.Param(pr, "DateBegin");
                var DateEnd = (DateTime)process.Param(pr, "DateEnd");

                var sch = new EntityQuery("IES.OMS_SCHET");

                var prc = new ParameterCollection();

                // Together, the two date filters keep DateWrite on or after midnight of DateBegin
                // and before DateEnd plus one day. If DateEnd is at midnight of day D, every
                // moment of day D is included. Any time of day on DateEnd is carried into the
                // upper bound.
                prc.Add(new FilterClause(AccountEntity.SchetType, new ConstantValue(693))); // По типу
                prc.Add(new FilterClause(new ConditionGroup(new Condition[] { AccountEntity.Closing, CloseInfo.DateWrite }), new ConstantValue(DateBegin.Date), FilterOperator.GreaterOrEqual)); // DateBegin >=
                prc.Add(new FilterClause(new ConditionGroup(new Condition[] { AccountEntity.Closing, CloseInfo.DateWrite }), new ConstantValue(DateEnd.AddDays(1)), FilterOperator.Less)); // DateEnd <
                sch.Filter = prc;

                // The SMO code and LPU name are included because the progress text and the
                // grouping keys read them. Ordering by Smo and then Lpu only affects processing
                // order, because grouping goes through the hashtables.
                var fm = new MessageList(new ConditionGroup(new Condition[] { Invoice.Smo, SmoRef.Code }));
                fm.Add(new ConditionGroup(new Condition[] { Invoice.Lpu, DoctorRef.Name }));
                fm.Add(new ConditionGroup(Invoice.Register));
                sch.Include(fm);
                sch.OrderBy(Invoice.Smo);
                sch.OrderBy(Invoice.Lpu);

                // Maps an SMO code string to a Hashtable holding "REPORT" (always null here) and
                // "FILES". "FILES" maps the LPU's string form to a list of archive name and
                // archive bytes pairs.
                Hashtable rep = new Hashtable();
                ExecutionPlan tr = sch.Prepare();
                int number = 0;

                foreach (ActEntry entry in tr)
                {
                    var row = (Invoice)(object)entry;
                    number++;
                    // The counter is incremented before the division, so with 3 rows progress goes
                    // 33, 66, 100. With no rows the loop body never runs, so tr.Count is never a
                    // zero divisor.
                    int progress = number * 100 / tr.Count;

                    // Rows without an LPU or SMO are skipped. They still advance the counter, so
                    // progress keeps moving.
                    if (row.Lpu != null && row.Smo != null)
                    {
                        process.Position(pr, progress, String.Format("Выгрузка счетов... {0} -> {1}", String.Concat(row.Smo.Code), String.Concat(row.Lpu.Name)));

                        Hashtable rp;
                        Hashtable its;
                        if (!rep.ContainsKey(String.Concat(row.Smo.Code)))
                        {
                            rp = new Hashtable();
                            its = new Hashtable();
                            rp["REPORT"] = null;
                            rp["FILES"] = its;

                            rep[String.Concat(row.Smo.Code)] = rp;
                        }
                        else
                        {
                            rp = (Hashtable)rep[String.Concat(row.Smo.Code)];
                            its = (Hashtable)rp["FILES"];
                        }

                        var cs = new ActTask();
                        cs.Kind = "SMOUnload";
                        cs.Files = new FileSet();
                        // This default archive name can be replaced below by a full file name
                        // returned by the procedure.
                        cs.Files.Name = String.Concat(String.Concat(row.SchetCode), ".zip");

                        List<DictionaryEntry> edi;

                        using (var c = Context.OpenCommand())
                        using (var cn = Context.OpenConnection())
                        {
                            cn.Open();
                            c.Connection = cn;
                            c.CommandType = CommandType.StoredProcedure;
                            c.CommandTimeout = DbSettings.CommandTimeout;
                            c.CommandText = String.Concat(DbSchema.Prefix, "sp_GetSchetOmsXml");
                            c.Parameters.Add(Context.CreateParameter("SchetID", row.ID));

                            var re = (IDataReader)DbExecutor.ExecuteReader(c, ReaderBehavior.Default, DbSettings.ReaderOptions, null);

                            while (re.Read())
                            {
                                string name = (string)re.GetValue(0);
                                string xml = (string)re.GetValue(1);
                                // A name longer than one character is taken as a full file name. A
                                // name of one character or none is a prefix combined as in the
                                // single-invoice path, so "H" with SchetCode "T123" gives
                                // "H123.xml".
                                string fileName = name.Length > 1 ? name : String.Format("{0}{1}.xml", name, String.Concat(row.SchetCode).Substring(1));

                                // A full name not starting with 'L' renames the archive to its
                                // stem. For example, "HM123.xml" gives "HM123.zip". When several
                                // rows qualify, the last one decides the name.
                                if (name.Length > 1 && name[0] != 'L')
                                {
                                    cs.Files.Name = String.Concat(Path.GetFileNameWithoutExtension(name), ".zip");
                                }

                                XmlDocument xmlData = new XmlDocument();

                                using (StringReader sr = new StringReader(xml))
                                {
                                    xmlData.Load(sr);

                                    // The XML is rendered in memory instead of through a temporary
                                    // file. The writer is disposed before ToArray, so all output
                                    // is flushed.
                                    var text = new MemoryStream();
                                    var settings = new XmlWriterSettings();
                                    settings.Indent = true;
                                    settings.Encoding = Encoding.GetEncoding("Windows-1251");

                                    using (XmlWriter tw = XmlWriter.Create(text, settings))
                                    {
                                        xmlData.WriteTo(tw);
                                    }

                                    var x = new ExportFile();
                                    x.Name = fileName;
                                    // The XML is written as Windows-1251 bytes, and the
                                    // declaration the writer adds names that encoding.
                                    x.Data = text.ToArray();
                                    cs.Files.Items.Add(x);
                                }
                            }
                        }

                        edi = null;
                        // The key is Convert.ToString of the LPU object itself, not its Name.
                        // Invoices that map to the same string share one list.
                        if (!its.ContainsKey(Convert.ToString(row.Lpu)))
                        {
                            edi = new List<DictionaryEntry>();
                            its.Add(Convert.ToString(row.Lpu), edi);
                        }
                        else
                        {
                            edi = (List<DictionaryEntry>)its[Convert.ToString(row.Lpu)];
                        }

                        // The archive is built only after every procedure row has been added, and
                        // it is stored under the final cs.Files.Name. The list accepts repeated
                        // names.
                        edi.Add(new DictionaryEntry(cs.Files.Name, cs.Files.ToArchive()));
                    }
                }

                // Завершение задачи в 100%
                process.Position(pr, 100, "Процесс завершен!");

                // The nested SMO and LPU structure is published as the result, and the return ends
                // the call.
                AppServices.ResponseWriter.Publish(res, pr, rep);
                return;
            }

            #region UnloadActsProcess
            // Выгрузка актов оказанной медпомощи (в отчетном периоде)
            if (pr.ProcType == "UnloadActsProcess")
            {
                // The first cached source is used only for its ActReports setting, which selects
                // the report kinds built for each invoice.
                var source = SmoSources.Cache.GetAll()[0];

                process.Position(pr, 0, "Выгрузка актов...");
                var DateBegin = (DateTime)process.Param(pr, "DateBegin");
                var DateEnd = (DateTime)process.Param(pr, "DateEnd");

                var sch = new EntityQuery("IES.OMS_SCHET");

                var prc = new ParameterCollection();

                prc.Add(new FilterClause(AccountEntity.SchetType, new ConstantValue(693))); // По типу
                prc.Add(new FilterClause(new ConditionGroup(new Condition[] { AccountEntity.Closing, CloseInfo.DateWrite }), new ConstantValue(DateBegin.Date), FilterOperator.GreaterOrEqual)); // DateBegin >=
                prc.Add(new FilterClause(new ConditionGroup(new Condition[] { AccountEntity.Closing, CloseInfo.DateWrite }), new ConstantValue(DateEnd.AddDays(1)), FilterOperator.Less)); // DateEnd <
                sch.Filter = prc;

                // Acts are included for BuildReports, and the LPU name is included for the
                // progress text and archive name. No SMO data is needed on this path.
                var evn = new MessageList();
                evn.Add(new ConditionGroup(new Condition[] { Invoice.Lpu, DoctorRef.Name }));
                evn.Add(new ConditionGroup(Invoice.Register));
                evn.Add(new ConditionGroup(AccountEntity.Acts));
                sch.Include(evn);
                sch.OrderBy(Invoice.Lpu);

                ExecutionPlan tr = sch.Prepare();

                Hashtable rep = new Hashtable();

                // Порядковые номера файлов по данному отчетному периоду
                int number = 0;

                foreach (ActEntry entry in tr)
                {
                    var row = (Invoice)(object)entry;
                    // Progress is computed from the count of exported rows before it is
                    // incremented. So it starts at 0, ignores skipped rows, and reaches 100 only
                    // at the final call.
                    int progress = number * 100 / tr.Count;

                    if (row.Lpu != null)
                    {
                        process.Position(pr, progress, String.Format("Выгрузка акта в МО {0} для счета № {1}", String.Concat(row.Lpu.Name), String.Concat(row.Number)));

                        string vmp = string.Empty;
                        // The first letter of SchetCode picks the suffix: 'T', 'D' and 'C' each
                        // add their own word, and any other letter or an empty code adds nothing.
                        if (!String.IsNullOrEmpty(String.Concat(row.SchetCode)) && String.Concat(row.SchetCode)[0] == 'T')
                        {
                            vmp = " ВМП";
                        }
                        else if (!String.IsNullOrEmpty(String.Concat(row.SchetCode)) && String.Concat(row.SchetCode)[0] == 'D')
                        {
                            vmp = " Диспансеризация";
                        }
                        else if (!String.IsNullOrEmpty(String.Concat(row.SchetCode)) && String.Concat(row.SchetCode)[0] == 'C')
                        {
                            vmp = " ЗНО";
                        }

                        // Имя ZIP-файла
                        string rFile = String.Format("{0}-№{1}-{2} Протокол{3}", new object[] { String.Concat(row.Lpu.Name), String.Concat(row.Number), number, vmp });

                        // The archive name is the LPU name, invoice number, sequence number,
                        // "Протокол" and the suffix. For example, LPU "X", number 12, sequence 0
                        // and a 'T' code give "X-№12-0 Протокол ВМП.zip".
                        var cm = new ActTask();
                        cm.Kind = "SMOUnload";
                        cm.Files = new FileSet();
                        cm.Files.Name = String.Concat(rFile, ".zip");

                        // If more than one report comes back, the whole process stops with an
                        // exception. If none comes back, the First() calls below throw on the
                        // empty sequence.
                        Dictionary<string, byte[]> dict = row.BuildReports(ReportKinds.Parse(source.ActReports), null);
                        if (dict.Count > 1)
                        {
                            throw new Exception("Акт с дополнительными суммами не должен выгружаться");
                        }

                        // 1. Акт
                        var fls = new ExportFile();
                        // The act is stored under "A", SchetCode and ".zip", with the bytes of the
                        // first report. The annex below reuses that report's key with an .xls
                        // extension.
                        fls.Name = String.Format("A{0}.zip", String.Concat(row.SchetCode));
                        fls.Data = dict.First().Value;
                        cm.Files.Items.Add(fls);

                        // 2. Приложение к акту
                        cm.Files.Items.Add(
                            new ExportFile()
                            {
                                Name = String.Concat(Path.GetFileNameWithoutExtension(dict.First().Key), ".xls"),
                                Data = row.GetReport("SCHET_ACT_MEK")
                            }
                        );

                        // 3. Реестр счетов
                        cm.Files.Items.Add(
                            new ExportFile()
                            {
                                Name = "PersSchet.xls",
                                Data = row.GetReport("SchetReeMain")
                            }
                        );

                        // Hashtable.Add throws on a repeated key. The sequence number in the name
                        // keeps keys distinct within one run.
                        rep.Add(cm.Files.Name, cm.Files.ToArchive());

                        number++;
                    }
                }

                // The published map is flat: archive name to archive bytes, with one entry per
                // exported invoice.
                process.Position(pr, 100, "Процесс завершен!");

                AppServices.ResponseWriter.Publish(res, pr, rep);
            }
            #endregion
        }
    }
}
