/*
 * Unloads closed OMS accounts to the ISZL folder set in company settings. The query picks accounts
 * whose ISZL flag is false or null and applies conditions on their close-info link. It can also
 * apply an extra filter read from those settings. For each account, a stored procedure supplies
 * its XML files. The files are zipped and written to the folder, and the account is then flagged
 * and saved. Per-account results go into one string. That string is logged with a success and
 * error summary, and the summary is returned as the process result.
 */
using System.Collections;
using System.Text;
using GEst.Expression;
using IXRARIX.Entities;
using IXRARIX.Entities.Processes;
using RaldaVia.Common;
using RaldaVia.Common.Collections;
using RaldaVia.Exceptions;
namespace IXRARIX.Server.Handlers.ExportServiceHandlers;

internal class IszlCommunicationHandler : BaseExportServiceHandler
{

    #region КЛАССОВЫЕ ХЕНДЛЕРЫ
    
    public static ComponentKey Key = new ComponentKey(ModuleNames.IES, nameof(IszlCommunicationHandler));

    #endregion

    #region УПРАВЛЯЮЩИЕ КЛАССОВЫЕ МЕТОДЫ

    public override List<ProcessKey> GetProcessKeys()
    {
        var processKeys = new List<ProcessKey>();
        processKeys.Add(new ProcessKey("UnloadSchetsToIszl"));
        return processKeys;
    }

    protected override Process DefineExportProcess(Process process)
    {
        var result = base.DefineExportProcess(process);
        result.SetIndicationMode(true, true, true, 1000, "Выгрузка счетов в ИСЗЛ...");
        return result;
    }

    #endregion

    #region УПРАВЛЯЮЩИЕ ОБЪЕКТНЫЕ МЕТОДЫ

    protected override void ExportExecute(Process process, ProcessOutput processOutput)
    {
        process.SetProcesStatus(0, "Выгрузка счетов в ИСЗЛ...");
        var cs = CompanySettingsHolder.CurrentHolder.GetValues()[0];

        var q = new Query();
        q.TempTableMode = true;
        q.EntityName = Entities.SCHET.ClsName;
        var criteria = new Criteria();
        criteria.Add(new Criterion(BaseObject.SSObjectTypeID, OMS_SCHET.ClsName.AsConstOp(), CriterionOperator.Equals));
        // The Or group treats a null flag the same as false, so accounts that were never marked
        // are also selected.
        var unloadLex = new Criteria(ConditionType.Or);
        unloadLex.Add(new Criterion(SCHET.siaUnloadToIszl, false.AsConstOp()));
        unloadLex.Add(new Criterion(SCHET.siaUnloadToIszl, ConstOperand.Null));
        criteria.Add(unloadLex);
        criteria.Add(new Criterion(SCHET.silReestrCloseInfo, ConstOperand.Null, true));
        // When the setting holds a serialized lexem, it is read back and added as one more
        // condition of the same criteria.
        if (!cs.SchetToIszlLexem.IsNull)
        {
            var lexem = XmlHRSerializer.ReadString(cs.SchetToIszlLexem.Value) as Lexem;
            criteria.Add(lexem);
        }
        q.Condition = criteria;
        q.ReturnAttributes = new PathsCollection(SCHET.siaNSCHET);
        var qr = q.Run();
        var sb = new StringBuilder();
        var i = 0;
        var r = 0;
        if (qr.Count > 0)
        {
            foreach (OMS_SCHET schet in qr)
            {
                // Progress is computed before the account is handled, with integer division; with
                // 4 accounts it shows 0, 25, 50, 75.
                var percentage = i * 100 / qr.Count;
                process.SetProcesStatus(percentage, "Выгрузка счет-реестра " + schet.NSCHET.Value);

                //получение счет-реестра в виде zip-архива            
                var xmlFilesTemplateHandler = SPReplaceHolder.CurrentHolder.GetReplacedSPName("sp_GetSchetOmsXml");
                var files = SchetReestrProcessHandler.GetSchetXmlFiles(schet, xmlFilesTemplateHandler);
                sb.Append($"Счёт {schet.PrimaryKeyAsString}. ");
                // A missing or empty file set counts as an error. The index still advances so
                // progress moves on, but the success count r does not.
                if (files == null || files.Count == 0)
                {
                    sb.AppendLine("Ошибка. Хранимая процедура не вернула файл/файлы для счёта или сфорированные файлы пусты.");
                    i++;
                    continue;
                }

                var fileZip = new FileZip();
                fileZip.Files = files;
                // The archive is named after the first file. For example, "HM123.xml" gives
                // "HM123.zip".
                fileZip.Name = System.IO.Path.GetFileNameWithoutExtension(files[0].Name) + ".zip";
                var archive = fileZip.GetContent();

                if (archive.Length == 0)
                {
                    sb.AppendLine("Ошибка. Размер полученного счёта (архива) - 0.");
                    i++;
                    continue;
                }

                var path = System.IO.Path.Combine(cs.IszlUnloadFolder.Value, fileZip.Name);
                // WriteAllBytes replaces any existing file of the same name in the folder.
                System.IO.File.WriteAllBytes(path, archive);
                // The flag is set only after the archive is written, so failed accounts keep
                // matching the query on the next run.
                schet.UnloadToIszl.Value = true;
                schet.Save();
                sb.AppendLine("Успешно выгружен.");
                r++;
                i++;
            }
        }

        process.SetProcesStatus(100, $"Выгрузка завершена!");

        // The error count is total minus successes; for example, 5 found and 3 written gives "С
        // ошибками: 2".
        string msg = $"Успешно выгружено: {r}. С ошибками: {qr.Count - r}.";
        if ((qr.Count - r) > 0) msg += " Проверьте логи сервера.";        

        // The log gets the summary followed by one line per account.
        TraceWrapper.WriteLine(msg + sb, "IszlCommunicationProcess", RaldaVia.Common.Logging.LogLevel.Info);

        new ProcessResultInfo(msg).DefineFor(processOutput);
    }

    #endregion
}
