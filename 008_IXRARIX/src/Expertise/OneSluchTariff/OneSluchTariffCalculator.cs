/*
 * Calculates the cost report for one case of an invoice when the process template is
 * "ExpertiseOneSluchProcess". It selects active criteria groups for invoices and keeps those whose
 * condition holds for the case's owning invoice. The source text of each code criterion is
 * compiled into an in-memory assembly, and the single IResolver type inside it is instantiated.
 * Resolvers of the two tariff kinds add the columns the case must load. addStList then runs them
 * against the case and collects TariffItem rows, optionally writing them to a tab-separated log.
 * Compiled results live in a static dictionary shared by all calls and guarded by a lock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using RaldaVia.Entities;
using RaldaVia.SDProcessing;
using RaldaVia.Expressions;
using IXRARIX.Entities;
using RaldaVia.Common;
using IXRARIX.Server;
using IXRARIX.Server.Criteries;
using IXRARIX.Server.Expertise;
using System.IO;
using Microsoft.CSharp;
using System.Reflection;
using System.CodeDom.Compiler;
using System.CodeDom;
using Lexems;
using ValidationCore;
using Path = GEst.Expression.Path;
namespace Expertise.OneSluchTariff
{
    /// <summary>
    /// Process handler derived from ProcessBase. Its only state is static: the compilation cache
    /// and the log flag, both shared by every instance.
    /// </summary>
    class OneSluchTariffCalculator : ProcessBase
    {
        /// <summary>
        /// Returns without output unless the template name matches exactly and the entity is a
        /// SCHET_SLUCH; any other entity makes the as-cast yield null.
        /// </summary>
        public override void CalculateTariff(Process processData, ProcessOutput output)
        {
            if (processData.TemplateProcess == "ExpertiseOneSluchProcess")
            {
                SCHET_SLUCH slucSch = processData.Entity as SCHET_SLUCH;
                if (slucSch != null)
                {
                    List<ResolverEntry> resolvers = new List<ResolverEntry>();
                    // The column path from the case through SCHET_ZAP to the invoice's received
                    // date is attached before saving, so the owner invoice can be fetched right
                    // after.
                    ObjectSpace.SetColumns(slucSch, new ColumnSet(new Path(SCHET_SLUCH.sipSchetZap, SCHET_ZAP.sipSchet, SCHET.siaReceivedDate)));
                    ObjectSpace.Save(slucSch, false);
                    SCHET schet = ObjectSpace.GetOwnerEntity(slucSch);

                    #region Поиск критериев для расчета
                    // Selects groups whose ExpertiseType is 1 or 2, that are active, whose
                    // Entities value is the type id of IES.SCHET, and that satisfy the joined
                    // criteria-item condition below.
                    EntityQuery si = new EntityQuery("IES.CRITERIA_GROUP");
                    si.AddWayByAnd = true;
                    ConditionGroup where = new ConditionGroup();
                    ConditionGroup or = new ConditionGroup(ComparisonKind.Or);
                    or.Add(new FieldCondition(new Path(CRITERIA_GROUP.sichExpertiseType), new expr(1, "IES.CRITERIA_GROUP", "ExpertiseType")));
                    or.Add(new FieldCondition(new Path(CRITERIA_GROUP.sichExpertiseType), new expr(2, "IES.CRITERIA_GROUP", "ExpertiseType")));
                    where.Add(or);
                    where.Add(new FieldCondition(new Path(CRITERIA_GROUP.siaIsActive), new ConstantValue(true)));
                    where.Add(new FieldCondition(CRITERIA_GROUP.sipEntities, new ConstantValue(ObjectSpace.GetTypeId("IES.SCHET"))));
                    // Joins each group's criteria items as IES.CRITERIA_ITEM and compares
                    // CRITERIA_ITEM_CODE's Source with null; the effect of the final true argument
                    // belongs to FieldCondition.
                    FrzlMessageQuery or2 = new FrzlMessageQuery();
                    or2.Join(new Path(CRITERIA_GROUP.sicCriteriaItems), "IES.CRITERIA_ITEM");
                    or2.WhereExpression = new FieldCondition(new Path(new EntityPathSegment("IES.CRITERIA_ITEM_CODE"), CRITERIA_ITEM_CODE.siaSource), new ConstantValue(null), true);
                    where.Add(or2);
                    si.WhereExpression = where;
                    ICollection<CalcContext> criteriaGroups = ObjectSpace.ObjectContextQuery(si, null);
                    #endregion

                    #region Загрузка атрибутов счета для условий групп
                    // First pass: every invoice column named by any group's condition goes into
                    // one ColumnSet, so the invoice is loaded once before the second pass
                    // evaluates the conditions. Groups with a null condition add nothing.
                    ColumnSet schetColumns = new ColumnSet();
                    foreach (CalcContext cont in criteriaGroups)
                    {
                        CRITERIA_GROUP criteriaGoup = (CRITERIA_GROUP)cont;
                        if (ObjectSpace.GetPropertyValue(criteriaGoup, CRITERIA_GROUP.spEntities) != null)
                        {
                            ConditionResolver.AddConditionColumns(ObjectSpace.GetPropertyValue(criteriaGoup, CRITERIA_GROUP.spEntities), schetColumns);
                        }
                    }
                    ObjectSpace.SetColumns(schet, schetColumns);
                    ObjectSpace.Load(schet);
                    #endregion

                    #region Подготовка ресолверов критериев
                    foreach (CalcContext cont in criteriaGroups)
                    {
                        CRITERIA_GROUP criteriaGoup = (CRITERIA_GROUP)cont;
                        // A group without a condition always applies. Otherwise its SQL condition
                        // is resolved against the loaded invoice and unboxed to bool, which throws
                        // if the result is null or not a bool.
                        if (ObjectSpace.GetPropertyValue(criteriaGoup, CRITERIA_GROUP.spEntities) == null || ((bool)(ConditionResolver.ResolveSqlCondition(ObjectSpace.GetPropertyValue(criteriaGoup, CRITERIA_GROUP.spEntities), schet, null))))
                        {
                            //криетрии самой группы
                            IEnumerable<CalcContext> criterias = ObjectSpace.GetObjectContext(ObjectSpace.GetPropertyStringValue(cont, CRITERIA_GROUP.siaCriteriaItems));
                            // The foreach casts each item to CRITERIA_ITEM. Lexem items are
                            // skipped, as are items whose type code passes TariffUtils.CheckMyType
                            // against the invoice's data type; only CRITERIA_ITEM_CODE items go on
                            // to compilation.
                            foreach (CRITERIA_ITEM criteria in criterias)
                            {
                                //лексемы пропустим
                                if ((criteria is CRITERIA_ITEM_LEXEM))
                                    continue;
                                else if (ObjectSpace.GetPropertyValue(criteria, CRITERIA_ITEM.spType) != null && TariffUtils.CheckMyType(ObjectSpace.TypeByCode((string)ObjectSpace.GetPropertyValue(criteria, CRITERIA_ITEM.spType))
                                    , ObjectSpace.TypeByCode((string)ObjectSpace.GetPropertyValue(schet, SCHET.siaDataType))))
                                    continue;
                                if ((criteria is CRITERIA_ITEM_CODE))
                                {
                                    //компиляция и создание объекта
                                    using (CSharpCodeProvider cc = new CSharpCodeProvider())
                                    {
                                        //компиляция
                                        List<string> lines = new List<string>();
                                        // Each line of the criterion source is trimmed of spaces
                                        // and tabs, and lines left empty are dropped.
                                        using (StringReader sr = new StringReader(((CRITERIA_ITEM_CODE)criteria).Content))
                                        {
                                            string line;
                                            while ((line = sr.ReadLine()) != null)
                                            {
                                                line = line.Trim(new char[] { ' ', '\t' });
                                                if (line != string.Empty)
                                                {
                                                    lines.Add(line);
                                                }
                                            }
                                        }
                                        // The compiled code can reference only this calculator's
                                        // assembly, IES.Entities, RaldaVia.Entities,
                                        // RaldaVia.Common, the assembly holding EntityQuery,
                                        // System.Xml and System. GenerateInMemory loads the result
                                        // into the running process instead of keeping an output
                                        // file.
                                        CompilerParameters pars = new CompilerParameters();
                                        pars.ReferencedAssemblies.Add(Assembly.GetAssembly(this.GetType()).Location);
                                        pars.ReferencedAssemblies.Add(Assembly.Load("IES.Entities").Location);
                                        pars.ReferencedAssemblies.Add(Assembly.Load("RaldaVia.Entities").Location);
                                        pars.ReferencedAssemblies.Add(Assembly.Load("RaldaVia.Common").Location);
                                        pars.ReferencedAssemblies.Add(Assembly.GetAssembly(typeof(EntityQuery)).Location);
                                        pars.ReferencedAssemblies.Add("System.Xml.dll");
                                        pars.ReferencedAssemblies.Add("System.dll");
                                        pars.IncludeDebugInformation = true;
                                        pars.GenerateExecutable = false;
                                        pars.GenerateInMemory = true;
                                        // Each distinct code criterion source is compiled into its
                                        // own in-memory assembly once per process and the result is
                                        // reused for later cases.
                                        CompilerResults cr;
                                        // The lock serialises lookup and compilation, so two
                                        // threads with the same source compile it once. Failed
                                        // results are cached as well, so the same source throws
                                        // again on later calls without being recompiled, and
                                        // loaded assemblies stay for the life of the process.
                                        lock (compiledCriteriaCache)
                                        {
                                            if (!compiledCriteriaCache.TryGetValue(((CRITERIA_ITEM_CODE)criteria).Content, out cr))
                                            {
                                                cr = cc.CompileAssemblyFromSource(pars, ((CRITERIA_ITEM_CODE)criteria).Content);
                                                compiledCriteriaCache[((CRITERIA_ITEM_CODE)criteria).Content] = cr;
                                            }
                                        }
                                        // Warnings alone never throw; only non-warning errors are
                                        // counted. For example, two warnings and one error give p
                                        // = 1 and a message listing one line with its row, column
                                        // and text.
                                        if (cr.Errors.Count > 0)
                                        {
                                            StringBuilder sb = new StringBuilder();
                                            int p = 0;
                                            foreach (CompilerError error in cr.Errors)
                                            {
                                                if (!error.IsWarning)
                                                {
                                                    p++;
                                                    sb.AppendLine(string.Format("Строка:{0}, позиция:{1}, ошибка:{2}", error.Line, error.Column, error.ErrorText));
                                                }
                                            }
                                            if (p > 0)
                                                throw new Exception(string.Format("Ошибка компиляции. Ошибок {0}\r\n{1}", p, sb.ToString()));
                                        }
                                        //получаем класс, реализующий IResolver
                                        var asm = cr.CompiledAssembly;
                                        // Exactly one type in the assembly must implement
                                        // IResolver, matched by the interface's simple name. A
                                        // second match throws an ambiguity exception, and no match
                                        // throws after the loop.
                                        var tp2 = asm.GetTypes();
                                        Type resolverClass = null;
                                        foreach (var tp in tp2)
                                        {
                                            if (tp.GetInterface(typeof(IXRARIX.Server.Expertise.IResolver).Name) != null)
                                            {
                                                if (resolverClass == null)//Класс еще не определился 
                                                {
                                                    resolverClass = tp;
                                                }
                                                else
                                                {
                                                    throw new Exception("Неопределенность в выборе типа создаваемого класса");
                                                }
                                            }
                                        }
                                        if (resolverClass == null)
                                            throw new Exception("Типа создаваемого класса  не определен");

                                        // Activator needs a public parameterless constructor. An
                                        // instance that is not an IResolver, or that is neither
                                        // TariffCheckBase nor TariffValueGroupResolver, is dropped
                                        // without an error.
                                        var resolver = Activator.CreateInstance(resolverClass) as IResolver;
                                        if (resolver != null)
                                        {
                                            if (resolver is TariffCheckBase || resolver is TariffValueGroupResolver)
                                            {
                                                ResolverEntry tRes = new ResolverEntry(resolver, criteria);
                                                resolvers.Add(tRes);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    #endregion

                    #region Создаем для выборки случаев, которые рассматриваются при помощи критериев, итоговый набор условий 
                    // Each resolver adds the case columns its tariff criteria need, in the context
                    // of the invoice, to one shared ColumnSet, so the case is loaded once for all
                    // of them.
                    ColumnSet total_sg = new ColumnSet();
                    foreach (var resolver in resolvers)
                    {
                        ConditionUtils.AddTariffCriteriaCondition(resolver.resolver, total_sg, schet);
                    }
                    #endregion

                    // The case identifier, sum and payment field are added alongside the criteria
                    // columns before the case is saved and handed to the resolvers.
                    ObjectSpace.SetAttributes(total_sg, SCHET_SLUCH.siaIDCASE, SCHET_SLUCH.siaSUMV, SCHET_SLUCH.sichOPLATA);
                    ObjectSpace.SetColumns(slucSch, total_sg);
                    ObjectSpace.Save(slucSch, false);
                    //сформируем справки о стоимости и сохраним их в output
                    List<TariffItem> list = new List<TariffItem>();
                    addStList(slucSch, resolvers, list);
                    // Clearing each resolver's tariff state comes after addStList has read that
                    // state into list through GetTariffCheckData and GetTariffGroupData.
                    if (resolvers.Count>0)
                    {
                        foreach (var resolver in resolvers)
                        {
                            MedicalCareExpert.ClearTariffForResolver(resolver.resolver);
                        }
                    }
                    // The list is passed to output even when no resolver was found and it is
                    // empty.
                    output.AddOutput(processData, list);
                }
            }
        }

        /// <summary>
        /// Runs the resolvers in the order they were built and appends each one's rows to list. Any
        /// exception, including one from writing the log, is rethrown wrapped with the original as
        /// inner exception.
        /// </summary>
        private void addStList(SCHET_SLUCH slucSch, List<ResolverEntry> resolvers, List<TariffItem> list)
        {
            try
            {
                foreach (ResolverEntry resolver in resolvers)
                {
                    if (resolver.resolver != null)
                    {
                        string message;
                        IResolver storedResolver = resolver.resolver;
                        // For each resolver the data rows come first, then an extra row carrying
                        // the message if ResolveSql returned a non-null one. Each branch reads its
                        // data through the matching MedicalCareExpert method for that resolver
                        // kind.
                        if (storedResolver is TariffCheckBase)
                        {
                            ((TariffCheckBase)storedResolver).ResolveSql(slucSch, out message);
                            list.AddRange(MedicalCareExpert.GetTariffCheckData((TariffCheckBase)storedResolver));
                            if (message != null)
                            {
                                list.Add(new TariffItem(message));
                            }
                        }
                        else if (storedResolver is TariffValueGroupResolver)
                        {
                            ((TariffValueGroupResolver)storedResolver).ResolveSql(slucSch, out message);
                            list.AddRange(MedicalCareExpert.GetTariffGroupData((TariffValueGroupResolver)storedResolver));
                            if (message != null)
                            {
                                list.Add(new TariffItem(message));
                            }
                        }
                    }
                }
                
                //Сохранение лога расчета 

                if (OneSluchTariffCheckLogEnabled)
                {
                    // The base path is the plain string concatenation of the application path and
                    // the report-directory setting. A "CalculateLog" subfolder is derived from it
                    // and created when it is missing.
                    string treport =Global.ApplicationPath + Global.AppSettings(Global.SETTING_TreportDir);
                    treport = _FS.Combine(_FS.GetDirectoryName(treport), "CalculateLog");
                    if (!_FS.DirectoryExists(treport))
                    {
                        _FS.CreateDirectory(treport);
                    }

                    // The header holds six tab-separated columns, and each TariffItem writes Type,
                    // Name, Value, Round, CurrentValue and Description in that order.
                    StringBuilder sb = new StringBuilder();
                    sb.AppendLine("Тип\tНаименование\tЗначение\tОкругление\tТекущее значение\tОписание");
                    foreach (TariffItem item in list)
                    {
                        sb.AppendFormat( "{0}\t{1}\t{2}\t{3}\t{4}\t{5}",item.Type,item.Name,item.Value,item.Round,item.CurrentValue,item.Description);
                        sb.AppendLine();
                    }

                    // The file name uses only the current date, formatted day-month-year with a
                    // .Log extension, so every case calculated on the same day targets the same
                    // file name.
                    _FS.WriteAllText(_FS.Combine(treport, string.Format("{0:dd-MM-yyyy}.Log",DateTime.Now,slucSch)), sb.ToString());
                }
            }
            catch (Exception e)
            {
                throw new Exception("Ошибка в расчете случая!", e);
            }
        }

        /// <summary>
        /// As a static readonly field, the flag is read once, when the class is first used, so a
        /// changed setting takes effect only after the process restarts.
        /// </summary>
        readonly static bool OneSluchTariffCheckLogEnabled = OT.Settings.AddDefaultBool("OneSluchTariffCheckLogEnabled", "Логирование расчета справки о стоимости", false);

        /// <summary>
        /// Compilation results of code criteria, keyed by their source text.
        /// </summary>
        private static readonly Dictionary<string, CompilerResults> compiledCriteriaCache = new Dictionary<string, CompilerResults>();

        /// <summary>
        /// Builds a path from the directory part of the report setting joined with subDir, the same
        /// base that addStList uses for its log folder.
        /// </summary>
        string getTreportDir(string subDir)
        {
            return _FS.Combine(_FS.GetDirectoryName(Global.ApplicationPath + Global.AppSettings(Global.SETTING_TreportDir)), subDir);
        }

        /// <summary>
        /// Pairs a compiled resolver with the criterion item it was built from. Because it is a
        /// struct, the list holds copies, but the resolver reference inside each copy points to the
        /// same instance.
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

    }
}
