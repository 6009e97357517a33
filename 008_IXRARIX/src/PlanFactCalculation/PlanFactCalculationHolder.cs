/*
 * Runs a bulk calculation of fact records, followed by a grouping step that links plan and fact
 * records, inside a holder that guards the run with a general lock. CheckPreconditions takes the
 * lock, then runs a copy of the process that is flagged as already locked and carries a stopwatch.
 * It releases every lock when that run ends. Execute and ProcessError handle the two registered
 * processes and share the process parameters FACT_ERRORS, FACT_WARNINGS, LOCKED_STOPWATCH,
 * SCHET_IDS and the period value. In that value, 1–12 means a month and 13 and above means quarter
 * period−12. ProcessError for the bulk calculation reports the summary and then starts the
 * grouping process, whose Execute branch runs the closing code blocks.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Threading;
using System.Xml;
using Accounting;
using AppServices;
using RaldaVia.Common;
using RaldaVia.Common.Logging;

namespace PlanFactCalculation
{
    /// <summary>
    /// Холдер расчета панелей фактических и плановых показателей
    /// </summary>
    public class PlanFactCalculationHolder : LockEvent
    {
        /// <summary>
        /// Before any process is created, _process points at the holder itself, so members that use
        /// it have a target from construction on.
        /// </summary>
        public PlanFactCalculationHolder()
        {
            // Меняем имя холдера
            RenameHolder("Холдер расчета фактических и плановых показателей");
            // Перенанчально все процессы связываем непосредственно с холдером,
            // В дальнейшем при создании процессов, это значение будет перезаписываться
            _process = this;
        }

        /// <summary>
        /// Cписок зависимостей холдера
        /// </summary>
        public override IList<DependencyStructure> Dependencies()
        {
            // Keeps the base dependencies and adds the plan section settings holder and the fact
            // calculation settings holder. CheckPreconditions and CreateCalcContext read
            // FactCalcSettingHolder.SettingsCache.
            IList<DependencyStructure> result = base.Dependencies();
            // Холдер настроек разделов плана и холдер настроек расчета факта
            result.Add(new DependencyStructure("IES", "PlanSectionHolder"));
            result.Add(new DependencyStructure("IES", "FactCalcSettingHolder"));
            return result;
        }

        /// <summary>
        /// Регистрация процессов холдера
        /// </summary>
        public override List<ActionDescriptor> GetProcesses()
        {
            // Adds two process names to the base list. Execute and ProcessError compare against
            // these same strings, so a name must change in both places at once.
            List<ActionDescriptor> result = base.GetProcesses();
            // Расчет факта 
            result.Add(new ActionDescriptor("CreateSchetItemFactsMass", "IES.FACT_CALC_SETTING"));
            // The null is cast to string so the call binds to the overload that takes a string
            // second argument; no entity name is tied to this process.
            result.Add(new ActionDescriptor("GroupAndConnectPlanFactProcess", (string)null));
            return result;
        }

        /// <summary>
        /// Обработка результатов работы обработчика
        /// </summary>
        /// <param name="process">Текущий процесс</param>
        /// <param name="output">Выходной холдер</param>
        public override void Execute(Process process, ProcessOutput output)
        {
            // Dispatches on the process name. Names not handled here go to the base
            // implementation.
            string processName = ProcessName(process);
            if (processName == "CreateSchetItemFactsMass")
            {
                // Получаем список ошибок
                ConcurrentBag<string> errorList = Parameter(process, "FACT_ERRORS") as ConcurrentBag<string> ?? new ConcurrentBag<string>();
                // If any critical error was collected, the branch returns before deleting,
                // inserting or recalculating anything. No fact rows are touched for that run.
                if (errorList.Count > 0)
                {
                    // Если есть ошибки, просто игнорируем результат
                    return;
                }
                // Входные параметры
                PlanFactParameter param = Value<PlanFactParameter>(process); 
                // Если указан параметр перерасчета, то удаляем записи факта больше или равные месяцу задачи
                if (Parameter<bool?>(process, "RECREATE") ?? param.IsFullCalculation.GetValueOrDefault())
                {
                    // Параметры обработчика
                    Hashtable sp_param = new Hashtable();
                    // Текущий год
                    InsertParam(sp_param, "year", param.Year.GetValueOrDefault());
                    // Выставляем параметры удаления фактов для полных периодов
                    if (param.Period.GetValueOrDefault() < 13)
                    {
                        // Если указаны полные месяца, то кварталы сбрасываем в ноль
                        InsertParam(sp_param, "quarter", 0);
                        // Period values are split into two parameters. Period 3 gives month 3 and
                        // quarter 0. Period 14 takes the else branch and gives quarter 2 and month
                        // 0. A missing period defaults to 0 and lands here as month 0.
                        InsertParam(sp_param, "month", param.Period.GetValueOrDefault());
                    }
                    else
                    {
                        // Если указаны кварталы, то кварталы указываем как месяц - 12
                        InsertParam(sp_param, "quarter", param.Period.GetValueOrDefault() - 12);
                        InsertParam(sp_param, "month", 0);
                    }

                    // Получаем указанные идентификаторы счетов
                    List<Guid> schetsIds = Parameter(process, "SCHET_IDS") as List<Guid>;
                    // The deletion is limited to accounts only when a non-empty SCHET_IDS list is
                    // present. Without it, no ids parameter is passed to the procedure.
                    if (schetsIds != null && schetsIds.Count > 0)
                    {
                        // Формируем XML с идентификаторами
                        XmlDocument xmlDoc = new XmlDocument();
                        // Builds XML of the form <ids><id>guid</id>…</ids>, with one id element
                        // per account in list order. The procedure receives it as a single string.
                        XmlNode idsNode = xmlDoc.AppendChild(xmlDoc.CreateElement("ids"));
                        foreach (var schetId in schetsIds)
                        {
                            idsNode.AppendChild(xmlDoc.CreateElement("id")).InnerText = string.Format("{0}", schetId);
                        }
                        InsertParam(sp_param, "ids", xmlDoc.OuterXml);
                    }
                    // Удаляем записи факта за период
                    dbSource.ExecuteProcedure("sp_DropSchetItemFacts", sp_param);
                }

                // Facts are written only after the optional deletion above. Deleting after
                // inserting would remove the freshly saved rows for the same period.
                ConcurrentBag<SchetItemFact> insert_list = Parameter(process, "INSERT_FACT_ITEMS") as ConcurrentBag<SchetItemFact>;
                if (insert_list != null)
                {
                    // Количество записей
                    int step = 0, count = insert_list.Count;
                    // Вывод записей факта
                    int warningCount = Parameter(process, "FACT_WARNINGS") as int? ?? 0;
                    // This is the stopwatch that CheckPreconditions stores when it takes the lock.
                    // Its elapsed time shows in each progress message.
                    Stopwatch lockStopWatch = (Stopwatch)Parameter(process, "LOCKED_STOPWATCH");
                    foreach (SchetItemFact fact in insert_list)
                    {
                        // Each fact is saved through its own insert process, run synchronously one
                        // after another, with history writing switched off for that operation.
                        Process operation = fact.CreateInsertProcess();
                        // Взводим флаг блокировки записи истории изменения
                        operation.Parameter("DisableHistoryWriting", true);
                        // Запись факта
                        operation.Run();
                        // Результат выполнения данной операции
                        ReportProgress(process, 60 + step++ * 40 / count, CreateProcessMessage("Сохранение записей факта", warningCount, errorList.Count, lockStopWatch.Elapsed));
                    }
                }

                // Получаем настройки позднего расчета значений
                Dictionary<ParamName, List<ClassificationValue>> connectedItems = Parameter(process, "LATE_VALUE_CALCULATION") as Dictionary<ParamName, List<ClassificationValue>>;
                // This recalculation runs only when the calculation left late-value settings. Each
                // key is a target attribute of the fact, and each value is the list of
                // classification values for it.
                if (connectedItems != null && connectedItems.Count > 0)
                {
                    // Условия отбора записей факта
                    ParameterCollection filter = new ParameterCollection();
                    // Selects actual fact records of the task year. An exists subquery over the
                    // same entity, correlated through the act link, requires NeedRecalculation to
                    // be true.
                    filter.Add(new FilterClause(SchetItemFact.IsActual, new ConstantCondition(true)));
                    // Год записей
                    filter.Add(new FilterClause(SchetItemFact.Year, new ConstantCondition(param.Year.GetValueOrDefault())));
                    // Только записи, требующие перерасчета
                    filter.Add(new ExistsClause("IES.SCHET_ITEM_FAKT", new ConditionGroup(new Condition[] { SchetItemFact.Act, Act.Id }), new FilterClause(SchetItemFact.NeedRecalculation, new ConstantCondition(true))));
                    // Передаем идентификаторы счетов, по которым ведем обработку, если указаны
                    List<Guid> schetIds = Parameter(process, "SCHET_IDS") as List<Guid>;
                    if (schetIds != null && schetIds.Count > 0)
                    {
                        // The account filter follows the same SCHET_IDS list as the deletion step,
                        // joined through act to account. The period filter below mirrors the
                        // month/quarter split used for deletion.
                        filter.Add(new FilterClause(new ConditionGroup(new Condition[] { SchetItemFact.Act, Act.Schet, Schet.Id }), new ConstantCondition(schetIds.ToArray()), FilterOperator.In));
                    }
                    if (param.Period.GetValueOrDefault() < 13)
                    {
                        // Месяц задачи
                        filter.Add(new FilterClause(SchetItemFact.Month, new ConstantCondition(param.Period.GetValueOrDefault())));
                    }
                    else
                    {
                        // Квартал задачи
                        filter.Add(new FilterClause(SchetItemFact.Quarter, new ConstantCondition(param.Period.GetValueOrDefault() - 12)));
                    }

                    EntityQuery query = new EntityQuery("IES.SCHET_ITEM_FAKT", filter);
                    // Список загружаемых полей
                    MessageList fields = new MessageList();
                    // The query loads every target attribute plus every field referenced by any
                    // value's filter, so Calculate can read them from the loaded record.
                    foreach (ParamName key in connectedItems.Keys)
                    {
                        fields.Add(key);
                    }
                    foreach (ClassificationValue cValue in connectedItems.Values.SelectMany((list) => list))
                    {
                        cValue.Filter.CollectFields(fields);
                    }
                    query.SetFields(fields);

                    // Пересчитываем значения записей факта
                    foreach (SchetItemFact fact in query.Execute())
                    {
                        foreach (ParamName key in connectedItems.Keys)
                        {
                            // A null entry matches no classification value, so that attribute is
                            // left unchanged.
                            ActEntry entry = (ActEntry)fact[key];
                            // Only the first value whose Period equals the entry's period is
                            // applied, so the list order decides which one wins when several
                            // match.
                            ClassificationValue cValue = connectedItems[key].FirstOrDefault((item) => entry != null && item.Period.Equals(entry.Period));
                            if (cValue != null)
                            {
                                cValue.Calculate(fact);
                            }
                        }
                        // Every fetched fact is updated, including facts for which no attribute
                        // matched.
                        fact.CreateUpdateProcess().Run();
                    }
                }
            }
            else if (processName == "GroupAndConnectPlanFactProcess")
            {
                // Выполняем завершающие блоки генератора скриптов классификации
                CommonProcess pm = (CommonProcess)Parameter(process, "CLASSIFICATION_SCRIPTS_GENERATOR");
                // The two blocks run in this order: the dg block and then the dl block. Each runs
                // through Utils.TryAction with the same sw block as its second argument.
                Utils.TryAction(pm.dgActionCodeBlock, pm.swActionCodeBlock);
                Utils.TryAction(pm.dlActionCodeBlock, pm.swActionCodeBlock);
            }
            else
            {
                base.Execute(process, output);
            }
        }

        /// <summary>
        /// Обработка ошибки обработчика 
        /// </summary>
        /// <param name="process">Текущий процесс</param>
        /// <param name="output">Выходной холдер</param>
        public override void ProcessError(Process process, ProcessOutput output)
        {
            string processName = ProcessName(process);
            // For the bulk calculation this is where the run summary is built, logged, returned to
            // the client, and followed by the grouping process.
            if (processName == "CreateSchetItemFactsMass")
            {
                // Получаем список ошибок
                ConcurrentBag<string> errorList = Parameter(process, "FACT_ERRORS") as ConcurrentBag<string> ?? new ConcurrentBag<string>();
                // Выставляем счетчики
                int warningCount = (Parameter(process, "FACT_WARNINGS") as int?).GetValueOrDefault();
                // Информация о времени выполнения
                Stopwatch lockStopWatch = (Stopwatch)Parameter(process, "LOCKED_STOPWATCH");

                // Сообщение о результате операции
                string message = CreateProcessMessage("Операция завершена", warningCount, errorList.Count, lockStopWatch != null ? lockStopWatch.Elapsed : TimeSpan.Zero);
                // Смысла от результатов мало, используем в логе
                MonitorLogger.Log(string.Concat("", message), GetType().Name, LogLevel.Warning);

                // Сообщаем о завершении
                ReportProgress(process, 100, message);
                // Формируем ответ
                output.Parameter("WARNINGS", warningCount);

                // Параметры отображения строки ошибки на клиенте
                if (errorList.Count > 0)
                {
                    // The bag is copied to a list for the output. Each error is also logged as a
                    // warning under the source name "PlanDictionaryHolder".
                    output.Parameter("ERROR_LIST", errorList.ToList());
                    foreach (string error in errorList)
                    {
                        // Сообщаем об ошибке в монитор выполнения
                        MonitorLogger.Log(error, "PlanDictionaryHolder", LogLevel.Warning);
                    }
                }

                // Формируем сообщение для клиента
                output.Parameter(process, new Process("GenerateMessageBoxOnClient", new MessageBoxArgs
                {
                    TimeOut = 0,
                    Message = message,
                    Title = "Расчёт факта",
                    MessageType = MessageType.Information
                }));
                // Запускаем вне зависимости от результатов задачу по сведению фактических показателей
                PlanFactParameter fp = Value<PlanFactParameter>(process);
                // The grouping process receives the year as its value, plus either MonthParameter
                // or QuarterParameter, using the same period split as above. Period 16 gives
                // QuarterParameter 4.
                Process planMethodProcess = new Process("GroupAndConnectPlanFactProcess", fp.Year.GetValueOrDefault());
                if (fp.Period.GetValueOrDefault() < 13)
                {
                    // Разложение по месяцам
                    planMethodProcess.Parameter("MonthParameter", fp.Period.GetValueOrDefault());
                }
                else
                {
                    // Разложение по кварталам
                    planMethodProcess.Parameter("QuarterParameter", fp.Period.GetValueOrDefault() - 12);
                }

                // The grouping process is started without waiting for it or passing a cancellation
                // token. The continuation only logs a non-null result as a warning.
                planMethodProcess.RunAsync(CancellationToken.None, null, null).ContinueWith((task) =>
                {
                    if (task.IsCompleted && task.Result != null)
                    {
                        // Если получили результат, то формируем вывод
                        MonitorLogger.Log(string.Format("{0}", task.Result), GetType().Name, LogLevel.Warning);
                    }
                });
            }
            else
            {
                base.ProcessError(process, output);
            }
        }

        /// <summary>
        /// Проверка возможности запуска процесса и взятие блокировки
        /// </summary>
        /// <param name="process">Процесс формирования задачи</param>
        /// <param name="output">Результат выполнения операции</param>
        /// <param name="args">Ошибки</param>
        /// <returns></returns>
        public bool CheckPreconditions(Process process, ProcessOutput output, out List<string> args)
        {
            // The list starts empty on every call, so callers only see messages added by this
            // call.
            args = new List<string>() { };
            // Получаем признак блокировки
            if (!(Parameter(process, "ALLREADY_LOCKED") as bool?).GetValueOrDefault())
            {
                // The lock branch runs only when the process is not flagged ALLREADY_LOCKED. The
                // copy started below carries that flag, so a later check of the copy skips this
                // branch.
                if (TakeGeneralLock())
                {
                    Stopwatch lockStopWatch = Utils.StartNewStopwatch();
                    try
                    {
                        // Если другие процессы не запущены, то выполняем их
                        Process newProcess = new Process(process);
                        // The copy carries the flag and the stopwatch that Execute and
                        // ProcessError read. The copy's output is merged into the caller's output.
                        newProcess.Parameter("ALLREADY_LOCKED", true);
                        newProcess.Parameter("LOCKED_STOPWATCH", lockStopWatch);
                        output.Merge(newProcess.Run());
                        return true;
                    }
                    finally
                    {
                        // The finally block runs whether the copy succeeds or throws. It stops the
                        // stopwatch, releases the request, session and exclusive locks, and then
                        // restores the holder lock.
                        lockStopWatch.Stop();
                        // Снимаем блокировки
                        ReleaseLock(process, LockType.RequestLock);
                        ReleaseLock(process, LockType.SessionLock);
                        ReleaseLock(process, LockType.ExclusiveLock);
                        // Освобождаем блокировку холдера
                        RestoreLock();
                    }
                }
                // Формируем ошибку
                args.Add("Не удалось взять блокировку на выполнение процесса, попробуйте повторить попытку позднее");
            }
            // An empty settings cache adds its own message. This check also runs after a failed
            // lock attempt, so both messages can be returned together.
            if (FactCalcSettingHolder.SettingsCache.Count() == 0)
            {
                // Reaching this point means this call ran nothing. When the process is already
                // flagged as locked and settings exist, false comes back with an empty args list.
                args.Add("Отсутствуют настройки разделов планирования или холдер настроек остановлен");
            }
            // Если все же процесс выполнить нельзя, то возвращаем ответ
            return false;
        }

        /// <summary>
        /// Создать контекст расчета по настройкам расчета факта
        /// </summary>
        /// <param name="startDate">Начало периода</param>
        /// <param name="endDate">Окончание периода</param>
        internal static CommonProcess CreateCalcContext(DateTime? startDate, DateTime? endDate, int year, int period, int batchSize)
        {
            // Missing period bounds default to today. Only settings with SettingType 1 are loaded.
            // The collected field list is not passed to the context.
            DateTime today = DateTime.Today;
            DateTime start = startDate ?? today;
            DateTime end = endDate ?? today;
            // The settings cache is copied to an array once, so the settings passed to
            // CommonProcess are the same ones the values were loaded from.
            FactCalcSetting[] settings = FactCalcSettingHolder.SettingsCache.ToArray();
            MessageList fields;
            Dictionary<ParamName, List<ClassificationValue>> values = LoadCalcSettings(start, end, SettingSelection.MainOnly, settings, out fields);
            return new CommonProcess(settings, year, period, batchSize, false, values);
        }

        /// <summary>
        /// Сформировать текст сообщения о ходе выполнения операции
        /// </summary>
        private static string CreateProcessMessage(string message, int warningCount, int errorCount, TimeSpan time)
        {
            // The text is built as: message, then error counts (or "no errors"), then the elapsed
            // time. With 3 warnings, 0 errors and 1h02m05s, the warning part is "сопоставления -
            // 3, " and the time part is 01:02:05.
            StringBuilder result = new StringBuilder(string.Concat(message, ""));
            if (warningCount > 0 || errorCount > 0)
            {
                result.Append("Ошибок ");
                if (warningCount > 0)
                {
                    result.Append(string.Format("сопоставления - {0}, ", warningCount));
                }
                if (errorCount > 0)
                {
                    result.Append(string.Format("критических - {0}, ", errorCount));
                }
            }
            else
            {
                result.Append("Ошибок нет, ");
            }
            // The hh specifier prints only the hours component, 0 to 23. Full days are dropped, so
            // 25 hours is shown as 01.
            result.Append(string.Format("время выполнения: {0:hh\\:mm\\:ss}", time));
            return result.ToString();
        }

        /// <summary>
        /// Загрузить записи справочников по настройкам расчета факта
        /// </summary>
        /// <param name="startDate">Начало периода</param>
        /// <param name="endDate">Окончание периода</param>
        /// <param name="selection">Режим отбора настроек</param>
        /// <param name="settings">Настройки расчета факта</param>
        /// <param name="fields">Поля, используемые в условиях</param>
        private static Dictionary<ParamName, List<ClassificationValue>> LoadCalcSettings(DateTime startDate, DateTime endDate, SettingSelection selection, IEnumerable<FactCalcSetting> settings, out MessageList fields)
        {
            // The field list collects fields from every selected setting's formula and every
            // loaded value, so one query can later request all of them.
            fields = new MessageList();
            Dictionary<ParamName, List<ClassificationValue>> result = new Dictionary<ParamName, List<ClassificationValue>>();
            foreach (FactCalcSetting setting in settings)
            {
                // Because && binds tighter than ||, All takes every setting and MainOnly takes
                // only settings with SettingType 1. Any other selection takes none.
                if (selection == SettingSelection.All || selection == SettingSelection.MainOnly && setting.SettingType.GetValueOrDefault() == 1)
                {
                    // Справочник настройки
                    DictionaryDescriptor dictionary = DictionaryRegistry.Find(setting.Dictionary.Id.GetValueOrDefault());
                    ParamName keyName = new ParamName(dictionary.Table.Metadata.KeyName);
                    // Дополнительные условия
                    ConditionList extraConditions = new ConditionList();
                    // The extra conditions are parsed for every selected setting but are added to
                    // the command only in All mode.
                    if (!string.IsNullOrEmpty(setting.Conditions))
                    {
                        extraConditions = ConditionList.Parse(setting.Conditions.Trim());
                    }
                    ParameterCollection conditions = new ParameterCollection();
                    // Формула отбора
                    Condition formula = null;
                    if (!string.IsNullOrEmpty(setting.Formula))
                    {
                        // The selection formula is shared by every value loaded for this setting,
                        // and its fields go into the collected list.
                        formula = ExpressionParser.Parse(setting.Formula.Trim());
                        formula.CollectFields(fields);
                    }
                    // Условие периода действия
                    if (!string.IsNullOrEmpty(setting.PeriodFormula))
                    {
                        // The period formula is passed with the start and end dates as the three
                        // arguments of an ExpertiseCommand, wrapped as a function condition on the
                        // query.
                        Condition periodFormula = ExpressionParser.Parse(setting.PeriodFormula.Trim());
                        Condition[] arguments = new Condition[3];
                        ParameterCollection periodCondition = new ParameterCollection();
                        periodCondition.Add(periodFormula);
                        arguments[0] = periodCondition;
                        arguments[1] = new ConstantCondition(startDate);
                        arguments[2] = new ConstantCondition(endDate);
                        conditions.Add(new FunctionCondition(new ExpertiseCommand(arguments)));
                    }
                    ExpertiseCommand command = new ExpertiseCommand(ConditionBuilder.Link(new ParamName(dictionary.Schema.CodeAttribute), keyName));
                    if (selection == SettingSelection.All)
                    {
                        foreach (Condition condition in extraConditions)
                        {
                            command.AddArgument(condition);
                        }
                    }
                    // With no period formula, the query gets null instead of an empty condition
                    // collection.
                    if (conditions.Count == 0)
                    {
                        conditions = null;
                    }
                    // Запрос записей справочника
                    DictionaryQuery query = new DictionaryQuery(dictionary.Table, conditions);
                    // The query reads under snapshot isolation, returns the key's Code and the
                    // schema's code attribute, and is ordered by the key's SortOrder with the flag
                    // true.
                    query.IsolationLevel = IsolationLevel.Snapshot;
                    query.Command = command;
                    query.AddField(new ConditionGroup(new Condition[] { keyName, DictionaryRecord.Code }));
                    query.AddOrder(new ConditionGroup(new Condition[] { keyName, DictionaryRecord.SortOrder }), true);
                    query.AddField(new ParamName(dictionary.Schema.CodeAttribute));

                    List<ClassificationValue> values = new List<ClassificationValue>();
                    using (QueryReader queryReader = new QueryReader(query))
                    {
                        using (IDataReader reader = queryReader.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                try
                                {
                                    // Each reader row becomes one value. The setting type and the
                                    // cumulative flag are copied into it, and its fields are added
                                    // to the shared list.
                                    ClassificationValue value = new ClassificationValue(reader, formula, setting.SettingType.GetValueOrDefault() == 1, setting.IsCumulative.GetValueOrDefault());
                                    fields.AddRange(value.Fields);
                                    values.Add(value);
                                }
                                catch (Exception ex)
                                {
                                    // A row that fails is logged with reader columns 3 and 4 and
                                    // the exception. The rethrow then stops the whole load, so no
                                    // partial result is returned.
                                    MonitorLogger.Log(string.Format("Произошла ошибка при чтении настроек записи справочника {0}|{1}:\r\n{2}", reader[3], reader[4], ex), "PlanFactCalculationHolder", LogLevel.Warning);
                                    throw;
                                }
                            }
                        }
                    }
                    // Dictionary.Add throws when the key is already present. Two selected settings
                    // that produce an equal trimmed target attribute key therefore stop the load.
                    result.Add(new ParamName(setting.TargetAttribute.Trim()), values);
                }
            }
            return result;
        }
    }
}
