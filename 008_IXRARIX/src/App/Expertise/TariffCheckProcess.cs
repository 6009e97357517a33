/*
 * Runs the "ExpertiseOneSluchProcess" tariff check for one SCHET_SLUCH record, which is the
 * process object. It finds the active criteria groups for the parent SCHET and evaluates their
 * conditions. For each applicable code criterion it compiles the stored C# source into an
 * in-memory assembly (cached per source text) and creates that assembly's resolver. It then loads
 * the case attributes the resolvers ask for, runs the resolvers in order to collect TariffItem
 * rows, optionally appends them to a daily log file, disposes the resolvers and completes the
 * process with the collected items.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;

using Microsoft.CSharp;

using RaldaVia.Common;

using IXRARIX.Entities;
using IXRARIX.Server.Expertise;

namespace App.Expertise
{
    internal class TariffCheckProcess : ProcessCore.ProcessHandlerBase
    {
        /// <summary>
        /// Server switch, registered with default "0"; when AsBool() returns true,
        /// CalculateTAffResulMessage writes its result rows to a log file.
        /// </summary>
        private static readonly ServerParameter OneSluchTariffCheckLogEnabled;
        /// <summary>
        /// Process-wide cache keyed by the full source text of a code criterion, shared by all
        /// instances and threads and guarded by lock. Results with compile errors are cached too,
        /// so a broken text is not recompiled but throws again on every case that uses it.
        /// </summary>
        private static readonly Dictionary<string, CompilerResults> compiledCriteria = new Dictionary<string, CompilerResults>();

        static TariffCheckProcess()
        {
            OneSluchTariffCheckLogEnabled = ServerParameter.Register("OneSluchTariffCheckLogEnabled", "Логирование расчета справки о стоимости", "0");
        }

        /// <summary>
        /// Pairs a created resolver with the criteria item whose source produced it.
        /// </summary>
        internal struct ResolverEntry
        {
            public IResolver resolver;
            public CRITERIA_ITEM criteria;

            public ResolverEntry(IResolver resolver, CRITERIA_ITEM criteria)
            {
                this.resolver = resolver;
                this.criteria = criteria;
            }
        }

        /// <summary>
        /// Adds the one-case process name to the base list so that this handler is offered for it.
        /// </summary>
        public override List<ProcessModel.ProcessDescriptor> GetProcesses()
        {
            List<ProcessModel.ProcessDescriptor> result = base.GetProcesses();
            result.Add(new ProcessModel.ProcessDescriptor("ExpertiseOneSluchProcess", null));
            return result;
        }

        /// <summary>
        /// Only acts when the process name matches and the process object is a SCHET_SLUCH; any
        /// other input returns without completing the process.
        /// </summary>
        public override void ExecuteTariffCheck(RaldaVia.Common.Process activeProcess, ProcessOutput processOutput)
        {
            if (activeProcess.Name == "ExpertiseOneSluchProcess")
            {
                SCHET_SLUCH oneSluch = activeProcess.GetProcessObject() as SCHET_SLUCH;
                if (oneSluch != null)
                {
                    //создаём массив IResolver'ов для критериев
                    var expressionResolvers = new List<ResolverEntry>();

                    //подгружаем объект SCHET
                    oneSluch.Load(new AttributeList(new GEst.Expression.Path(new ExpressionCore.PathSegment[] { SCHET_SLUCH.sipSchetZap, SCHET_ZAP.sipSchet, SCHET.siaReceivedDate })));
                    // The same Load-then-Save(false, true, ReadUncommitted) pair is repeated after
                    // the second load below.
                    oneSluch.Save(false, true, System.Data.IsolationLevel.ReadUncommitted);

                    SCHET schet = oneSluch.sipSchetZap.sipSchet;

                    //подгружаем активные группы критериев для счёта
                    var groupQuery = new QueryModel.EntityQuery("IES.CRITERIA_GROUP");
                    // Distinct is set because the subquery condition on criteria items can match
                    // one group several times.
                    groupQuery.Distinct = true;

                    var conditions = new ConditionGroup();
                    // An OR group, so a criteria group qualifies with either ExpertiseType enum
                    // value 1 or 2; the other conditions are ANDed with it.
                    var expertiseTypeConditions = new ConditionGroup(GEst.Expression.ConditionType.Or);
                    expertiseTypeConditions.Add(new FilterModel.FilterCondition(new GEst.Expression.Path(CRITERIA_GROUP.sichExpertiseType), new EnumValue(1, "IES.CRITERIA_GROUP", "ExpertiseType")));
                    expertiseTypeConditions.Add(new FilterModel.FilterCondition(new GEst.Expression.Path(CRITERIA_GROUP.sichExpertiseType), new EnumValue(2, "IES.CRITERIA_GROUP", "ExpertiseType")));
                    conditions.Add(expertiseTypeConditions);
                    conditions.Add(new FilterModel.FilterCondition(new GEst.Expression.Path(CRITERIA_GROUP.siaIsActive), new ValueModel.ConstantValue(true)));
                    // Keeps only groups whose entity list contains the id of the IES.SCHET entity
                    // class.
                    conditions.Add(new FilterModel.FilterCondition(CRITERIA_GROUP.sipEntities, new ValueModel.ConstantValue(EntityClass.Find("IES.SCHET").Id)));

                    // Subquery over each group's criteria items, filtered on the Source attribute
                    // of CRITERIA_ITEM_CODE compared with null; it is added to the group filter as
                    // one more condition.
                    var criteriaItemsQuery = new DeathInfoQuery();
                    criteriaItemsQuery.Path = new GEst.Expression.Path(CRITERIA_GROUP.sicCriteriaItems);
                    criteriaItemsQuery.ClassName = "IES.CRITERIA_ITEM";
                    criteriaItemsQuery.Filter = new FilterModel.FilterCondition(new GEst.Expression.Path(new ExpressionCore.PathSegment[] { new EntityTypeLookup.EntityReference("IES.CRITERIA_ITEM_CODE"), CRITERIA_ITEM_CODE.siaSource }), new ValueModel.ConstantValue((ValueModel.ConstantValue)null), true);
                    conditions.Add(criteriaItemsQuery);

                    groupQuery.Filter = conditions;
                    groupQuery.SetConnection(ServerConnection.GetCurrent(true));
                    QueryResult criteriaGroups = groupQuery.Execute();

                    //собираем атрибуты счёта, необходимые для проверки условий групп
                    AttributeList schetAttributes = new AttributeList();
                    // Collects every attribute used by any group condition, so the SCHET is loaded
                    // once with all of them before any condition is evaluated.
                    foreach (CRITERIA_GROUP group in criteriaGroups)
                    {
                        if (group.Condition != null)
                            group.Condition.CollectAttributes(schetAttributes);
                    }
                    schet.Load(schetAttributes);
                    schet.Refresh();

                    //создаём все применяемые в случае резолверы
                    foreach (CRITERIA_GROUP group in criteriaGroups)
                    {
                        // A group with no condition always applies; otherwise its condition is
                        // evaluated against the loaded SCHET and the result is cast to bool.
                        if (group.Condition == null || (bool)group.Condition.Evaluate(schet, null))
                        {
                            foreach (CRITERIA_ITEM item in group.sicCriteriaItems)
                            {
                                // Lexem items are skipped. ExcludedCodes is a case-insensitive
                                // substring test on the SCHET code: with ExcludedCodes "A1;B2" and
                                // code "b2" the item is skipped, and a code "A" is skipped as well
                                // because "A1" contains it.
                                if (!(item is CRITERIA_ITEM_LEXEM) && (string.IsNullOrEmpty(item.ExcludedCodes) || !item.ExcludedCodes.ToUpper().Contains(schet.Code.ToUpper())))
                                {
                                    if (item is CRITERIA_ITEM_CODE)
                                    {
                                        // A provider is created for every code item, even when the
                                        // cache already holds the result, and it is disposed in
                                        // the finally block.
                                        CSharpCodeProvider provider = new CSharpCodeProvider();
                                        try
                                        {
                                            CompilerParameters parms = new CompilerParameters();
                                            // The compiled criterion code can reference types from
                                            // these assemblies, loaded from the directory of the
                                            // executing assembly, plus System and System.Xml.
                                            parms.ReferencedAssemblies.Add(GetStringPatch("IES.Server.dll"));
                                            parms.ReferencedAssemblies.Add(GetStringPatch("IES.Entities.dll"));
                                            parms.ReferencedAssemblies.Add(GetStringPatch("RaldaVia.Entities.dll"));
                                            parms.ReferencedAssemblies.Add(GetStringPatch("RaldaVia.Common.dll"));
                                            parms.ReferencedAssemblies.Add(GetStringPatch("RaldaVia.Expressions.dll"));
                                            parms.ReferencedAssemblies.Add("System.Xml.dll");
                                            parms.ReferencedAssemblies.Add("System.dll");

                                            // Built as an in-memory library with debug
                                            // information; nothing is written as an executable.
                                            parms.GenerateInMemory = true;
                                            parms.GenerateExecutable = false;
                                            parms.IncludeDebugInformation = true;

                                            //каждый текст компилируется один раз, сборка используется для следующих случаев
                                            CompilerResults results;
                                            // The check and the insert happen under one lock, so
                                            // concurrent cases with the same text compile it only
                                            // once.
                                            lock (compiledCriteria)
                                            {
                                                if (!compiledCriteria.TryGetValue((item as CRITERIA_ITEM_CODE).siaClassCode, out results))
                                                {
                                                    results = provider.CompileAssemblyFromSource(parms, (item as CRITERIA_ITEM_CODE).siaClassCode);
                                                    compiledCriteria[(item as CRITERIA_ITEM_CODE).siaClassCode] = results;
                                                }
                                            }

                                            // Warnings alone do not stop the build. For example, 2
                                            // warnings and 1 error produce an exception that
                                            // reports 1 error, while 2 warnings and no errors let
                                            // execution continue.
                                            if (results.Errors.Count > 0)
                                            {
                                                StringBuilder sb = new StringBuilder();
                                                int errors_count = 0;
                                                foreach (CompilerError CompErr in results.Errors)
                                                {
                                                    if (!CompErr.IsWarning)
                                                    {
                                                        errors_count++;
                                                        sb.Append($"Строка:{CompErr.Line}, позиция:{CompErr.Column}, ошибка:{CompErr.ErrorText}");
                                                    }
                                                }
                                                //объявляем исключение, если ошибки присутствуют
                                                if (errors_count > 0)
                                                    throw new Exception($"Ошибка компиляции. Ошибок {errors_count}\r\n{sb}");
                                            }

                                            // Exactly one type in the assembly must expose an
                                            // interface named IResolver. GetInterface matches on
                                            // that simple name; no match throws, and a second
                                            // match throws at once.
                                            Type[] resolverClassTypes = results.CompiledAssembly.GetTypes();

                                            //ищем первый класс в сборке, в котором реализован интерфейс IResolver
                                            Type resolverClassType = null;
                                            foreach (var classType in resolverClassTypes)
                                                if (classType.GetInterface(nameof(IResolver)) != null)
                                                {
                                                    if (resolverClassType == null)
                                                        resolverClassType = classType;
                                                    else
                                                        throw new Exception("Неопределенность в выборе типа создаваемого класса");
                                                }

                                            if (resolverClassType == null)
                                                throw new Exception("Типа создаваемого класса  не определен");

                                            // Activator needs a public parameterless constructor.
                                            // A type implementing IResolver that is not a
                                            // TariffCheckBase or TariffValueGroupResolver is
                                            // created but not kept.
                                            IResolver expressionResolver = Activator.CreateInstance(resolverClassType) as IResolver;

                                            if (expressionResolver != null)
                                            {
                                                if (expressionResolver is TariffCheckBase || expressionResolver is TariffValueGroupResolver)
                                                    expressionResolvers.Add(new ResolverEntry(expressionResolver, item));
                                            }
                                        }
                                        finally
                                        {
                                            provider.Dispose();
                                        }
                                    }
                                }
                            }
                        }
                    }

                    //собираем атрибуты, необходимые резолверам расчёта тарифа
                    AttributeList sluchAttributes = new AttributeList();
                    // Each resolver adds the SCHET_SLUCH attributes it needs, given the SCHET,
                    // into one shared list.
                    foreach (ResolverEntry resolver in expressionResolvers)
                        resolver.resolver.GetRequerementClasses(sluchAttributes, schet);

                    // These three case fields are always loaded, whatever the resolvers requested.
                    sluchAttributes.Add(SCHET_SLUCH.siaIDCASE);
                    sluchAttributes.Add(SCHET_SLUCH.siaSUMV);
                    sluchAttributes.Add(SCHET_SLUCH.sichOPLATA);

                    //загружаем всё что попросили резолверы
                    oneSluch.Load(sluchAttributes);
                    oneSluch.Save(false, true, System.Data.IsolationLevel.ReadUncommitted);

                    var tariffItems = new List<IXRARIX.Entities.TariffItem>();

                    // Results are appended in resolver order, which follows group order and then
                    // item order within each group.
                    CalculateTAffResulMessage(oneSluch, expressionResolvers, tariffItems);

                    // Resolvers are disposed only after the calculation, since their tariffItems
                    // are read during it.
                    foreach (ResolverEntry resolver in expressionResolvers)
                        resolver.resolver.Dispose();

                    processOutput.CompleteProcess(activeProcess, tariffItems);
                }
            }
        }

        /// <summary>
        /// For each resolver it calls Resolve, adds the resolver's tariffItems, then adds one extra
        /// row whose Name is the returned message when that message is not null. Any exception,
        /// including a logging failure, is rethrown wrapped with the original as InnerException.
        /// </summary>
        void CalculateTAffResulMessage(SCHET_SLUCH schet_sluch, List<ResolverEntry> expressionResolvers, List<IXRARIX.Entities.TariffItem> ResultTariffItems)
        {
            try
            {
                foreach (ResolverEntry resolver in expressionResolvers)
                {
                    if (resolver.resolver != null)
                    {
                        string Message;
                        IResolver r = resolver.resolver;
                        // Both branches do the same work. The type test picks which class's
                        // tariffItems member is read after Resolve.
                        if (r is TariffCheckBase)
                        {
                            r.Resolve(schet_sluch, out Message, null, null);
                            ResultTariffItems.AddRange(((TariffCheckBase)r).tariffItems);

                            if (Message != null)
                                ResultTariffItems.Add(new IXRARIX.Entities.TariffItem { Name = Message });
                        }
                        else
                        {
                            TariffValueGroupResolver groupResolver = r as TariffValueGroupResolver;
                            if (groupResolver != null)
                            {
                                groupResolver.Resolve(schet_sluch, out Message, null, null);
                                ResultTariffItems.AddRange(groupResolver.tariffItems);

                                if (Message != null)
                                    ResultTariffItems.Add(new IXRARIX.Entities.TariffItem { Name = Message });
                            }
                        }
                    }
                }

                if (OneSluchTariffCheckLogEnabled.AsBool())
                {
                    // The log folder is CalculateLog next to the executing assembly and is created
                    // when it does not exist.
                    string path = Assembly.GetExecutingAssembly().Location;
                    path = Path.Combine(Path.GetDirectoryName(path), "CalculateLog");
                    if (!Directory.Exists(path))
                        Directory.CreateDirectory(path);

                    // Tab-separated rows with a header line. The header is repeated for each case
                    // appended to the same file.
                    StringBuilder builder = new StringBuilder();
                    builder.AppendLine("Тип\tНаименование\tЗначение\tОкругление\tТекущее значение\tОписание");
                    foreach (IXRARIX.Entities.TariffItem ti in ResultTariffItems)
                        builder.AppendLine($"{ti.Type}\t{ti.Name}\t{ti.Value}\t{ti.Rounding}\t{ti.CurrentValue}\t{ti.Description}");

                    // One file per local calendar day, named day-month-year, for example
                    // 05-03-2024.Log; every case run that day appends to it.
                    File.AppendAllText(Path.Combine(path, $"{DateTime.Now.ToString("dd-MM-yyyy")}.Log"), builder.ToString());
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Ошибка в расчете случая!", ex);
            }
        }

        /// <summary>
        /// Turns a bare file name into a full path in the directory of the executing assembly, used
        /// for the compiler's referenced assemblies.
        /// </summary>
        string GetStringPatch(string _name)
        {
            return Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), _name);
        }
    }
}
