/*
 * Exports act packages for OMS accounts whose reestr close date falls in a user-given date range.
 * Validate checks that both dates exist and are ordered. ExportExecute reads the dates again from
 * the same UQO_PARAM table and queries the accounts, ordered by medical organization code. For
 * each account with an organization, it builds a zip. The zip holds the act XML archive, the MEK
 * act report and the personal account report. Every zip is added to ReportResults, which becomes
 * the process output.
 */
using System.Collections;
using System.Data;
using GEst.Expression;
using IXRARIX.Entities;
using IXRARIX.Entities.Processes;
using RaldaVia.Common;
using RaldaVia.Common.Collections;
using RaldaVia.Exceptions;
namespace IXRARIX.Server.Handlers.ExportServiceHandlers;

/// <summary>
/// Класс для массовой выгрузки актов по закрытым счетам за период.
/// </summary>
internal class MassSchetActUnloadHandler : BaseExportServiceHandler
{
    #region КЛАССОВЫЕ ХЕНДЛЕРЫ

    /// <summary>
    /// Индетификатор данного класса.
    /// </summary>
    public static ComponentKey Key = new ComponentKey(ModuleNames.IES, nameof(MassSchetActUnloadHandler));

    #endregion

    #region УПРАВЛЯЮЩИЕ КЛАССОВЫЕ МЕТОДЫ

    /// <summary>
    /// Возвращает ключи процессов экспорта, которые обрабатывает данный класс.
    /// </summary>
    /// <returns>Ключи процессов.</returns>
    public override List<ProcessKey> GetProcessKeys()
    {
        var processKeys = base.GetProcessKeys();
        // The process key text is the name produced by nameof.
        processKeys.Add(new ProcessKey(nameof(MassSchetActUnload)));
        return processKeys;
    }

    /// <summary>
    /// Определяет набор параметров процесса, необходимых для его запуска.
    /// </summary>
    /// <returns>Лексемы с параметрами запуска.</returns>
    protected override LexemList DefineExportParams()
    {
        var lexems = base.DefineExportParams();
        // Validate and ExportExecute read these parameters back by the same nameof strings, so the
        // names must stay in step.
        lexems.Add(new UserQueryOperand(DataType.DateTime, nameof(DateBegin)));
        lexems.Add(new UserQueryOperand(DataType.DateTime, nameof(DateEnd)));
        return lexems;
    }

    /// <summary>
    /// Определяет процесс экспорта.
    /// </summary>
    /// <param name="process">Процесс.</param>
    /// <returns>Процесс.</returns>
    protected override Process DefineExportProcess(Process process)
    {
        var result = base.DefineExportProcess(process);
        result.SetIndicationMode(true, true, true, 1000, "Выгрузка актов за период...");
        return result;
    }

    /// <summary>
    /// Проверяет входные данные.
    /// </summary>
    /// <param name="uqo_table">Таблица параметров.</param>
    /// <exception cref="ClientInformationException">Специализированное текстовое исключение, отображаемое клиенту.</exception>
    protected override bool Validate(IDictionary uqo_table)
    {        
        if (!Utils.TryGetExportServiceParam(uqo_table, nameof(DateBegin), out DateTime dateBegin))
        {
            throw new ClientInformationException("Необходимо указать дату закрытия счета, с которой нужно выгрузить акты");
        }      
        if (!Utils.TryGetExportServiceParam(uqo_table, nameof(DateEnd), out DateTime dateEnd))
        {
            throw new ClientInformationException("Необходимо указать дату закрытия счета, до которой нужно выгрузить акты");
        }

        // Equal dates are accepted, which exports a single day.
        if (dateBegin > dateEnd) throw new ClientInformationException("Указан некорректный диапазон дат выгрузки");
        return true;
    }

