/*
 * Builds zip archives in memory for invoices whose register was closed within a date range,
 * serving two process kinds through one handler. Prepare picks a branch by process name, reads
 * DateBegin and DateEnd, queries OMS_SCHET by close date and walks the rows while reporting
 * percent progress. The invoice branch groups archives of generated XML files by payer and clinic
 * code. The acts branch builds one package per invoice, holding the act archive and two reports.
 * Each branch stores its Hashtable in processOutput under the process; a name matching neither
 * branch leaves processOutput untouched.
 */
using GEst.Expression;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using IXRARIX.Entities;
using IXRARIX.Processes;
using RaldaVia.Common;

namespace IXRARIX.Server
{
    /// <summary>
    /// The economist's unloads for a period (EconomistOMSClientModule): the invoices' register zips by insurer and
    /// MO (UnloadSchetsProcess) and the acts' packages (UnloadActsProcess). The invoice's send to the data bus
    /// (SchetUnloadToDataBus) is SchetUnloadToDataBusProcessHandler's.
    /// </summary>
    internal class SchetUnloadProcess : BaseHandler
    {
        /// <summary>
        /// Pairs the string "IES" with the class name to identify this handler as a component.
        /// </summary>
        public static ComponentKey Key = new ComponentKey("IES", nameof(SchetUnloadProcess));

        public override List<ProcessKey> GetProcessKeys()
        {
            // Every run of these processes is dispatched through this one handler; the keys list the step
            // kinds that Prepare switches on.
            return new List<ProcessKey>
            {
                new ProcessKey("UnloadSchetsProcess", null),
                new ProcessKey("UnloadActsProcess", null)
            };
        }

