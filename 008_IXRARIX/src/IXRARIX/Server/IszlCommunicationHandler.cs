/*
 * Exports closed OMS invoices that have not yet gone to the ISZL folder. Prepare handles the one
 * process name "UnloadSchetsToIszl" in two passes. Without UQO_PARAM it only substitutes a
 * parameter-collection process. With UQO_PARAM it selects the invoices, builds each invoice's XML
 * files through SchetReestrProcessHandler, zips them, writes the archive to the folder set in the
 * first company settings entry and marks the invoice as unloaded. Per-invoice results go to the
 * server log, while the user gets only the success and failure counts.
 */
using System.Collections.Generic;
using System.Text;
using System.IO;
using GEst.Common;
using RaldaVia.Common;
using RaldaVia.Exceptions;
using IXRARIX.Entities;
using IXRARIX.Entities.Processes;

namespace IXRARIX.Server
{
    class IszlCommunicationHandler : BaseHandler
    {
        public static ComponentKey Key = new ComponentKey("IES", "IszlCommunicationHandler");

        public override List<ProcessKey> GetProcessKeys()
        {
            List<ProcessKey> r = new List<ProcessKey>();

            r.Add(new ProcessKey("UnloadSchetsToIszl"));

            return r;
        }

        public override void Prepare(Process process, ProcessOutput processOutput)
        {
            switch (process.Name)
            {
                case "UnloadSchetsToIszl":
                    {
                        // The export runs only when UQO_PARAM is already set. Otherwise the output
                        // becomes a collection process wrapping a copy of this process with an
                        // empty lexem list, and nothing else happens on this call.
                        if (process.GetParameterValue("UQO_PARAM") == null)
                        {
                            process.SetIndicationMode(true, allowCancel: true, true, 1000, "Выгрузка счетов в ИСЗЛ...");
                            processOutput[process] = CollectExportParamsProcess.Create(new Process(process), new GEst.Expression.LexemList());
                            break;
                        }

                        process.SetProcesStatus(0, "Выгрузка счетов в ИСЗЛ...");
                        // 0. Обработка входных параметров
                        var currCompanySettings = CompanySettingsHolder.CurrentHolder.GetValues()[0];

                        // 1. Выборка списка счетов для выгрузки
                        var q = new GEst.Expression.Query();
                        q.TempTableMode = true;
                        q.EntityName = "IES.SCHET";
                        
                        var c = new GEst.Expression.Criteria();
                        c.Add(new GEst.Expression.Criterion( // коды запращиваем только для ОМС
                            BaseObject.SSObjectTypeID,
                            new GEst.Expression.ConstOperand("IES.OMS_SCHET"),
                            GEst.Expression.CriterionOperator.In));
                        // This Or-group treats an invoice as not yet unloaded when its flag is
                        // false or was never set (null). The group is added to the outer criteria
                        // alongside the type and close-info conditions.
                        var sc = new GEst.Expression.Criteria(GEst.Expression.ConditionType.Or);
                        sc.Add(new GEst.Expression.Criterion( // не выгруженные ранее для ИСЗЛ счета
                            SCHET.siaUnloadToIszl,
                            new GEst.Expression.ConstOperand(false)));
                        sc.Add(new GEst.Expression.Criterion( // счета, признак выгрузки которых не был установлен
                            SCHET.siaUnloadToIszl,
                            new GEst.Expression.ConstOperand(null)));
                        c.Add(sc);
                        // The trailing true makes this a "not equal" test, so only invoices whose
                        // register close info is not null are selected.
                        c.Add(new GEst.Expression.Criterion( // для которых есть информация о закрытии счета в СП РП
                            SCHET.silReestrCloseInfo,
                            new GEst.Expression.ConstOperand(null),
                            // NOTE: не равно
                            true));
                        // A filter stored in the settings is deserialized from XML into a lexem
                        // and added as one more condition.
                        if (!currCompanySettings.SchetToIszlLexem.IsNull)
                        {
                            // добавляем условия выбора
                            GEst.Expression.Lexem filterLexem = (GEst.Expression.Lexem)GEst.Expression.XmlHRSerializer.ReadString(currCompanySettings.SchetToIszlLexem.Value);
                            c.Add(filterLexem);
                        }
                        q.Condition = c;               
                        q.ReturnAttributes = new GEst.Expression.PathsCollection(SCHET.siaNSCHET);
                        var schets = q.Run();

                        // 2. Формирование выгружемых файлов и сохранение в заданном каталоге
                        var sb = new StringBuilder();
                        int currProc = 0;
                        var countSuccess = 0;
                        if (schets.Count > 0)
                        {
                            foreach (OMS_SCHET schet in schets)
                            {
                                // 2.1. Формирование XML-файла
                                var progress = currProc * 100 / schets.Count;
                                process.SetProcesStatus(progress, "Выгрузка счет-реестра " + schet.NSCHET.Value);

                                var sprocedureName = SPReplaceHolder.CurrentHolder.GetReplacedSPName("sp_GetSchetOmsXml");

                                List<File> schetoms = SchetReestrProcessHandler.GetSchetXmlFiles(schet, sprocedureName, filesContainerName: "");

                                sb.Append($"Счёт {schet.PrimaryKeyAsString}. ");
                                // A null or empty file list skips the invoice. currProc still
                                // advances so progress keeps moving, and the flag stays unset, so
                                // a later run selects the invoice again.
                                if (schetoms == null || schetoms.Count == 0)
                                {
                                    sb.AppendLine("Ошибка. Хранимая процедура не вернула файл/файлы для счёта или сфорированные файлы пусты.");
                                    currProc++;
                                    continue;
                                }

                                // 2.2 упаковка полученного набора файлов в архив
                                FileZip outFile = new FileZip();
                                outFile.Files = schetoms;
                                // The archive takes its name from the first file, so "HM12.xml"
                                // becomes "HM12.zip". WriteAllBytes overwrites any existing file
                                // of that name in the folder.
                                outFile.Name = Path.GetFileNameWithoutExtension(schetoms[0].Name) + ".zip";
                                byte[] fileData = outFile.GetContent();
                                if(fileData.Length == 0)
                                {
                                    sb.AppendLine("Ошибка. Размер полученного счёта (архива) - 0.");
                                    currProc++;
                                    continue;
                                }

                                // 2.3 выгрузка полученного файла
                                var fileOutPath = Path.Combine(currCompanySettings.IszlUnloadFolder.Value, outFile.Name);
                                System.IO.File.WriteAllBytes(fileOutPath, fileData);
                                // The flag is set and saved only after the archive is written, so
                                // an exception from the write leaves the invoice unmarked.
                                schet.UnloadToIszl.Value = true; // eq. UPDATE [SCHET] SET siaUnloadToIszl = 1 WHERE ID = '<schet.ToString()>'
                                schet.Save();

                                sb.AppendLine("Успешно выгружен.");
                                countSuccess++;
                                currProc++;
                            }
                        }

                        process.SetProcesStatus(100, "Выгрузка завершена!");

                        // 3. выведим информацию о выгрузке файлов - счетов

                        string sbInfo = $"Успешно выгружено: {countSuccess}. С ошибками: {schets.Count - countSuccess}.";
                        if((schets.Count - countSuccess) > 0)
                        {
                            sbInfo += " Проверьте логи сервера."; // Лог может быть недоступен пользователю
                        }
                        // The log line carries the summary plus one line per invoice, while
                        // ProcessResultInfo shows the user only the summary.
                        TraceWrapper.WriteLine(sbInfo + sb.ToString(), "IszlCommunicationProcess", RaldaVia.Common.Logging.LogLevel.Info);
                        ProcessResultInfo pri = new ProcessResultInfo(sbInfo);
                        pri.DefineFor(processOutput);
                        break;
                    }
            }
        }
    }
}
