/*
 * Turns accounts into archives and delivers them in three ways, chosen by the process name that
 * Process compares against the names registered in GetSubProcesses. The data bus branch refreshes
 * one account's stored file name, builds a zip from the XML that a stored procedure returns, and
 * sends it to the receiver. The two bulk branches query accounts whose register close date falls
 * in a parameter range and iterate them, reporting progress. They hand a map of archive name to
 * packed bytes to processOutput. The whole loop runs before the result is set, so an exception on
 * any item leaves no result at all.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using PriteTra.Expression;
using IXRARIX.Entities;
using RaldaVia.Common;
using RaldaVia.Entities;

namespace App.SchetUnload
{
    internal class SchetUnloadProcessHandler : ProcessCatalogBase
    {
        /// <summary>
        /// Process matches on these exact strings, so renaming an entry here also means changing
        /// the matching comparison below. Only the first entry is bound to an entity type; the
        /// other two carry null.
        /// </summary>
        public override List<ProcessRegister> GetSubProcesses()
        {
            return new List<ProcessRegister>() {new ProcessRegister("SchetUnloadToDataBus", "IES.OMS_SCHET"),
new ProcessRegister("UnloadSchetProcess", null), new ProcessRegister("UnloadActsProcess", null)};
        }
        /// <summary>
        /// Each branch tests its own name, so at most one branch runs per call even though the
        /// first branch does not return.
        /// </summary>
        public override void Process(Process process, ProcessOutput processOutput)
        {
            // A process with this name but an entity of another type falls through and does
            // nothing.
            if (process.Name == "SchetUnloadToDataBus" && process.Entity is OMS_SCHET)
            {
                OMS_SCHET oMS_SCHET = (OMS_SCHET)process.Entity;
                // The file name is loaded, recalculated into the persistent field and saved first,
                // because FILENAME is read below to name the archive.
                ERPObjectHelper.SetFileFromERP(oMS_SCHET, new MainSelection(new Path(new PropertyOrField[] { SCHET.silSchetFile, FILE.siaName })));
                ERPEntityHelper.RecalculatePersistentField(oMS_SCHET.Entity, OMS_SCHET.siaFILENAME);
                ERPObjectHelper.Save(oMS_SCHET);
                UnloadRequest request = new UnloadRequest();
                request.Type = "SMOUnload";
                request.Files = new ArchiveFileSet();
                request.Files.FileName = oMS_SCHET.FILENAME + ".zip";
                string text = SqlHelper.GetProcedureName(DataBase.Main, "sp_GetSchetOmsXml");
                // The bulk accounts branch passes true as the last argument here; this send passes
                // false.
                List<ArchiveEntry> list = SchetOmsXMLHelper.CreateXmlFiles(oMS_SCHET, text, request.Files.FileName, false);
                request.Files.AddFiles(list);
                DataBusClient dataBusClient = new DataBusClient();
                // The holder is cast to a cache keyed by organization code, so the current user's
                // organization must have a settings entry.
                COMPANY_SETTINGS coMPANY_SETTINGS = ((CachedDictionary<string, COMPANY_SETTINGS>)CompanySettingsHolder.CurrentHolder)[UserContext.Current.Organization.Code];
                // The settings entry supplies the sender code and the receiver's SMOCOD is the
                // destination.
                dataBusClient.Send(coMPANY_SETTINGS.DataBusCode, DataBusHelper.GetReceiver().SMOCOD, request, "Schet", true, DataBusMessageKind.Default);
            }
            if (process.Name == "UnloadSchetProcess")
            {
                process.SetProgress(0, "Выгрузка счетов...");
                // Parameters are unboxed by direct casts, so a missing parameter or one of another
                // type throws before any query runs.
                int schetType = (int)process.GetParameter("UnloadSchetType");
                DateTime dateBegin = (DateTime)process.GetParameter("UnloadDateBegin");
                DateTime dateEnd = (DateTime)process.GetParameter("UnloadDateEnd");
                bool unloadIsMo = (bool)process.GetParameter("UnloadIsMo");
                bool unloadIsSmo = (bool)process.GetParameter("UnloadIsSmo");
                // With neither flag set the process returns at once, without the final progress
                // update or a result.
                if (!unloadIsMo && !unloadIsSmo)
                {
                    return;
                }
                Iql iql = new Iql("IES.SCHET");
                ConditionGroup conditions = new ConditionGroup();
                // Accounts match on the exact type from the parameter and on close date. dateBegin
                // is truncated to midnight while dateEnd gets one day added and a strict Less, so
                // a dateEnd at midnight includes every close time on that day.
                conditions.Add(new Condition(SCHET.sichSchetType, new ConstantValue(schetType)));
                conditions.Add(new Condition(new Path(new PropertyOrField[] {
                    SCHET.silReestrCloseInfo,
                    REESTR_CLOSE_INFO.siaCloseDate
                }), new ConstantValue(dateBegin.Date), ComparisonOperator.GreaterOrEqual));
                conditions.Add(new Condition(new Path(new PropertyOrField[] {
                    SCHET.silReestrCloseInfo,
                    REESTR_CLOSE_INFO.siaCloseDate
                }), new ConstantValue(dateEnd.AddDays(1)), ComparisonOperator.Less));
                iql.Condition = conditions;
                MainSelection mainSelection = new MainSelection();
                // The MO and payer codes are added to the OMS_SCHET selection node so they are
                // loaded with each row for the folder keys built below. Ordering follows the same
                // flags, MO first.
                MainSelection schetSelection = mainSelection.AddNode(new EntityReference("IES.OMS_SCHET"));
                if (unloadIsMo)
                {
                    schetSelection.Add(new Path(new PropertyOrField[] { OMS_SCHET.sipCODE_MO, F003_MO.siaMCOD }));
                    iql.AddOrder(new Path(new PropertyOrField[] {
                        new EntityReference("IES.OMS_SCHET"),
                        OMS_SCHET.sipCODE_MO
                    }));
                }
                if (unloadIsSmo)
                {
                    schetSelection.Add(new Path(new PropertyOrField[] { OMS_SCHET.sipPLAT, F002_SMO.siaSMOCOD }));
                    iql.AddOrder(new Path(new PropertyOrField[] {
                        new EntityReference("IES.OMS_SCHET"),
                        OMS_SCHET.sipPLAT
                    }));
                }
                schetSelection.Add(new Path(OMS_SCHET.siaFILENAME));
                iql.Select(mainSelection);
                Dictionary<string, byte[]> dictionary = new Dictionary<string, byte[]>();
                EntityIterator schetEntityIterator = iql.GetIterator();
                int progress = 0;
                IEnumerator<ERPObject> enumerator = schetEntityIterator.GetEnumerator();
                try
                {
                    while (enumerator.MoveNext())
                    {
                        OMS_SCHET oMS_SCHET = (OMS_SCHET)enumerator.Current;
                        progress++;
                        // progress is incremented before dividing, so with 4 accounts the steps
                        // are 25, 50, 75 and 100. An empty result never enters the loop, so Count
                        // is never zero here.
                        int num = progress * 100 / schetEntityIterator.Count;
                        process.SetProgress(num, string.Format("Выгрузка счетов... " + oMS_SCHET.FILENAME));
                        ArchiveFileSet files = new ArchiveFileSet();
                        files.FileName = oMS_SCHET.FILENAME + ".zip";
                        string text = SqlHelper.GetProcedureName(DataBase.Main, "sp_GetSchetOmsXml");
                        List<ArchiveEntry> list = SchetOmsXMLHelper.CreateXmlFiles(oMS_SCHET, text, files.FileName, true);
                        // The zip is renamed after the first generated entry without its
                        // extension, so CreateXmlFiles must return at least one entry or list[0]
                        // throws.
                        files.FileName = System.IO.Path.GetFileNameWithoutExtension(list[0].FileName) + ".zip";
                        files.AddFiles(list);
                        if (unloadIsMo)
                        {
                            // Keys take the form "MCOD/zipname", which groups archives by
                            // organization code. With both flags set, each account is packed twice
                            // under two keys, and Dictionary.Add throws if two accounts produce
                            // the same key.
                            dictionary.Add(oMS_SCHET.CODE_MO.MCOD + "/" + files.FileName, files.Pack());
                        }
                        if (unloadIsSmo)
                        {
                            dictionary.Add(oMS_SCHET.PLAT.SMOCOD + "/" + files.FileName, files.Pack());
                        }
                    }
                } finally {
                    // The enumerator is disposed even when an item throws partway through.
                    if (enumerator != null) {
                        enumerator.Dispose();
                    }
                }
                process.SetProgress(100, "Процесс завершен!");
                // This branch returns a Dictionary of string to bytes, while the acts branch
                // returns a Hashtable.
                processOutput.SetResult(process, dictionary);
                return;
            }
            if (process.Name == "UnloadActsProcess")
            {
                // The act format is read from the current organization's cached settings entry,
                // as in the data bus send above.
                COMPANY_SETTINGS coMPANY_SETTINGS = ((CachedDictionary<string, COMPANY_SETTINGS>)CompanySettingsHolder.CurrentHolder)[UserContext.Current.Organization.Code];
                process.SetProgress(0, "Выгрузка актов...");
                DateTime dateTime = (DateTime)process.GetParameter("DateBegin");
                DateTime dateTime2 = (DateTime)process.GetParameter("DateEnd");
                Iql iql2 = new Iql("IES.OMS_SCHET");
                ConditionGroup conditions2 = new ConditionGroup();
                // Unlike the accounts branch, the type is the fixed value 693 rather than a
                // parameter, and only MO codes are selected and ordered.
                conditions2.Add(new Condition(SCHET.sichSchetType, new ConstantValue(693)));
                conditions2.Add(new Condition(new Path(new PropertyOrField[] {
                    SCHET.silReestrCloseInfo,
                    REESTR_CLOSE_INFO.siaCloseDate
                }), new ConstantValue(dateTime.Date), ComparisonOperator.GreaterOrEqual));
                conditions2.Add(new Condition(new Path(new PropertyOrField[] {
                    SCHET.silReestrCloseInfo,
                    REESTR_CLOSE_INFO.siaCloseDate
                }), new ConstantValue(dateTime2.AddDays(1)), ComparisonOperator.Less));
                iql2.Condition = conditions2;
                MainSelection selection = new MainSelection();
                selection.Add(new Path(new PropertyOrField[] { OMS_SCHET.sipCODE_MO, F003_MO.siaMCOD }));
                selection.Add(new Path(OMS_SCHET.siaFILENAME));
                selection.Add(new Path(SCHET.siaNSCHET));
                iql2.Select(selection);
                iql2.AddOrder(OMS_SCHET.sipCODE_MO);
                EntityIterator schetIterator = iql2.GetIterator();
                Hashtable hashtable = new Hashtable();
                int num2 = 0;
                IEnumerator<ERPObject> enumerator = schetIterator.GetEnumerator();
                try
                {
                    while (enumerator.MoveNext())
                    {
                        OMS_SCHET oMS_SCHET = (OMS_SCHET)enumerator.Current;
                        // num2 counts only the acts produced and is read before it is incremented.
                        // With 4 accounts that all have an MO, the steps are 0, 25, 50 and 75, and
                        // the final 100 comes after the loop. Skipped accounts make the bar lag
                        // further.
                        int num = num2 * 100 / schetIterator.Count;
                        // Accounts without an MO are skipped and produce no archive.
                        if (oMS_SCHET.CODE_MO != null)
                        {
                            process.SetProgress(num, string.Format("Выгрузка акта в МО {0} для счета № {1}", oMS_SCHET.CODE_MO.MCOD, oMS_SCHET.NSCHET));
                            string text = string.Empty;
                            // The first letter of FILENAME picks a suffix for the archive name.
                            // Any other letter, or an empty name, leaves no suffix.
                            if (!string.IsNullOrEmpty(oMS_SCHET.FILENAME) && oMS_SCHET.FILENAME[0] == 'T')
                            {
                                text = " ВМП";
                            }
                            else if (!string.IsNullOrEmpty(oMS_SCHET.FILENAME) && oMS_SCHET.FILENAME[0] == 'D')
                            {
                                text = " Диспансеризация";
                            }
                            else if (!string.IsNullOrEmpty(oMS_SCHET.FILENAME) && oMS_SCHET.FILENAME[0] == 'C')
                            {
                                text = " ЗНО";
                            }
                            // num2 is part of the name, so each archive name is unique within a
                            // run and hashtable.Add cannot collide even when an MO has several
                            // accounts with the same number.
                            string text2 = string.Format("{0}-№{1}-{2} Протокол{3}", new object[]
                            {
                                oMS_SCHET.CODE_MO.MCOD,
                                oMS_SCHET.NSCHET,
                                num2,
                                text
                            });
                            UnloadRequest request = new UnloadRequest();
                            request.Type = "SMOUnload";
                            request.Files = new ArchiveFileSet();
                            request.Files.FileName = text2 + ".zip";
                            // Any second act file aborts the whole run with the exception below.
                            // An empty result makes First() throw.
                            Dictionary<string, byte[]> actFiles = SchetActHelper.CreateActs(oMS_SCHET, ActFormatHelper.Parse(coMPANY_SETTINGS.ActFormat), null);
                            if (actFiles.Count > 1)
                            {
                                throw new Exception("Акт с дополнительными суммами не должен выгружаться");
                            }
                            // Each archive holds three entries: the act under "A" plus FILENAME,
                            // the SCHET_ACT_MEK report named after the act key with an .xls
                            // extension, and the SchetReeMain report as PersSchet.xls.
                            request.Files.Entries.Add(new ArchiveEntry(string.Format("A{0}.zip", oMS_SCHET.FILENAME), actFiles.First().Value));
                            request.Files.Entries.Add(new ArchiveEntry(System.IO.Path.GetFileNameWithoutExtension(actFiles.First().Key) + ".xls", ReportHelper.BuildReport(oMS_SCHET, "SCHET_ACT_MEK")));
                            request.Files.Entries.Add(new ArchiveEntry("PersSchet.xls", ReportHelper.BuildReport(oMS_SCHET, "SchetReeMain")));
                            hashtable.Add(request.Files.FileName, request.Files.Pack());
                            num2++;
                        }
                    }
                } finally {
                    if (enumerator != null) {
                        enumerator.Dispose();
                    }
                }
                process.SetProgress(100, "Процесс завершен!");
                processOutput.SetResult(process, hashtable);
            }
        }
        /// <summary>
        /// The Logger is created once, before the type's first use, and assigned to Log under the
        /// name "SchetUnloadToDataBusProcessHandler".
        /// </summary>
        static SchetUnloadProcessHandler()
        {
            Log = new Logger("IES", "SchetUnloadToDataBusProcessHandler");
        }
    }
}