        /// <summary>
        /// All work runs synchronously here. The branch is chosen by an exact, case-sensitive match
        /// on process.Name. The result is assigned only after the whole loop, so an exception part
        /// way leaves no map set by this call.
        /// </summary>
        public override void Prepare(Process process, ProcessOutput processOutput)
        {
            if ("UnloadSchetsProcess".Equals(process.Name))
            {
                process.SetProcesStatus(0, "Выгрузка счетов...");
                // Both parameters are unboxed with a direct cast, so a missing value throws
                // NullReferenceException and a non-DateTime value throws InvalidCastException.
                DateTime dt1 = (DateTime)process.GetParameterValue("DateBegin");
                DateTime dt2 = (DateTime)process.GetParameterValue("DateEnd");
                Query query = new Query(OMS_SCHET._Entity);
                Criteria expr = new Criteria();
                expr.Add(new Criterion(BaseObject.SSObjectTypeID, new ConstOperand(OMS_SCHET._Entity), CriterionOperator.EQ));
                // DateBegin is cut to midnight. The upper bound is DateEnd plus one day,
                // exclusive, so when DateEnd is at midnight every close time on that day is
                // included.
                expr.Add(new Criterion(new Path(SCHET.silReestrCloseInfo, REESTR_CLOSE_INFO.siaCloseDate), new ConstOperand(dt1.Date), CriterionOperator.GE));
                expr.Add(new Criterion(new Path(SCHET.silReestrCloseInfo, REESTR_CLOSE_INFO.siaCloseDate), new ConstOperand(dt2.AddDays(1)), CriterionOperator.LT));
                query.Condition = expr;
                // Only the payer's SMOCOD, the clinic's MCOD and FILENAME are requested, and these
                // are the attributes the loop reads.
                PathsCollection da = new PathsCollection(new Path(OMS_SCHET.sipPLAT, F002_SMO.siaSMOCOD));
                da.Add(new Path(OMS_SCHET.sipCODE_MO, F003_MO.siaMCOD));
                da.Add(new Path(SCHET.siaFILENAME));
                query.ReturnAttributes = da;
                // Ordering by payer and clinic makes the rows arrive grouped, so each clinic's
                // archives are added one after another.
                query.AddLexemToOrderBy(new Path(new StepAs(OMS_SCHET._Entity), OMS_SCHET.sipPLAT));
                query.AddLexemToOrderBy(new Path(new StepAs(OMS_SCHET._Entity), OMS_SCHET.sipCODE_MO));
                Hashtable map = new Hashtable();
                QueryResult list = query.Run();
                int index = 0;
                foreach (OMS_SCHET schet in list)
                {
                    index++;
                    // Integer division on the 1-based index gives steps of 33, 66 and 100 for
                    // three rows. An empty result never enters the loop, so Count is never zero
                    // here.
                    int procent = (index * 100) / list.Count;
                    // Rows lacking a payer or a clinic are skipped without notice but still
                    // advance the percent.
                    if (schet.CODE_MO != null && schet.PLAT != null)
                    {
                        String recvSmoCod = schet.PLAT.SMOCOD.Value;
                        process.SetProcesStatus(procent, "Выгрузка счетов... " + schet.PLAT.SMOCOD.Value + " -> " + schet.CODE_MO.MCOD.Value);
                        Hashtable stb;
                        Hashtable filesHtb;
                        // The first invoice seen for an insurer creates its entry with an empty
                        // REPORT slot and an empty clinic table, and later invoices for that
                        // insurer reuse it.
                        if (!map.ContainsKey(recvSmoCod))
                        {
                            filesHtb = new Hashtable();
                            stb = new Hashtable() { { "REPORT", null }, { "FILES", filesHtb } };
                            map.Add(recvSmoCod, stb);
                        }
                        else
                        {
                            stb = (Hashtable)map[recvSmoCod];
                            filesHtb = (Hashtable)stb["FILES"];
                        }
                        FileZip file = new FileZip();
                        file.Name = schet.FILENAME.Value + ".zip";
                        // The procedure name sp_GetSchetOmsXml is mapped through the current
                        // SPReplaceHolder before GetSchetXmlFiles uses it with the invoice and the
                        // provisional archive name.
                        string sp_name = SPReplaceHolder.CurrentHolder.GetReplacedSPName("sp_GetSchetOmsXml");
                        List<File> fileStructs = SchetReestrProcessHandler.GetSchetXmlFiles(schet, sp_name, file.Name, true);
                        // The archive name first set from FILENAME is replaced by the name of the
                        // first generated file. This assumes GetSchetXmlFiles returns at
                        // least one entry, or indexing [0] throws.
                        file.Name = System.IO.Path.GetFileNameWithoutExtension(fileStructs[0].Name) + ".zip";
                        file.Files = fileStructs;
                        List<DictionaryEntry> list2 = null;
                        if (!filesHtb.ContainsKey(schet.CODE_MO.MCOD.Value))
                        {
                            list2 = new List<DictionaryEntry>();
                            filesHtb.Add(schet.CODE_MO.MCOD.Value, list2);
                        }
                        else
                        {
                            list2 = (List<DictionaryEntry>)filesHtb[schet.CODE_MO.MCOD.Value];
                        }
                        // Result shape: map[insurer SMOCOD] -> { "REPORT": null, "FILES": { clinic
                        // code -> list of (archive name, file content) } }. Each clinic's archives
                        // keep their query order.
                        list2.Add(new DictionaryEntry(file.Name, file.GetContent()));
                    }
                }
                process.SetProcesStatus(100, "Процесс завершен!");
                processOutput[process] = map;
            }

            else if ("UnloadActsProcess".Equals(process.Name))
            {
                process.SetProcesStatus(0, "Выгрузка актов...");
                DateTime dt1 = (DateTime)process.GetParameterValue("DateBegin");
                DateTime dt2 = (DateTime)process.GetParameterValue("DateEnd");
                Query query = new Query(OMS_SCHET._Entity);
                Criteria expr = new Criteria();
                expr.Add(new Criterion(BaseObject.SSObjectTypeID, new ConstOperand(OMS_SCHET._Entity), CriterionOperator.EQ));
                expr.Add(new Criterion(new Path(SCHET.silReestrCloseInfo, REESTR_CLOSE_INFO.siaCloseDate), new ConstOperand(dt1.Date), CriterionOperator.GE));
                expr.Add(new Criterion(new Path(SCHET.silReestrCloseInfo, REESTR_CLOSE_INFO.siaCloseDate), new ConstOperand(dt2.AddDays(1)), CriterionOperator.LT));
                query.Condition = expr;
                // No payer is requested, so acts are not grouped by insurer. NSCHET is fetched for
                // the status text and the package name.
                PathsCollection da = new PathsCollection(new Path(OMS_SCHET.sipCODE_MO, F003_MO.siaMCOD));
                da.Add(new Path(SCHET.siaFILENAME));
                da.Add(new Path(SCHET.siaNSCHET));
                query.ReturnAttributes = da;
                query.AddLexemToOrderBy(new Path(new StepAs(OMS_SCHET._Entity), OMS_SCHET.sipCODE_MO));
                QueryResult list1 = query.Run();
                // Flat map from package file name to packed content.
                Hashtable map = new Hashtable();
                // count numbers only packaged invoices and feeds both the percent and the package
                // name. With three rows the progress reads 0, 33 and 66, because count is
                // incremented after use.
                int count = 0;
                foreach (OMS_SCHET sc in list1)
                {
                    var procent = (count * 100) / list1.Count;
                    if (sc.CODE_MO != null)
                    {
                        process.SetProcesStatus(procent, "Выгрузка акта в МО " + sc.CODE_MO.MCOD.Value + " для счета № " + sc.NSCHET.Value);
                        string zapType = string.Empty;
                        // The first letter of FILENAME selects the protocol label; any other letter,
                        // or an empty name, leaves the label empty.
                        if (!string.IsNullOrEmpty(sc.FILENAME.Value) && sc.FILENAME.Value[0] == 'T')
                        {
                            zapType = " ВМП";
                        }
                        else if (!string.IsNullOrEmpty(sc.FILENAME.Value) && sc.FILENAME.Value[0] == 'D')
                        {
                            zapType = " Диспансеризация";
                        }
                        else if (!string.IsNullOrEmpty(sc.FILENAME.Value) && sc.FILENAME.Value[0] == 'C')
                        {
                            zapType = " ЗНО";
                        }
                        // For MCOD 123, NSCHET 45, the third packaged invoice and a FILENAME
                        // starting with 'D', the name is "123-№45-2 Протокол Диспансеризация". The
                        // count suffix keeps names distinct even for repeated invoice numbers, so
                        // map.Add meets no duplicate key.
                        string acFileName = $"{sc.CODE_MO.MCOD.Value}-№{sc.NSCHET.Value}-{count} Протокол{zapType}";
                        FileZip actPackage = new FileZip();
                        actPackage.Name = acFileName + ".zip";
                        // Run returns the act files keyed by name. More than one entry means an
                        // act with extra sums, which throws and aborts the whole process with no
                        // output map.
                        Dictionary<string, byte[]> dicSred = SchetActXmlProcesss.Run(sc, false);
                        if (dicSred.Count > 1)
                        {
                            throw new Exception("Акт с дополнительными суммами не должен выгружаться");
                        }
                        // The package holds three files: the first act entry's content under "A"
                        // plus FILENAME, a SCHET_ACT_MEK report named after that entry's key, and
                        // PersSchet.xls from report SchetReeMain.
                        actPackage.Files.Add(new File($"A{sc.FILENAME.Value}.zip", dicSred.First().Value));
                        actPackage.Files.Add(new File(System.IO.Path.GetFileNameWithoutExtension(dicSred.First().Key) + ".xls", Utils.GetReport(sc, "SCHET_ACT_MEK")));
                        actPackage.Files.Add(new File("PersSchet.xls", Utils.GetReport(sc, "SchetReeMain")));
                        // The map stores GetContent's result, not the FileZip object.
                        map.Add(actPackage.Name, actPackage.GetContent());
                        count++;
                    }
                }
                // Status 100 is set even when no row was packaged, and the map may then be empty.
                process.SetProcesStatus(100, "Процесс завершен!");
                processOutput[process] = map;
            }
        }
    }
}
