/*
 * Runs the automated check of one account against a plan of rules. Each applicable rule's dated
 * criteria become resolvers, grouped by rule kind. Every resolver declares the columns it needs,
 * the account's case rows are loaded once, and they are evaluated in parallel through a shared
 * ResolverRunner that holds the account, the acts, a case lookup and thread-safe collections
 * filled by ProcessAct. Afterwards resolvers are finished, any collected error aborts the run, and
 * results, penalties, expertise folders and selections are saved. The method ends by writing a
 * medical request, new act or existing act id to the output.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using IXRARIX.Server.Expertise;
using Microsoft.CSharp;
using RaldaVia.Common;

namespace Billing2
{
    internal partial class AccountExpertiseProcessor : ExpertiseProcessorBase
    {
        /// <summary>
        /// forceNewAct is compared with the exact, case-sensitive text "true". Any other value,
        /// including null, creates a new act only when the account has none. startTime is the
        /// reference point for every elapsed time written to summaryLog and log.
        /// </summary>
        private void RunExpertise(MedicalActResultTypes.AccountEntity account, StringBuilder log, StringBuilder summaryLog, ExecutionPlan plan, DateTime startTime, Process process, ProcessOutput output, string forceNewAct)
        {
            // The runner is the state shared with ProcessAct during the parallel pass. Every field
            // it reads must be set before Parallel.ForEach starts, and the collections it writes
            // to are the concurrent ones assigned further down.
            ResolverRunner runner = new ResolverRunner();
            runner.Account = account;
            runner.Owner = this;
            runner.ForceNewAct = forceNewAct;

            summaryLog.AppendFormat("Вычитка всех фильтров: {0}", DateTime.Now - startTime);
            // The parent process name is read once here. It is used both to choose the
            // repeat-check branch near the end and to decide which id is written to the output.
            runner.ParentProcessName = (string)AppServices.ProcessLookup.GetValue(process, "ParentProcessName");
            // PrepareRules runs before the plan is enumerated, so the rules below are iterated
            // only after it has processed the plan for this account.
            PrepareRules(plan, account);

            List<string> expertiseCodes = new List<string>();
            runner.Groups = new SortedList<int, CaseGroup>();
            // CasesByKey stays null unless the account is an invoice or a correction of one. Any
            // consumer of the runner has to allow for a null lookup.
            runner.CasesByKey = null;

            InvoiceAccount invoice = null;
            if (account is InvoiceAccount)
                invoice = (InvoiceAccount)account;
            else if (account is CorrectionAccount)
                invoice = (InvoiceAccount)account.SourceAccount;

            if (invoice != null)
            {
                // The capacity is preset to the case count because exactly one entry is added per
                // case.
                runner.CasesByKey = new SortedList<string, CaseRecord>(invoice.Cases.Count);
                foreach (CaseRecord record in invoice.Cases)
                {
                    // The key is the policy number and the person key joined by an underscore,
                    // e.g. policy 123 and person 45 give "123_45". SortedList.Add throws on a
                    // duplicate key, so two cases for the same policy and person stop the run
                    // here.
                    runner.CasesByKey.Add(string.Format("{0}_{1}", Convert.ToString(record.Person.Policy.Number.Value), Convert.ToString(record.Person.Key.Value)), record);
                }
            }

            log.AppendFormat("{0} - {1}: ", Convert.ToString(account.Number.Value), Convert.ToString(account.Name.Value));
            log.Append(summaryLog);

            foreach (CaseRecord rule in plan)
            {
                // A rule with no condition always applies. Otherwise its condition is evaluated
                // against the account, and the result must unbox to bool.
                if (rule.Condition != null && !(bool)rule.Condition.Evaluate(account, null))
                    continue;

                // Criteria are sorted in place by their sort order before being added. Resolvers
                // therefore enter their group, and later run, in that order.
                rule.Criteria.Sort(new ExpertiseCommand(new Condition[] { ExpertiseCriterion.SortOrder }));
                foreach (ExpertiseCriterion criterion in rule.Criteria)
                {
                    // A criterion applies only when its date range covers the account's period.
                    // With a period of March, a criterion starting in April is skipped, and one
                    // that ended in February is skipped too. A null end date means the range is
                    // open-ended.
                    if (criterion.BeginDate.Value > account.PeriodDate.Value)
                        continue;
                    if (!criterion.EndDate.IsNull && criterion.EndDate.Value < account.PeriodDate.Value)
                        continue;

                    int kind = rule.Kind.Value;
                    // Rules of kind 5 share the group key 99. Because Groups is a SortedList, that
                    // group is enumerated after every group whose key is lower than 99. The group
                    // itself still records the real kind, 5.
                    int groupKey = kind == 5 ? 99 : kind;
                    CaseGroup group;
                    if (!runner.Groups.TryGetValue(groupKey, out group))
                    {
                        // A group is created on the first applicable criterion of its kind. Rules
                        // whose criteria are all out of date therefore leave no empty group
                        // behind.
                        group = new CaseGroup(new List<CriteriaEntry>(), kind);
                        runner.Groups.Add(groupKey, group);
                    }

                    if (criterion is LexemCriterion)
                    {
                        // A lexeme criterion gets a resolver restricted to rows whose account link
                        // equals this account.
                        LexemResolver lexemResolver = new LexemResolver((LexemCriterion)criterion, new FilterClause(new ConditionGroup(new Condition[] { Act.AccountLink, EntityColumns.Id }), new TypedParameter(account, null)), null);
                        group.Entries.Add(new CriteriaEntry(lexemResolver, criterion, rule.Target));
                    }
                    else
                    {
                        ScriptCriterion script = criterion as ScriptCriterion;
                        if (script != null)
                        {
                            // A script criterion's text is compiled as C# into an in-memory
                            // library on every run. It is compiled against the listed server
                            // assemblies plus System and System.Xml, so the script can only use
                            // types from those references.
                            using (CSharpCodeProvider provider = new CSharpCodeProvider())
                            {
                                CompilerParameters compilerParameters = new CompilerParameters();
                                compilerParameters.ReferencedAssemblies.Add(GetAssemblyPath("IES.Server.dll"));
                                compilerParameters.ReferencedAssemblies.Add(GetAssemblyPath("IES.Entities.dll"));
                                compilerParameters.ReferencedAssemblies.Add(GetAssemblyPath("RaldaVia.Entities.dll"));
                                compilerParameters.ReferencedAssemblies.Add(GetAssemblyPath("RaldaVia.Common.dll"));
                                compilerParameters.ReferencedAssemblies.Add(GetAssemblyPath("RaldaVia.Expressions.dll"));
                                compilerParameters.ReferencedAssemblies.Add("System.Xml.dll");
                                compilerParameters.ReferencedAssemblies.Add("System.dll");
                                compilerParameters.GenerateInMemory = true;
                                compilerParameters.GenerateExecutable = false;
                                compilerParameters.IncludeDebugInformation = true;

                                CompilerResults results = provider.CompileAssemblyFromSource(compilerParameters, Convert.ToString(script.ScriptText.Value));
                                // Warnings are ignored. Only real errors abort the run, and every
                                // error is reported with its line, column and message in a single
                                // exception.
                                if (results.Errors.Count > 0)
                                {
                                    StringBuilder errors = new StringBuilder();
                                    int errorCount = 0;
                                    foreach (CompilerError error in results.Errors)
                                    {
                                        if (!error.IsWarning)
                                        {
                                            errorCount++;
                                            errors.AppendLine(string.Format("Строка:{0}, позиция:{1}, ошибка:{2}", error.Line, error.Column, error.ErrorText));
                                        }
                                    }
                                    if (errorCount > 0)
                                        throw new Exception(string.Format("Ошибка компиляции. Ошибок {0}\r\n{1}", errorCount, errors.ToString()));
                                }

                                Type resolverType = null;
                                // The compiled assembly must hold exactly one type exposing an
                                // interface named IResolver. The lookup is by name. Zero such
                                // types and two or more such types each throw a distinct
                                // exception.
                                foreach (Type type in results.CompiledAssembly.GetTypes())
                                {
                                    if (type.GetInterface("IResolver") != null)
                                    {
                                        if (resolverType == null)
                                            resolverType = type;
                                        else
                                            throw new Exception("Неопределенность в выборе типа создаваемого класса");
                                    }
                                }
                                if (resolverType == null)
                                    throw new Exception("Тип создаваемого класса  не определен");

                                // The instance is created through its parameterless constructor.
                                // The resolver is added only if the created object actually casts
                                // to IResolver.
                                IResolver scriptResolver = Activator.CreateInstance(resolverType) as IResolver;
                                if (scriptResolver != null)
                                {
                                    group.Entries.Add(new CriteriaEntry(scriptResolver, criterion, rule.Target));
                                }
                            }
                        }
                    }
                }

                // For each kind-5 rule with a target expertise type, the type id is kept once as
                // text. The check does not depend on whether any of the rule's criteria passed the
                // date filter. These codes drive the folder creation below.
                if (rule.Kind.Value == 5 && rule.Target != null && !rule.Target.ExpertiseTypeId.IsNull
                    && !expertiseCodes.Contains(string.Format("{0}", rule.Target.ExpertiseTypeId.Value)))
                {
                    expertiseCodes.Add(string.Format("{0}", rule.Target.ExpertiseTypeId.Value));
                }
            }

            // An existing act keeps its number. Otherwise the next counter value is drawn under a
            // key built from the period, e.g. "<period>-IES.SCHET_ACT", so numbering restarts per
            // period.
            int actNumber = account.Act == null
                ? Counters.GetNextNumber("IES.SCHET_ACT", string.Format("{0}-{1}", account.PeriodKey, "IES.SCHET_ACT"))
                : account.Act.Number.Value;
            runner.ExistingAct = account.Act;
            runner.NewAct = null;
            // && binds tighter than ||, so a new act is made when forceNewAct is "true" or when
            // there is no existing act. The same condition decides later which act id is returned.
            if (forceNewAct != null && forceNewAct.Equals("true") || runner.ExistingAct == null)
            {
                // The new act starts with zero amounts, the chosen number and the current time. It
                // is attached to the account before the resolvers prepare, and so before any case
                // is evaluated.
                runner.NewAct = (DataSource)EntityFactory.CreateEntity(account.Context, "IES.SCHET_ACT", true);
                runner.NewAct.Amount.Value = decimal.Zero;
                runner.NewAct.PenaltyAmount.Value = decimal.Zero;
                runner.NewAct.Number.Value = actNumber;
                runner.NewAct.Date.Value = DateTime.Now;
                account.AttachAct(runner.NewAct);
            }

            bool hasCriteria = false;
            EntityQuery query = new EntityQuery("IES.SCHET_SLUCH");
            // This one column list is shared by every resolver's Prepare. Each resolver adds what
            // it needs, and the combined list drives the single case query.
            MessageList columns = new MessageList();
            System.Diagnostics.Stopwatch stopwatch = new System.Diagnostics.Stopwatch();
            log.AppendLine("");

            foreach (CaseGroup group in runner.Groups.Values)
            {
                foreach (CriteriaEntry entry in group.Entries)
                {
                    hasCriteria = true;
                    LexemCriterion lexem = entry.Criterion as LexemCriterion;
                    // Script criteria are always timed in the log. A lexeme criterion is timed
                    // only when its LogTime flag is set and true.
                    bool logTime = lexem == null || !lexem.LogTime.IsNull && lexem.LogTime.Value;

                    // The stopwatch is reset after each Prepare, so each logged time covers only
                    // that criterion's preparation.
                    stopwatch.Start();
                    entry.Resolver.Prepare(columns, account);
                    stopwatch.Stop();
                    if (logTime)
                        log.AppendFormat("\tКритерий \"{0}\": {1}", Convert.ToString(entry.Criterion.Name.Value), stopwatch.Elapsed);
                    stopwatch.Reset();
                }
            }

            // Penalties is created even when there are no criteria. The penalty step below can
            // then test its count without a null check.
            runner.Penalties = new ConcurrentDictionary<RecordFields, bool>();
            if (hasCriteria)
            {
                process.SetProgress(10, "Подготовка случаев для проведения МЭК");
                // These fixed fields and the two link paths are added on top of the resolvers'
                // columns, so they are always present in each loaded row.
                columns.Add(Act.Field1);
                columns.Add(Act.Field2);
                columns.Add(Act.Field3);
                columns.Add(Act.Field4);
                columns.Add(Act.Field5);
                columns.Add(Act.Field6);
                columns.Add(Act.Field7);
                columns.Add(Act.Field8);
                columns.Add(Act.Field9);
                columns.Include(new ConditionGroup(new Condition[] { Act.CasePath, CaseColumns.Link, ExpertiseRecord.CaseLink }));
                columns.Include(new ConditionGroup(new Condition[] { Act.AccountLink, EntityColumns.Id }));
                query.SetColumns(columns);
                // The query returns this account's case rows, read-only. FilterLoadedRow decides
                // row by row which loaded rows are kept.
                query.Filter = new FilterClause(new ConditionGroup(new Condition[] { Act.AccountLink, EntityColumns.Id }), new TypedParameter(account, null));
                query.ReadOnly = true;
                query.RowFilter = FilterLoadedRow;

                stopwatch.Start();
                ExecutionPlan cases = query.Execute(true);
                stopwatch.Stop();
                log.AppendFormat("Вычитка данных для экспертизы из счета: {0}     ({1} случаев)", stopwatch.Elapsed, cases.Count);
                stopwatch.Reset();
                process.SetProgress(20, "Подготовка завершена.");

                runner.SaveProcesses = new ConcurrentQueue<Process>();
                System.Diagnostics.Stopwatch totalWatch = new System.Diagnostics.Stopwatch();
                totalWatch.Start();
                // The progress counter receives the total case count so that ProcessAct can report
                // progress for each case.
                runner.Progress = new ProgressCounter(process, cases.Count);
                runner.Timings = new ConcurrentDictionary<Guid, TimeSpan>();
                // Only the first cached settings record is read. Its Enabled flag is copied onto
                // the runner before the parallel pass.
                InsuranceSource.Settings settings = ((RecordCacheBase<string, InsuranceSource.Settings>)CacheHolder.EmptyCast).GetValues()[0];
                runner.UseInsuranceSource = settings.Enabled.Value;
                runner.Errors = new ConcurrentQueue<string>();
                // Each case is handed to ProcessAct on a thread-pool thread. Data from parallel
                // calls is collected only through the runner's concurrent collections: save
                // processes, timings, errors and penalties.
                Parallel.ForEach<ActEntry>(cases, runner.ProcessAct);
                totalWatch.Stop();

                log.AppendLine("");
                foreach (CaseGroup group in runner.Groups.Values)
                {
                    foreach (CriteriaEntry entry in group.Entries)
                    {
                        log.AppendFormat("\tКритерий \"{0}\": ", Convert.ToString(entry.Criterion.Name.Value));
                        TimeSpan elapsed;
                        // A time is printed only if the parallel pass recorded one for that
                        // criterion's id. Otherwise the line ends after the criterion name.
                        if (runner.Timings.TryGetValue(entry.Criterion.Id.Value, out elapsed))
                        {
                            log.AppendFormat("{0}", elapsed);
                        }
                        // Finish is called on every resolver, in group order, before errors are
                        // checked. It therefore runs even when the run is about to fail.
                        entry.Resolver.Finish();
                    }
                }

                // All errors queued by the parallel pass are combined into one exception, each
                // followed by a blank line. Nothing is saved in that case.
                if (runner.Errors.Count > 0)
                {
                    StringBuilder errorText = new StringBuilder();
                    foreach (string key in runner.Errors)
                    {
                        errorText.AppendLine(key);
                        errorText.AppendLine("");
                    }
                    throw new Exception(errorText.ToString());
                }

                process.SetProgress(85, "Экспертиза проведена. Сохранение результатов");
                stopwatch.Start();
                // The account's own save process runs first. The save processes queued during the
                // parallel pass run after it.
                ProcessExecutor.Execute(account.GetSaveProcess());
                ProcessExecutor.ExecuteAll(runner.SaveProcesses.ToList(), false, null);
                stopwatch.Stop();
                log.AppendFormat("Сохранение результатов: {0}", stopwatch.Elapsed);
                stopwatch.Reset();
            }
            else
            {
                // With no applicable criteria at all, the account's previous expertise results are
                // cleared instead of evaluated.
                account.ClearExpertiseResults();
            }

            stopwatch.Start();
            if (runner.Penalties.Count > 0)
            {
                process.SetProgress(85, "Расчёт штрафов");
                MessageList included = new MessageList();
                // The paths used by every collected penalty column's condition and formula are
                // gathered under the act items' case link. They are loaded together with the
                // account so that evaluating them needs no further reads.
                MessageList casePaths = included.Branch(new ConditionGroup(new Condition[] { MedicalActResultTypes.AccountEntity.ActLink, DataSource.ItemsLink, ReportItem.CaseLink }));
                foreach (RecordFields penaltyFields in runner.Penalties.Keys)
                {
                    foreach (ColumnNames column in penaltyFields.Columns)
                    {
                        column.Condition.Expression.CollectPaths(casePaths);
                        column.Formula.Expression.CollectPaths(casePaths);
                    }
                }

                // The account is refreshed and reloaded with the act items, their cases, services
                // and expertise field columns before penalties are computed on them.
                account.Refresh(new MessageList());
                account.LoadPaths.Include(new ConditionGroup(new Condition[] { MedicalActResultTypes.AccountEntity.ActLink, DataSource.ItemsLink, ReportItem.SecondLink }));
                account.LoadPaths.Include(new ConditionGroup(new Condition[] { MedicalActResultTypes.AccountEntity.ActLink, DataSource.ItemsLink, ReportItem.ThirdLink }));
                account.LoadPaths.Include(new ConditionGroup(new Condition[] { MedicalActResultTypes.AccountEntity.ActLink, DataSource.ItemsLink, ReportItem.CaseLink, ActGroup.FirstLink }));
                account.LoadPaths.Include(new ConditionGroup(new Condition[] { MedicalActResultTypes.AccountEntity.ActLink, DataSource.ItemsLink, ReportItem.CaseLink, ActGroup.SecondLink }));
                account.LoadPaths.Include(new ConditionGroup(new Condition[] { MedicalActResultTypes.AccountEntity.ActLink, DataSource.ItemsLink, ReportItem.CaseLink, ActGroup.ThirdLink }));
                account.LoadPaths.Include(new ConditionGroup(new Condition[] { MedicalActResultTypes.AccountEntity.ActLink, DataSource.ItemsLink, ReportItem.ServicesLink, ServiceItem.ExpertiseLink, ExpertiseRecord.FieldsLink, RecordFields.FirstLink }));
                account.LoadPaths.Include(new ConditionGroup(new Condition[] { MedicalActResultTypes.AccountEntity.ActLink, DataSource.ItemsLink, ReportItem.ServicesLink, ServiceItem.ExpertiseLink, ExpertiseRecord.FieldsLink, RecordFields.SecondLink }));
                account.LoadPaths.Include(new ConditionGroup(new Condition[] { MedicalActResultTypes.AccountEntity.ActLink, DataSource.ItemsLink, ReportItem.ServicesLink, ServiceItem.ExpertiseLink, ExpertiseRecord.FieldsLink, RecordFields.ColumnsLink, ColumnNames.FirstLink }));
                account.LoadPaths.Include(new ConditionGroup(new Condition[] { MedicalActResultTypes.AccountEntity.ActLink, DataSource.ItemsLink, ReportItem.ServicesLink, ServiceItem.ExpertiseLink, ExpertiseRecord.FieldsLink, RecordFields.ColumnsLink, ColumnNames.SecondLink }));
                account.LoadPaths.Include(new ConditionGroup(new Condition[] { MedicalActResultTypes.AccountEntity.ActLink, DataSource.ItemsLink, ReportItem.ServicesLink, ServiceItem.ExpertiseLink, ExpertiseRecord.FieldsLink, RecordFields.ColumnsLink, ColumnNames.ThirdLink, ColumnKeys.KeyLink }));
                account.LoadPaths.Include(new ConditionGroup(new Condition[] { MedicalActResultTypes.AccountEntity.ActLink, DataSource.ItemsLink, ReportItem.ServicesLink, ServiceItem.ExpertiseLink, ExpertiseRecord.FieldsLink, RecordFields.ColumnsLink, ColumnNames.FourthLink, ColumnKeys.KeyLink }));
                account.LoadPaths.Merge(included);
                account.Load(true, true);

                Process penaltyProcess = new Process("BLANK_PROCESS");
                foreach (ReportItem item in account.Act.Items)
                {
                    // Only act items in state 6 are considered, and each receives at most one
                    // penalty.
                    if (item.State.IsNull || item.State.Value != 6)
                        continue;

                    bool found = false;
                    foreach (ServiceItem service in item.Services)
                    {
                        RecordFields expertiseFields = service.Expertise.Fields;
                        if (expertiseFields == null)
                            continue;

                        foreach (ColumnNames column in expertiseFields.Columns)
                        {
                            // The first column that passes these checks sets the item's penalty.
                            // It must have a penalty rate, begin on or before the case date, have
                            // a condition that is true for the case, and be of kind 4. Both loops
                            // then stop.
                            if (!expertiseFields.PenaltyRate.IsNull
                                && column.BeginDate.Value <= item.Case.Date.Value
                                && column.Condition.Expression != null
                                && (bool)column.Condition.Expression.Evaluate(item.Case, null)
                                && column.Kind.Value == 4)
                            {
                                // The calculated amount is scaled by the penalty rate. For
                                // example, a result of 1000 with rate 0.3 gives 300.
                                decimal penalty = PenaltyCalculator.Calculate(item.Case, column, item.Case.Date.Value);
                                penalty = penalty * expertiseFields.PenaltyRate.Value;
                                item.Penalty.Value = penalty;
                                // A fine is written only when a non-zero fine rate is set. It
                                // equals the case amount times that rate, e.g. 5000 × 0.1 gives
                                // 500.
                                if (!expertiseFields.FineRate.IsNull && expertiseFields.FineRate.Value != 0.00m)
                                {
                                    decimal fine = item.Case.Amount.Value * expertiseFields.FineRate.Value;
                                    item.Fine.Value = fine;
                                }
                                // Each item update is added to one combined process, so all
                                // penalties are saved by the single Execute call below.
                                penaltyProcess.Add(item.GetUpdateProcess());
                                found = true;
                                break;
                            }
                        }
                        if (found)
                            break;
                    }
                }

                process.SetProgress(90, "Расчёт штрафов завершён. Сохранение результатов");
                ProcessExecutor.Execute(penaltyProcess);
            }
            stopwatch.Stop();
            log.AppendFormat("Расчёт штрафов: {0}", stopwatch.Elapsed);
            stopwatch.Reset();

            if (expertiseCodes.Count > 0)
            {
                process.SetProgress(90, "Проверка папок медэкспертизы");
                Process folderProcess = new Process("BLANK_PROCESS");
                // Only active folders are loaded. A code counts as existing when any active folder
                // carries it as its expertise code.
                EntityQuery folderQuery = new EntityQuery("IES.MEDICAL_EXPERTISE_FOLDER") { Lightweight = true };
                folderQuery.SetColumns(new MessageList(CompareOperator.None));
                folderQuery.Filter = new FilterClause(ExpertiseFolder.ActiveColumn, new ConstantValue(true));
                ExecutionPlan folders = folderQuery.Load();

                foreach (string code in expertiseCodes)
                {
                    bool exists = false;
                    foreach (ExpertiseFolder folder in folders)
                    {
                        if (Convert.ToString(folder.ExpertiseCode.Value) == code)
                        {
                            exists = true;
                            break;
                        }
                    }
                    if (!exists)
                    {
                        // A missing code gets a new folder with status 9, named after the code.
                        // All inserts run together in one process.
                        ExpertiseFolder newFolder = (ExpertiseFolder)EntityFactory.NewEntity("IES.MEDICAL_EXPERTISE_FOLDER", true);
                        newFolder.FolderStatus.Value = 9;
                        newFolder.Name.Value = "Отбор по виду экспертизы (" + code + ")";
                        newFolder.IsSystem.Value = false;
                        newFolder.Sort.Value = 0;
                        newFolder.Manual.Value = false;
                        newFolder.ExpertiseCode.Value = code;
                        newFolder.ExpertiseType.Value = "Hospital";
                        folderProcess.Add(newFolder.GetInsertProcess());
                    }
                }

                process.SetProgress(91, "Проверка папок медэкспертизы. Создание недостающих");
                ProcessExecutor.Execute(folderProcess);
                stopwatch.Stop();
                log.AppendFormat("Проверка папок медэкспертизы: {0}", stopwatch.Elapsed);
                stopwatch.Reset();

                stopwatch.Start();
                process.SetProgress(91, "Создаём отборы по отобранным случаям");
                Hashtable parameters = new Hashtable();
                parameters.Add("SchetID", account.Id.Value);
                // After the folders exist, the stored procedure receives the account id as
                // SchetID.
                DbProcedures.Run("sp_GenerateMedicalExpertiseByMEK", parameters);
                process.SetProgress(98, "Создание отборов завершено");
                stopwatch.Stop();
                log.AppendFormat("Создание отборов счета: {0}", stopwatch.Elapsed);
                stopwatch.Reset();
            }

            MedicalAct medicalRequest = null;
            // This branch runs only when the parent process name contains "ReestrReMek". It makes
            // sure one fixed folder exists, looked up by name, and then calls a separate stored
            // procedure.
            if (AppServices.TextMatcher.Contains(runner.ParentProcessName, "ReestrReMek"))
            {
                process.SetProgress(90, "Проверка папок медэкспертизы");
                Process folderProcess = new Process("BLANK_PROCESS");
                EntityQuery folderQuery = new EntityQuery("IES.MEDICAL_EXPERTISE_FOLDER") { Lightweight = true };
                folderQuery.SetColumns(new MessageList(CompareOperator.None));
                folderQuery.Filter = new FilterClause(ExpertiseFolder.ActiveColumn, new ConstantValue(true));
                ExecutionPlan folders = folderQuery.Load();

                bool exists = false;
                foreach (ExpertiseFolder folder in folders)
                {
                    if (Convert.ToString(folder.Name.Value) == "Отоборы по повторному МЭК")
                    {
                        exists = true;
                        break;
                    }
                }
                if (!exists)
                {
                    ExpertiseFolder newFolder = (ExpertiseFolder)EntityFactory.NewEntity("IES.MEDICAL_EXPERTISE_FOLDER", true);
                    newFolder.FolderStatus.Value = 10;
                    newFolder.Name.Value = "Отоборы по повторному МЭК";
                    newFolder.IsSystem.Value = false;
                    newFolder.Sort.Value = 0;
                    newFolder.Manual.Value = false;
                    newFolder.ExpertiseCode.Value = "Отоборы по повторному МЭК";
                    newFolder.ExpertiseType.Value = "Hospital";
                    folderProcess.Add(newFolder.GetInsertProcess());
                }

                process.SetProgress(91, "Проверка папок медэкспертизы. Создание недостающих");
                ProcessExecutor.Execute(folderProcess);
                stopwatch.Stop();
                log.AppendFormat("Проверка папок медэкспертизы: {0}", stopwatch.Elapsed);
                stopwatch.Reset();

                stopwatch.Start();
                process.SetProgress(91, "Создаём отборы и заявки по случаям повторного МЭК (REMEK_ITEM)");
                Hashtable parameters = new Hashtable();
                parameters.Add("SchetID", account.Id.Value);
                // Unlike the earlier call, this procedure is built as a process with an output
                // reader, so its return value can be read back after execution.
                Process call = DbProcedures.CreateCall("sp_GenerateMedicalExpertiseByREMEK", null, parameters, new ProcedureCall.OutputReader[] { new ProcedureCall.OutputReader(ReadProcessRow) });
                // The return value is used only when it is a Guid. In that case the medical
                // request with that id is loaded and becomes the result written below.
                Guid? remekMedicalRequestID = DbProcedures.GetReturnValue(ProcessExecutor.Execute(call), call) as Guid?;
                if (remekMedicalRequestID.HasValue)
                    medicalRequest = (MedicalAct)EntityStore.GetById("IES.MEDICAL_REQUEST", remekMedicalRequestID.Value);

                process.SetProgress(98, "Создание отборов и заявок по случаем повторного МЭК завершено");
                stopwatch.Stop();
                log.AppendFormat("Создание отборов счета: {0}", stopwatch.Elapsed);
                stopwatch.Reset();
            }

            stopwatch.Start();
            // The account is recalculated in both branches, after penalties and folders are saved.
            AccountCalculator.Recalculate(account.Id.Value);
            stopwatch.Stop();
            log.AppendFormat("Перерасчет счета: {0}", stopwatch.Elapsed);
            stopwatch.Reset();

            // The resend uses the account id and the data id of the account's current act.
            HospitalQueryService.ResendService(account.Id.Value, account.Act.DataId.Value);

            log.AppendFormat("Проведение МЭК завершено: {0}  ({1})", DateTime.Now, DateTime.Now - startTime);
            // In the repeat-check case, the medical request id wins over any act id, but only when
            // the procedure returned one.
            if (AppServices.TextMatcher.Contains(runner.ParentProcessName, "ReestrReMek") && medicalRequest != null)
            {
                AppServices.ResponseWriter.WriteResult(output, process, medicalRequest.Id);
                return;
            }

            // This repeats the condition used when creating the act. NewAct is therefore the act
            // created earlier whenever this branch is taken.
            if (forceNewAct != null && forceNewAct.Equals("true") || runner.ExistingAct == null)
            {
                AppServices.ResponseWriter.WriteResult(output, process, runner.NewAct.Id);
                return;
            }

            // Otherwise the existing act, the one found on the account at the start, is returned.
            AppServices.ResponseWriter.WriteResult(output, process, runner.ExistingAct.Id);
        }
    }
}
