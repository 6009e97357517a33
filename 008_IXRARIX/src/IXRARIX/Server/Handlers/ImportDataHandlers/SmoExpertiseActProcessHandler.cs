/*
 * Loads an expertise act file in two stages that share state through process data values.
 * ImportPrepare builds an archive file object with a linked act and runs the format checks. It
 * looks for an existing act with the same key fields and rejects the file if that act's file has
 * status 1. It then saves the parsed data and stores the new act and any matched act's primary
 * key. ImportExecute reads these back, drops the matched act through sp_DropSmoAct, recalculates
 * every SCHET with a case tied to the new act, and returns the act. ImportExecute therefore needs
 * ImportPrepare to have run first on the same process.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using GEst.Common;
using GEst.Entities;
using GEst.Expression;
using GEst.Processes;
using IXRARIX.Entities;
using IXRARIX.Entities.Common_Classes;
using IXRARIX.Processes;
using RaldaVia.Common;
using RaldaVia.Diagnostics.Configuration;
using RaldaVia.Entities;
using BaseObject = GEst.Common.BaseObject;

namespace IXRARIX.Server.Handlers.ImportDataHandlers
{
    internal class SmoExpertiseActProcessHandler : ImportDataHandler
    {
        public override List<ProcessKey> GetProcessKeys()
        {
            var result = base.GetProcessKeys();
            result.Add(new ProcessKey("SmoExpertiseAct", IXRARIX.Entities.PROCESS_IMPORT_OBJECT._Entity));
            return result;
        }
    
        internal override bool ImportPrepare(Process process, ProcessOutput processOutput, LOAD_HISTORY lh)
        {
            var pio = (PROCESS_IMPORT_OBJECT) process.Object;

            process.SetProcesStatus(0, "Загрузка акта экспертизы...");

            //Формируем архивный файл акта экспертизы и файл ответа.
            var smoExpertiseActFile = (SMO_EXPERTISE_ACT_FILE)BaseObject.GetInstance(SMO_EXPERTISE_ACT_FILE._Entity, true);

            // The handler's GetContent result feeds the checks and parsing, while pio.GetContent()
            // is what gets archived in the file object.
            var data = GetContent(pio);

            smoExpertiseActFile.Name.Value = pio.Filename.Value;
            smoExpertiseActFile.SetContent(pio.GetContent(), null);

            var sact = (SMO_EXPERTISE_ACT)smoExpertiseActFile.Apartment.GetInstance(SMO_EXPERTISE_ACT._Entity, true);
            sact.DropIsNewFlag();

            smoExpertiseActFile.SmoExpertiseAct = sact;

            var statusSender = GetStatusSender(process);

            process.SetProcesStatus(10, "Проведение ФЛК контроля...");

            var fileList = new List<LoadFileData>();
            var cells = new Dictionary<string, string>();

            // LoadFiles fills fileList with the parsed parts and cells with header values keyed by
            // names such as "VERSION", "NSCHET" or "CODE_MO". Its return value is the check
            // outcome that FLKProcessing turns into a result.
            var flcReturn = DataLoadUtils.LoadFiles(pio.Filename.Value, data, fileList, cells,
                SMO_EXPERTISE_ACT._Entity, pio);

            // Falls back to Windows-1251 when the process parameter is missing or is not an
            // Encoding.
            var encoding = (process.GetParameter("FlkFileOutputEncodingParam") as Encoding) ??
                           IesConst.Encoding.Windows1251;

            var qr = DataLoadUtils.FLKProcessing(string.Empty, lh, encoding, flcReturn);

            // A null qr counts as passing; only an explicit failure stops the load and stores the
            // check result as the output.
            if (qr != null && !qr.Success)
            {
                processOutput[process] = qr;
                return false;
            }

            //Проверка на повторную загрузку файла
            var verEk = "1.0";
            // The indexer needs LoadFiles to have added "VERSION"; the null check only covers a
            // key stored with a null value, and in that case verEk stays "1.0".
            if (cells["VERSION"] != null)
            {
                verEk = cells["VERSION"];
            }

            process.SetProcesStatus(35, "Загрузка RS файла...");

            QueryResult queryResult = null;
            // When the company setting DisableReportPeriodCheck is on, the whole duplicate search
            // is skipped: queryResult stays null, no status check runs and no earlier act is
            // deleted later.
            if (!CompanySettingsProcess.GetBoolParamValue("DisableReportPeriodCheck"))
            {
                var q = new Query(SMO_EXPERTISE_ACT._Entity);
                var c = new Criteria();

                // Version "1.0" matches on YEAR_EK, MONTH_EK, a child SMO_ACT with CODE_MO and,
                // always, a child SMO_ACT whose account has NSCHET. Any other version matches on
                // that version string plus YEAR, MONTH and the SMO code. The year and month values
                // go through int.Parse, so a non-numeric value throws.
                if (verEk == "1.0")
                {
                    c.Add(new Criterion(SMO_EXPERTISE_ACT.siaVESRION, new ConstOperand("1.0")));

                    if (cells["YEAR_EK"] != null)
                    {
                        c.Add(new Criterion(SMO_EXPERTISE_ACT.siaYEAR, new ConstOperand(int.Parse(cells["YEAR_EK"]))));
                    }

                    if (cells["MONTH_EK"] != null)
                    {
                        c.Add(new Criterion(SMO_EXPERTISE_ACT.sichMONTH, new ConstOperand(int.Parse(cells["MONTH_EK"]))));
                    }

                    if (cells["CODE_MO"] != null)
                    {
                        var aSmoExpertiseActCmp = new CriterionChildExists();
                        aSmoExpertiseActCmp.Path = new Path(SMO_EXPERTISE_ACT.sicSmoActs);
                        aSmoExpertiseActCmp.EntityName = SMO_ACT._Entity;
                        aSmoExpertiseActCmp.Condition = new Criterion(new Path(SMO_ACT.sipCODE_MO),
                            new ConstOperand(cells["CODE_MO"]));
                        c.Add(aSmoExpertiseActCmp);
                    }

                    // Unlike the other 1.0 filters, the NSCHET condition is added without a null
                    // check on the cell.
                    var aSmoExpertiseActCmp2 = new CriterionChildExists();
                    aSmoExpertiseActCmp2.Path = new Path(SMO_EXPERTISE_ACT.sicSmoActs);
                    aSmoExpertiseActCmp2.EntityName = SMO_ACT._Entity;
                    aSmoExpertiseActCmp2.Condition = new Criterion(new Path(SMO_ACT.sipOmsSchet, SCHET.siaNSCHET),
                        new ConstOperand(cells["NSCHET"]));
                    c.Add(aSmoExpertiseActCmp2);
                }
                else
                {
                    c.Add(new Criterion(SMO_EXPERTISE_ACT.siaVESRION, new ConstOperand(verEk)));

                    if (cells["YEAR"] != null)
                    {
                        c.Add(new Criterion(SMO_EXPERTISE_ACT.siaYEAR, new ConstOperand(int.Parse(cells["YEAR"]))));
                    }

                    if (cells["MONTH"] != null)
                    {
                        c.Add(new Criterion(SMO_EXPERTISE_ACT.sichMONTH, new ConstOperand(int.Parse(cells["MONTH"]))));
                    }

                    if (cells["SMO"] != null)
                    {
                        c.Add(new Criterion(new Path(SMO_EXPERTISE_ACT.sipF002Smo, F002_SMO.siaSMOCOD),
                            new ConstOperand(cells["SMO"])));
                    }
                }

                // When ACT_N is present, an ACT_RESULT filter is added only if the entity
                // description declares an ACT_RESULT attribute, and cells then must hold a numeric
                // "ACT_RESULT". The act number is always matched through a child SMO_ACT.
                if (cells.ContainsKey("ACT_N"))
                {
                    var aDesc = BaseObject.GetObjectDescription(SMO_EXPERTISE_ACT._Entity);
                    foreach (var attrDesc in aDesc.Attributes)
                    {
                        if (attrDesc.Name.Equals("ACT_RESULT"))
                        {
                            c.Add(new Criterion(
                                new StepString("ACT_RESULT"),
                                new ConstOperand(int.Parse(cells["ACT_RESULT"])))
                            );
                            break;
                        }
                    }

                    var aSmoExpertiseActCmp = new CriterionChildExists();
                    aSmoExpertiseActCmp.Path = new Path(SMO_EXPERTISE_ACT.sicSmoActs);
                    aSmoExpertiseActCmp.EntityName = SMO_ACT._Entity;
                    aSmoExpertiseActCmp.Condition = new Criterion(new Path(SMO_ACT.siaNumber),
                        new ConstOperand(cells["ACT_N"]));
                    c.Add(aSmoExpertiseActCmp);
                }
                else
                {
                    // Without ACT_N, only version "2.1.1" adds a child match, and N_ACT and
                    // CODE_MO must hold on the same SMO_ACT because both sit in one Criteria.
                    if (verEk == "2.1.1")
                    {
                        var aSmoActsCmp = new CriterionChildExists();
                        aSmoActsCmp.Path = new Path(SMO_EXPERTISE_ACT.sicSmoActs);
                        aSmoActsCmp.EntityName = SMO_ACT._Entity;
                        aSmoActsCmp.Condition = new Criteria()
                        {
                            new Criterion(new Path(SMO_ACT.siaNumber),
                                new ConstOperand(cells["N_ACT"])),
                            new Criterion(new Path(SMO_ACT.sipCODE_MO),
                                new ConstOperand(cells["CODE_MO"]))
                        };
                        c.Add(aSmoActsCmp);
                    }
                }

                q.Condition = c;

                // For versions other than "1.0", only the act id and the linked file's Status are
                // fetched, which is what the status check below reads.
                if (verEk != "1.0")
                {
                    q.ReturnAttributes.Add(SMO_EXPERTISE_ACT.siaSmoexpertiseactID);
                    q.ReturnAttributes.Add(new Path(SMO_EXPERTISE_ACT.silSmoExpertiseActFile,
                        IXRARIX.Entities.SMO_EXPERTISE_ACT_FILE.sichStatus));
                }

                q.IsolationLevel = IsolationLevel.ReadUncommitted;
                q.Top = 1;
                queryResult = q.Run();
                // A match whose file Status is 1 aborts the load with an exception. A match with
                // any other or empty status becomes the act replaced in ImportExecute.
                if (queryResult.Count == 1)
                {
                    var smoActResult = (IXRARIX.Entities.SMO_EXPERTISE_ACT)queryResult[0];
                    if (smoActResult.SmoExpertiseActFile != null &&
                        !smoActResult.SmoExpertiseActFile.Status.IsNull &&
                        smoActResult.SmoExpertiseActFile.Status.Value == 1)
                    {
                        throw new Exception(
                            "Ошибка => Файл акта экспертизы уже загружен. Статус файла - закрыт");
                    }
                }
            }

            //Сохранение загруженных данных.
            var result = DataLoadUtils.SmoActLoadXML(sact, lh, cells,
                fileList, flcReturn, smoExpertiseActFile.Name.Value, pio, statusSender);

            // If saving the parsed data fails, FileLoadResult is set to 1 and the archive file is
            // not saved.
            if (result != null && !result.Success)
            {
                processOutput[process] = result;
                lh.FileLoadResult.Value = 1;
                return false;
            }

            // The archive file is saved only after the parsed data has loaded successfully.
            smoExpertiseActFile.Save();

            //В случае, если мы обновили акт, надо будет его почистить со всеми дочерними записями
            if (queryResult != null && queryResult.Count > 0)
            {
                // The key is stored under "<process name>_delete_pk", and ImportExecute only drops
                // an act when this key exists.
                process.SetDataValue(process.Name + "_delete_pk",
                    queryResult[0].PrimaryKey);
            }

            process.SetDataValue(process.Name + "_SMO_EXPERTISE_ACT", sact);

            return true;
        }
    
        internal override void ImportExecute(Process process, ProcessOutput processOutput, LOAD_HISTORY lh)
        {
            var pio = (IXRARIX.Entities.PROCESS_IMPORT_OBJECT) process.Object;
            var records = new Dictionary<string, string>();

            // Set by ImportPrepare; if it is missing, sact is null and the account search below
            // matches on a null act.
            var sact = (SMO_EXPERTISE_ACT) process.GetDataValue(process.Name + "_SMO_EXPERTISE_ACT");

            //Если ранее была загрузка акта, который перезагружается, его нужно сначала почистить
            var p2 = new Process("BLANK_PROCESS");
            // p2 runs in its own transaction; when no old key was stored it runs with no steps
            // added.
            p2.NeedTransaction = true;
            p2.DisableSorting = true;
            p2.DisableMoving = true;
            object actId;
            if (process.TryGetDataValue(process.Name + "_delete_pk", out actId))
            {
                p2.Add(ExecStoredProcedureProcess.Create("sp_DropSmoAct",
                    new Dictionary<string, object>
                    {
                        {"ActID", actId}
                    }));
            }

            p2.Run();

            //Проверяем и расчитываем все счета, попавшие под повторную загрузку
            var schetCmp = new CriterionChildExists();
            schetCmp.Path = new Path(IXRARIX.Entities.SCHET.sicSchetZaps);
            schetCmp.EntityName = SCHET_ZAP._Entity;
            var schetSluchCmp = new CriterionChildExists();
            schetSluchCmp.Path = new Path(SCHET_ZAP.silSchetSluchAccomplished,
                SCHET_SLUCH_ACCOMPLISHED.sicSmoActItems);
            schetSluchCmp.EntityName = SMO_ACT_ITEM._Entity;
            schetSluchCmp.Condition = new Criterion(new Path(SMO_ACT_ITEM.sipSmoAct, SMO_ACT.sipSmoExpertiseAct),
                new BaseObjectOperand(sact));
            schetCmp.Condition = schetSluchCmp;

            var query = new Query(IXRARIX.Entities.SCHET._Entity, schetCmp);
            // ReadCommitted here, unlike the ReadUncommitted duplicate lookup in ImportPrepare.
            query.IsolationLevel = IsolationLevel.ReadCommitted;
            var queryResult = query.Run();

            if (queryResult?.Count > 0)
            {
                var p4 = new Process("BLANK_PROCESS");
                // Recalculation runs without a transaction, with one SchetRecalcProcess per
                // matched account in query order.
                p4.NeedTransaction = false;
                p4.DisableSorting = true;
                p4.DisableMoving = true;

                foreach (IXRARIX.Entities.SCHET schet in queryResult)
                {
                    p4.Add(SchetRecalcProcess.Create(schet.SchetID.Value, null, process.Name));
                }

                p4.Run();
            }

            processOutput[process] = new QueueResult(lh.KernelId)
            {
                obj = sact
            };

            process.SetProcesStatus(100, "Готово...");
        }
    }
}
