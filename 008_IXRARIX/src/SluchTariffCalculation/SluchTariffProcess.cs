/*
 * Computes tariff items for one case (SCHET_SLUCH) in the "ExpertiseOneSluchProcess" process by
 * running resolvers compiled from criteria code. It queries active criteria groups of expertise
 * type 1 or 2 for IES.SCHET, loads every account field their conditions need, and keeps the groups
 * whose condition holds for the case's account. Each applicable code item's formula is compiled in
 * memory once per distinct text, through a static cache. The single IResolver type in the compiled
 * assembly is instantiated and kept if it is a tariff resolver. The resolvers then tell which case
 * fields to load, Calculate runs them into a list of tariff items that can optionally be logged,
 * and the list is handed to the output.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using System.Text;
using ConditionGroups;
using EntityModel;
using FieldConditions;
using GEst.Expression;
using IXRARIX.Entities;
using IXRARIX.Server.Expertise;
using LogicalOperators;
using Microsoft.CSharp;
using ProcessCore;
using SortSpecifications;
using RaldaVia.Common;

namespace SluchTariffCalculation
{
    internal partial class SluchTariffProcess : ProcessHandlerBase
    {
        /// <summary>
        /// Other process names, or a current entity that is not a SCHET_SLUCH, leave the output
        /// untouched.
        /// </summary>
        public override void ProcessSluch(Process process, ProcessOutput output)
        {
            if (process.ProcessName == "ExpertiseOneSluchProcess")
            {
                SCHET_SLUCH sluch = process.GetCurrentEntity() as SCHET_SLUCH;
                if (sluch != null)
                {
                    List<ResolverEntry> resolvers = new List<ResolverEntry>();
                    // The account's received date is loaded here because the item end dates are
                    // compared with it further on.
                    sluch.LoadFields(new PathSelector(new Path(SCHET_SLUCH.sipSchetZap, SCHET_ZAP.sipSchet, SCHET.siaReceivedDate)));
                    sluch.Reload(false, true, IsolationLevel.ReadUncommitted);
                    SCHET schet = sluch.sipSchetZap.sipSchet;
                    // выборка групп условий
                    EntityQuery o = new EntityQuery("IES.CRITERIA_GROUP");
                    o.BreakHierarchy = true;
                    ConditionGroup critFilter2 = new ConditionGroup();
                    // This Or group accepts expertise type 1 or 2; it is nested in critFilter2,
                    // which adds the active flag, the IES.SCHET entity and a nested condition on
                    // the code items' source.
                    ConditionGroup critFilter = new ConditionGroup(LogicalOperator.Or);
                    critFilter.Add(new BinaryCondition(new Path(CRITERIA_GROUP.sichExpertiseType), new DictionaryConstant(1, "IES.CRITERIA_GROUP", "ExpertiseType")));
                    critFilter.Add(new BinaryCondition(new Path(CRITERIA_GROUP.sichExpertiseType), new DictionaryConstant(2, "IES.CRITERIA_GROUP", "ExpertiseType")));
                    critFilter2.Add(critFilter);
                    critFilter2.Add(new BinaryCondition(new Path(CRITERIA_GROUP.siaIsActive), new ConstantValue(true)));
                    critFilter2.Add(new BinaryCondition(CRITERIA_GROUP.sipEntities, new ConstantValue(Common.EntityName2Int("IES.SCHET"))));
                    NestedQuery cACR = new NestedQuery();
                    cACR.SetPath(new Path(CRITERIA_GROUP.sicCriteriaItems));
                    cACR.SetEntityName("IES.CRITERIA_ITEM");
                    cACR.Condition = new BinaryCondition(new Path(new EntityReference("IES.CRITERIA_ITEM_CODE"), CRITERIA_ITEM_CODE.siaSource), new ConstantValue((ConstantValue)null), true);
                    critFilter2.Add(cACR);
                    o.Condition = critFilter2;
                    o.SetSelector(PathSelector.Create(true));

                    var critGroups = o.Execute();

                    // The paths of all group conditions are gathered first, so the account is
                    // loaded once with every field before any condition is evaluated.
                    PathSelector conditionSelector = new PathSelector();
                    foreach (CRITERIA_GROUP group in critGroups)
                    {
                        if (group.siaCondition != null)
                            group.siaCondition.CollectPaths(conditionSelector);
                    }

                    schet.LoadFields(conditionSelector);
                    schet.SaveVisitStackWithObject();

                    foreach (CRITERIA_GROUP group in critGroups)
                    {
                        // A group without a condition always applies; a condition result that is
                        // not a boolean makes the cast throw.
                        if (group.siaCondition == null || (bool)group.siaCondition.Evaluate(schet, null))
                        {
                            foreach (CRITERIA_ITEM item in group.sicCriteriaItems)
                            {
                                // Lexem items are skipped, and only CRITERIA_ITEM_CODE items are
                                // compiled, so items of any other type contribute nothing.
                                if (!(item is CRITERIA_ITEM_LEXEM))
                                {
                                    // Only an end date strictly earlier than the received date
                                    // excludes an item, so an item ending on the received date is
                                    // still used.
                                    if (item.siaDateEnd.IsNull || !(item.siaDateEnd.Value < schet.siaReceivedDate.Value))
                                    {
                                        if (item is CRITERIA_ITEM_CODE)
                                        {
                                            // A provider is created for every code item, even when
                                            // a cached compilation is reused, and the finally
                                            // block disposes it either way.
                                            CSharpCodeProvider provider = new CSharpCodeProvider();
                                            try
                                            {
                                                // базовые параметры компилятора
                                                var parameters = new CompilerParameters();
                                                // используемые сборки
                                                parameters.ReferencedAssemblies.Add(Location("IES.Server.dll"));
                                                parameters.ReferencedAssemblies.Add(Location("IES.Entities.dll"));
                                                parameters.ReferencedAssemblies.Add(Location("RaldaVia.Entities.dll"));
                                                parameters.ReferencedAssemblies.Add(Location("RaldaVia.Common.dll"));
                                                parameters.ReferencedAssemblies.Add(Location("RaldaVia.Expressions.dll"));
                                                // параметры компиляции 
                                                parameters.ReferencedAssemblies.Add("System.Xml.dll");
                                                parameters.ReferencedAssemblies.Add("System.dll");
                                                // The formula is built as an in-memory library with
                                                // debug information, so no file is written.
                                                parameters.GenerateInMemory = true;
                                                parameters.GenerateExecutable = false;
                                                parameters.IncludeDebugInformation = true;
                                                // компилируем код: каждый текст один раз, сборка используется для следующих случаев
                                                CompilerResults results;
                                                // The cache is static and shared by all instances,
                                                // hence the lock; the formula text is the key, so
                                                // items with identical text share one compilation.
                                                lock (compiledCriteria)
                                                {
                                                    if (!compiledCriteria.TryGetValue(((CRITERIA_ITEM_CODE)item).siaFormula, out results))
                                                    {
                                                        results = provider.CompileAssemblyFromSource(parameters,
                                                            ((CRITERIA_ITEM_CODE)item).siaFormula);
                                                        // Failed compilations are cached too, so a broken
                                                        // formula throws again each time without being
                                                        // recompiled.
                                                        compiledCriteria[((CRITERIA_ITEM_CODE)item).siaFormula] = results;
                                                    }
                                                }
                                                // Warnings alone do not throw; only errors are
                                                // counted and listed with their line and column.
                                                if (results.Errors.Count > 0)
                                                {
                                                    var builder = new StringBuilder();
                                                    var countErr = 0;
                                                    foreach (CompilerError error in results.Errors)
                                                    {
                                                        if (error.IsWarning)
                                                            continue;
                                                        countErr++;
                                                        builder.AppendLine(String.Format("Строка:{0}, позиция:{1}, ошибка:{2}",
                                                            error.Line, error.Column, error.ErrorText));
                                                    }

                                                    if (countErr > 0)
                                                        throw new Exception(String.Format("Ошибка компиляции. Ошибок {0}\r\n{1}",
                                                            countErr, builder.ToString()));
                                                }

                                                // получаем тип, созданный в коде
                                                var ctypes = results.CompiledAssembly.GetTypes();
                                                Type ctype = null;
                                                foreach (var cctype in ctypes)
                                                {
                                                    // GetInterface matches the interface by its simple
                                                    // name, and exactly one such type is required: none
                                                    // or two both throw.
                                                    if (cctype.GetInterface("IResolver") != null)
                                                    {
                                                        if (ctype == null)
                                                            ctype = cctype;
                                                        else
                                                            throw new Exception(
                                                                "Неопределенность в выборе типа создаваемого класса");
                                                    }
                                                }

                                                if (ctype == null)
                                                    throw new Exception("Типа создаваемого класса  не определен");

                                                // создаем из типа класса его экземпляр
                                                IResolver resolver = Activator.CreateInstance(ctype) as IResolver;
                                                // Resolvers of any other kind are dropped without an
                                                // error.
                                                if (resolver is TariffCheckBase || resolver is TariffValueGroupResolver)
                                                    resolvers.Add(new ResolverEntry(resolver, item));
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
                    }

                    // The fields each resolver needs, plus the case ID, amount and payment fields,
                    // are loaded and reloaded in one step before calculation.
                    PathSelector criteria = new PathSelector();
                    foreach (ResolverEntry entry in resolvers)
                        entry.Resolver.CollectPaths(criteria, schet);
                    criteria.Add(SCHET_SLUCH.siaIDCASE);
                    criteria.Add(SCHET_SLUCH.siaSUMV);
                    criteria.Add(SCHET_SLUCH.sichOPLATA);
                    sluch.LoadFields(criteria);
                    sluch.Reload(false, true, IsolationLevel.ReadUncommitted);
                    List<TariffItem> resolverTariffList = new List<TariffItem>();
                    Calculate(sluch, resolvers, resolverTariffList);
                    // ReleaseData runs only after Calculate has returned normally.
                    foreach (ResolverEntry entry in resolvers)
                        entry.Resolver.ReleaseData();

                    output.AddTariffItems(process, resolverTariffList);
                }
            }
        }

        /// <summary>
        /// Runs the resolvers in list order. For each one it appends the resolver's TariffItems
        /// and, when the returned result string is not null, an extra item that carries only that
        /// message. Any exception, logging included, is rethrown wrapped in one exception that
        /// holds the original as inner.
        /// </summary>
        private void Calculate(SCHET_SLUCH currentSluch, List<ResolverEntry> resolvers, List<TariffItem> tariffItems)
        {
            try
            {
                foreach (ResolverEntry entry in resolvers)
                {
                    if (entry.Resolver != null)
                    {
                        string result;
                        IResolver resolver = entry.Resolver;
                        if (resolver is TariffCheckBase)
                        {
                            resolver.GetReferenceResult(currentSluch, out result, null, null);
                            tariffItems.AddRange(((TariffCheckBase)resolver).TariffItems);
                            if (result != null)
                            {
                                TariffItem resultItem = new TariffItem();
                                resultItem.Message = result;
                                tariffItems.Add(resultItem);
                            }
                        }
                        else
                        {
                            // A resolver that is both kinds takes only the TariffCheckBase branch
                            // above.
                            TariffValueGroupResolver groupResolver = resolver as TariffValueGroupResolver;
                            if (groupResolver != null)
                            {
                                groupResolver.GetReferenceResult(currentSluch, out result, null, null);
                                tariffItems.AddRange(groupResolver.TariffItems);
                                if (result != null)
                                {
                                    TariffItem resultItem = new TariffItem();
                                    resultItem.Message = result;
                                    tariffItems.Add(resultItem);
                                }
                            }
                        }
                    }
                }

                if (TariffCalculatorLogEnabled.Value)
                {
                    // проверим наличие директории
                    string logPath = LogPath("CalculateLog");
                    // The log folder sits beside the executing assembly and is created on first
                    // use.
                    if (!System.IO.Directory.Exists(logPath))
                        System.IO.Directory.CreateDirectory(logPath);

                    StringBuilder log = new StringBuilder();
                    // Each case's block starts with an empty line, which separates cases appended
                    // to the same file.
                    log.Append("").AppendLine();
                    foreach (TariffItem tariffItem in tariffItems)
                    {
                        // One tab-separated line per item: code, name, tariff, count, sum,
                        // message.
                        log.AppendFormat("{0}\t{1}\t{2}\t{3}\t{4}\t{5}", tariffItem.Code, tariffItem.Name, tariffItem.Tariff, tariffItem.Count, tariffItem.Sum, tariffItem.Message).AppendLine();
                    }

                    // The file name carries only the current day, month and year, so all cases of
                    // a day are appended to one file.
                    System.IO.File.AppendAllText(System.IO.Path.Combine(logPath, string.Format("{0:dd-MM-yyyy}.Log", DateTime.Now,
                        currentSluch)), log.ToString());
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Ошибка в расчете случая!", ex);
            }
        }

        private string LogPath(string fileName)
        {
            return System.IO.Path.Combine(System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), fileName);
        }

        /// <summary>
        /// Compiled results stay for the life of the process; nothing in this class removes
        /// entries, so the cache grows by one per distinct formula text.
        /// </summary>
        private static readonly Dictionary<string, CompilerResults> compiledCriteria = new Dictionary<string, CompilerResults>();

        static SluchTariffProcess()
        {
            // The logging switch is obtained once per type through
            // Settings.AssertPropertyDefinition, with "0" as its default text.
            TariffCalculatorLogEnabled = Settings.AssertPropertyDefinition("OneSluchTariffCheckLogEnabled", "Логирование расчета справки о стоимости", "0");
        }

        /// <summary>
        /// Pairs a compiled resolver with the criteria item it was compiled from.
        /// </summary>
        private struct ResolverEntry
        {
            public IResolver Resolver;
            public CRITERIA_ITEM Criteria;

            public ResolverEntry(IResolver resolver, CRITERIA_ITEM criteria)
            {
                Resolver = resolver;
                Criteria = criteria;
            }
        }
    }
}