    /// <summary>
    /// Выполняет основную обработку процесса и заполняет результат во внешние переменные.
    /// </summary>
    /// <param name="process">Процесс.</param>
    /// <param name="processOutput">Результат.</param>
    /// <exception cref="ClientInformationException">Специализированное текстовое исключение, отображаемое клиенту.</exception>
    protected override void ExportExecute(Process process, ProcessOutput processOutput)
    {
        var uqo_table = (IDictionary)process.GetParameterValue("UQO_PARAM");
        Utils.TryGetExportServiceParam(uqo_table, nameof(DateBegin), out DateTime dateBegin);
        Utils.TryGetExportServiceParam(uqo_table, nameof(DateEnd), out DateTime dateEnd);

        process.SetProcesStatus(0, "Выгрузка актов...");
        var schetQuery = new Query(OMS_SCHET.ClsName);
        var criteria = new Criteria();
        criteria.Add(new Criterion(BaseObject.SSObjectTypeID, OMS_SCHET.ClsName.AsConstOp(), CriterionOperator.In));
        // The lower bound drops the time of dateBegin, so the range starts at midnight of that
        // day.
        criteria.Add(new Criterion(
            new Path(Entities.SCHET.silReestrCloseInfo, Entities.REESTR_CLOSE_INFO.siaCloseDate),
            dateBegin.Date.AsConstOp(),
            CriterionOperator.GreaterOrEquals));
        // The upper bound is exclusive and one day past dateEnd. If dateEnd is 31.03 00:00, close
        // dates up to but not including 01.04 00:00 match, so all of 31 March is included.
        criteria.Add(new Criterion(
            new Path(Entities.SCHET.silReestrCloseInfo, Entities.REESTR_CLOSE_INFO.siaCloseDate),
            dateEnd.AddDays(1).AsConstOp(),
            CriterionOperator.LessThan));
        schetQuery.Condition = criteria;
        var pc = new PathsCollection();
        // The organization's MCOD, FILENAME and NSCHET are all used below to build status texts
        // and file names.
        pc.Add(new Path(OMS_SCHET.sipCODE_MO, F003_MO.siaMCOD));
        pc.Add(new Path(Entities.SCHET.siaFILENAME));
        pc.Add(new Path(Entities.SCHET.siaNSCHET));
        schetQuery.ReturnAttributes = pc;
        schetQuery.AddLexemToOrderBy(OMS_SCHET.sipCODE_MO);
        var qr = schetQuery.Run();

        var results = new ReportResults();
        var i = 0;

        foreach (OMS_SCHET schet in qr)
        {
            // Progress uses the count before this account. Skipped accounts do not advance i.
            var percentage = i * 100 / qr.Count;
            if (schet.CODE_MO == null) continue;
            process.SetProcesStatus(percentage, $"Выгрузка акта в МО {schet.CODE_MO.MCOD.Value} для счета № {schet.NSCHET.Value}");
            var protokolName = string.Empty;
            // The first letter of FILENAME picks the protocol suffix: T gives ВМП, D gives
            // Диспансеризация, C gives ЗНО. Any other letter, or a null FILENAME, leaves the
            // suffix empty.
            if (!schet.FILENAME.IsNull && (schet.FILENAME.Value[0] == 'T'))
            {
                protokolName = " ВМП";
            }
            else if (!schet.FILENAME.IsNull && (schet.FILENAME.Value[0] == 'D'))
            {
                protokolName = " Диспансеризация";
            }
            else if (!schet.FILENAME.IsNull && (schet.FILENAME.Value[0] == 'C'))
            {
                protokolName = " ЗНО";
            }

            // For example, MCOD 123456, account 7, i = 0 and a FILENAME starting with D give
            // "123456-№7-0 Протокол Диспансеризация". The counter keeps names apart when the
            // organization and account number repeat.
            var resultFileName = $"{schet.CODE_MO.MCOD.Value}-№{schet.NSCHET.Value}-{i} Протокол{protokolName}";

            var mess = new RabbitMessageObject();
            // Only the message's File is used for the output below; Result is set to the SMOUnload
            // name.
            mess.Result = nameof(IsmUploadTypesEnum.SMOUnload);

            mess.File = new FileZip();
            mess.File.Name = $"{resultFileName}.ZIP";
            // The returned dictionary maps an act file name to its content. The company option
            // IsZipAct is passed through.
            var xmlDictionary = IES.Processes.SchetActXmlProcesss.Run(schet, IES.Entities.CompanySettingsProcess.GetBoolParamValue(Entities.IesConst.OptionNames.IsZipAct));
            // A second entry means an act with extra sums. This throws, which ends the whole
            // export without returning the packages already built.
            if (xmlDictionary.Count > 1)
            {
                throw new Exception("Акт с дополнительными суммами не должен выгружаться");
            }
            mess.File.Files.Add(new IXRARIX.Server.File("A" + schet.FILENAME.Value + ".ZIP", xmlDictionary.Values.First()));
            // The MEK report takes the act's file name without its extension, plus .XLS.
            mess.File.Files.Add(new IXRARIX.Server.File(System.IO.Path.GetFileNameWithoutExtension(xmlDictionary.Keys.First()) + ".XLS", Utils.GetReport(schet, "SCHET_ACT_MEK")));
            mess.File.Files.Add(new IXRARIX.Server.File("PersSchet.xls", Utils.GetReport(schet, "SchetReeMain")));

            // The zip content is built once from the three files and stored under the package
            // name.
            results.Add(new ReportResult(mess.File.Name, mess.File.GetContent()));

            i++;
        }

        process.SetProcesStatus(100, "Процесс завершен!");
        
        processOutput[process] = results;
    }

    #endregion
}
