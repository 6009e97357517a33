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
/// Класс для получения массовых выгрузок печатных форм счетов за период.
/// </summary>
internal class MassReportUnloadHandler : BaseExportServiceHandler
{
    #region КЛАССОВЫЕ ХЕНДЛЕРЫ

    /// <summary>
    /// Индетификатор данного класса.
    /// </summary>
    public static ComponentKey Key = new ComponentKey(ModuleNames.IES, nameof(MassReportUnloadHandler));

    #endregion

    #region УПРАВЛЯЮЩИЕ КЛАССОВЫЕ МЕТОДЫ

    /// <summary>
    /// Возвращает ключи процессов экспорта, которые обрабатывает данный класс.
    /// </summary>
    /// <returns>Ключи процессов.</returns>
    public override List<ProcessKey> GetProcessKeys()
    {
        var processKeys = base.GetProcessKeys();
        // Adds this handler's process key to those of the base class: the name the economist's module sends
        // (its menu command is MassReport, which the module keeps on the client).
        processKeys.Add(new ProcessKey("MassReportUnload"));
        return processKeys;
    }

    /// <summary>
    /// Определяет набор параметров процесса, необходимых для его запуска.
    /// </summary>
    /// <returns>Лексемы с параметрами запуска.</returns>
    protected override LexemList DefineExportParams()
    {
        var lexems = base.DefineExportParams();
        // Two date parameters bound the register close date; Validate requires both.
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
        result.SetIndicationMode(true, true, true, 1000, "Выгрузка отчетов за период...");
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
            throw new ClientInformationException("Необходимо указать дату закрытия счета, с которой нужно выгрузить отчёты");
        }      
        if (!Utils.TryGetExportServiceParam(uqo_table, nameof(DateEnd), out DateTime dateEnd))
        {
            throw new ClientInformationException("Необходимо указать дату закрытия счета, до которой нужно выгрузить отчёты");
        }

        // Equal dates are allowed and export a single day.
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
        // The return values are ignored because Validate has already checked both parameters.
        Utils.TryGetExportServiceParam(uqo_table, nameof(DateBegin), out DateTime dateBegin);
        Utils.TryGetExportServiceParam(uqo_table, nameof(DateEnd), out DateTime dateEnd);

        process.SetProcesStatus(0, "Чтение информации из базы...");
        var schetQuery = new Query(OMS_SCHET.ClsName);
        var criteria = new Criteria();
        criteria.Add(new Criterion(BaseObject.SSObjectTypeID, OMS_SCHET.ClsName.AsConstOp(), CriterionOperator.In));
        // Lower bound is the start of the begin day, so any time of day in the begin parameter is
        // dropped.
        criteria.Add(new Criterion(
            new Path(Entities.SCHET.silReestrCloseInfo, Entities.REESTR_CLOSE_INFO.siaCloseDate),
            dateBegin.Date.AsConstOp(),
            CriterionOperator.GreaterOrEquals));
        criteria.Add(new Criterion(
            new Path(Entities.SCHET.silReestrCloseInfo, Entities.REESTR_CLOSE_INFO.siaCloseDate),
            dateEnd.AddDays(1).AsConstOp(),
            CriterionOperator.LessThan));
        schetQuery.Condition = criteria;

        var pc = new PathsCollection();
        pc.Add(new Path(Entities.SCHET.siaFILENAME));
        schetQuery.ReturnAttributes = pc;
        // Ordered by medical organisation so reports from one organisation come out together.
        schetQuery.AddLexemToOrderBy(OMS_SCHET.sipCODE_MO);
        // Snapshot isolation gives the read a consistent view while invoices may change during the
        // run.
        schetQuery.IsolationLevel = IsolationLevel.Snapshot;
        var qr = schetQuery.Run();

        process.SetProcesStatus(20, "Генерация отчетов...");
        var results = new ReportResults();
        int i = 0;
        foreach (OMS_SCHET row in qr)
        {
            // Counter grows before the percentage, so the last invoice reports 100.
            i++;
            var percentage = i * 100 / qr.Count;
            process.SetProcesStatus(percentage, $"Выгрузка для счета {row.FILENAME.Value}");
            var content = Utils.GetReport(row, "reestr_pechat");
            // The report keeps the register file name with an .XLS extension; invoices with equal
            // names give duplicate entries in the result.
            var fileName = System.IO.Path.GetFileNameWithoutExtension(row.FILENAME.Value) + ".XLS";
            results.Add(new ReportResult(fileName, content));
        }

        processOutput[process] = results;
    }

    #endregion
}
