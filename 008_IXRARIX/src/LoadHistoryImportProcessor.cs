/*
 * Re-imports the file kept in a load history record under the single process name
 * "LoadHistoryProcessImport". Execute loads the history record's file, the file name and the
 * related entity's schema and name, then fills an import object with a scenario chosen from the
 * file extension, zeroed flags, decrypted variant parameters and the file content, and runs it
 * through GET_PROCESS. GetObjectTypeCode separately maps entity names to integer type codes.
 */
using CommonApp;
using IXRARIX.Entities;
using System;
using System.Collections.Generic;
using RaldaVia.Common;
using RaldaVia.Entities;
using RaldaVia.Functions;

/// <summary> Обработчик процесса из истории загрузок
/// </summary>
internal partial class LoadHistoryImportProcessor : ProcessHandlerBase
{
    /// <summary>
    /// The static constructor assigns the shared handler key once, before the type is first used.
    /// </summary>
    static LoadHistoryImportProcessor()
    {
        Key = new HandlerKey("IES", "LoadHistoryProcessHandler");
    }

    /// <summary> Список процессов
    /// </summary>
    /// <returns></returns>
    public override List<ProcessDescriptor> GetProcessNames()
    {
        // A new list is returned without calling the base method, so only this one process name is
        // registered.
        return new List<ProcessDescriptor> {
            new ProcessDescriptor("LoadHistoryProcessImport", null),
        };
    }

    /// <summary> Список обработчиков
    /// </summary>
    /// <returns></returns>
    public override IList<HandlerKey> GetHandlerKeys()
    {
        var lst = base.GetHandlerKeys();
        // The import handler key is added on top of the base keys.
        lst.Add(new HandlerKey("IES", "ImportDataProcessHandler"));
        return lst;
    }

    /// <summary> Повторный импорт файла из истории загрузок
    /// </summary>
    public override void Execute(Process process, ProcessOutput output)
    {
        // Any other process name is ignored silently.
        if (process.Name == "LoadHistoryProcessImport")
        {
            LOAD_HISTORY currentLoadHistoryProcess = process.obj as LOAD_HISTORY;

            if (currentLoadHistoryProcess != null)
            {
                // Оболочка имеет параметр - историю загрузки, у которого есть файл (LOAD_HISTORY_FILE)
                // Получаем файл и заполняем оболочку процесса его данными
                currentLoadHistoryProcess.bizLoadHistoryFile.Load(new GEst.Expression.Path((ExpressionRoot.PathSegment)LOAD_HISTORY.silLoadHistoryFile));
                // Each Load call fetches one path: the file itself, its name (needed for the
                // extension-based scenario), and the entity's schema and name.
                currentLoadHistoryProcess.bizLoadHistoryFile.Load(new GEst.Expression.Path(new ExpressionCore.PathSegment[] { LOAD_HISTORY.silLoadHistoryFile, FILE.siaName }));
                currentLoadHistoryProcess.bizLoadHistoryFile.Load(new GEst.Expression.Path(new ExpressionCore.PathSegment[] { LOAD_HISTORY.sipEntity, ENTITIES.sipSchema }));
                currentLoadHistoryProcess.bizLoadHistoryFile.Load(new GEst.Expression.Path(new ExpressionCore.PathSegment[] { LOAD_HISTORY.sipEntity, ENTITIES.siaEntName }));
                currentLoadHistoryProcess.FlagKeepAlive = false;
                if (currentLoadHistoryProcess.LoadHistoryFile != null)
                {
                    var file = currentLoadHistoryProcess.LoadHistoryFile;
                    var image = file.BinaryContent;
                    // A file with empty content leads to no import and no exception; the method
                    // simply returns.
                    if (image.Length > 0)
                    {
                        PROCESS_IMPORT_OBJECT currentProcess = (PROCESS_IMPORT_OBJECT)Entity.Get("IES.PROCESS_IMPORT_OBJECT", true);
                        // The scenario comes only from the file name's extension, so a renamed
                        // file can change the import path.
                        currentProcess.SCENARIO.Value = CommonApp.Scenario.GetByFileExtension(file.Name);
                        currentProcess.ASYNC_FLAG.Value = 0;
                        currentProcess.PROCESSING_FLAG.Value = 0;
                        // The decrypted variant parameters are converted to an int before they are
                        // stored.
                        currentProcess.PROCESS_VARIANT_PARAMETERS.Value = Convert.ToInt32(currentLoadHistoryProcess.PROCESS_VARIANT.GetParamsDecrypted());
                        currentProcess.SetFileContent(image, false);
                        currentProcess.GET_PROCESS(null);
                        return;
                    }
                }
                else
                {
                    // A history record without a file is reported to the client as a warning.
                    throw new RaldaVia.Exceptions.ClientInformationException("История загрузок не содержит загруженного файла!", "Ошибка выполнения операции", ClientErrorKind.Warning, null, null);
                }
            }
            else
            {
                // Objects other than LOAD_HISTORY are rejected with a message naming their type.
                throw new System.Exception("Объекты типа " + BaseFunctions.GetTypeName(process.obj.GetType()) + " не поддерживаются!");
            }
        }
    }

    /// <summary> Код типа объекта по имени сущности
    /// </summary>
    /// <param name="entityName"></param>
    /// <returns></returns>
    public static int GetObjectTypeCode(string entityName)
    {
        // Matching is exact and case-sensitive. Any unlisted name falls back to 0, the same code
        // as "IES.OMS_SCHET". Codes are not contiguous, e.g. "IES.PAYMENT_FILE" gives 19 and
        // "IES.SIGNED_ACT_FILE" gives 101.
        switch (entityName)
        {
            case "IES.OMS_SCHET": return 0;
            case "IES.TEMP_SCHET": return 1;
            case "IES.MTR_SCHET_LPU": return 2;
            case "IES.MTR_SCHET_IN": return 3;
            case "IES.SMO_EXPERTISE_ACT_FILE": return 4;
            case "IES.OUTER_ACT_FILE": return 5;
            case "IES.RF_SCHET_FILE": return 6;
            case "IES.INSURED_RIGTH_PROTECT_FILE": return 7;
            case "IES.ATTACHMENT_INFO": return 8;
            case "IES.MESSAGE_PACK_UPRMES_FILE": return 9;
            case "IES.PAYMENT_ORDER_PACK_FILE": return 10;
            case "IES.VMP_DIRECT_LIST_FILE": return 11;
            case "IES.SMO_EXPERTISE_BANK_FILE": return 12;
            case "IES.DISP_DIRECT_FILE": return 14;
            case "IES.DN_LIST_FILE": return 15;
            case "IES.ROD_FILE": return 16;
            case "IES.NSI_UPDATE": return 18;
            case "IES.PAYMENT_FILE": return 19;
            case "IES.ATTACHMENT_INFO_FILE": return 23;
            case "IES.MTR_SCHET_PROTOCOL": return 25;
            case "IES.VIOLATION_FROM_ISZL": return 26;
            case "IES.PAYMENT_TREASURE_FILE": return 27;
            case "IES.DISP_SCHET": return 28;
            case "IES.FMO_SCHET": return 29;
            case "IES.COVID_SCHET": return 30;
            case "IES.MTR_SCHET_OUT": return 31;
            case "IES.MTR_SCHET_ZAP_ERROR": return 33;
            case "IES.EXPERT_REQUEST": return 34;
            case "IES.SIGNED_ACT_FILE": return 101;
            default: return 0;
        }
    }
}
