/*
 * Runs the expertise check for a policy pack and turns failed rules into policy error records.
 * Prepare loads the criteria groups that apply to policy packs and keeps those whose condition
 * holds for the pack. Each group item becomes a resolver, either lexem-based or compiled at
 * runtime from C# source, grouped by expertise type. The pack's links are then split into ranges,
 * one per worker on the thread pool. Each worker queues deletes of old errors and inserts of new
 * ones into one shared process, which Prepare runs only after every worker has signalled its
 * event.
 */
using System;
using System.Collections;
using System.CodeDom.Compiler;
using Microsoft.CSharp;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Xml;
using GEst.Common;
using GEst.Expression;
using GEst.Processes.LowLevel;
using IXRARIX.Entities;
using IXRARIX.Server.Expertise;
using RaldaVia.Common;
using Process = RaldaVia.Common.Process;

namespace IXRARIX.Server
{
    /// <summary>
    /// Handles processes named with "ExpertisePolicy" on IES.POLICY_PACK objects, the key it adds
    /// in GetProcessKeys; other processes pass through Prepare untouched.
    /// </summary>
    internal class ExpertisePolicyProcessHandler : BaseHandler
    {
        /// <summary>
        /// Shared by all workers; it guards both the shared exception list and the adds to the
        /// shared deferred process.
        /// </summary>
        private static object exceptionLock = new object();
        private static object resultLock = new object();

        /// <summary>
        /// Pairs a resolver with the criteria item it was built from.
        /// </summary>
        private struct ResolverEntry
        {
            public readonly IResolver Resolver;
            public readonly CRITERIA_ITEM Criteria;

            public ResolverEntry(IResolver resolver, CRITERIA_ITEM criteria)
            {
                Resolver = resolver;
                Criteria = criteria;
            }
        }

        /// <summary>
        /// Holds the resolvers of one expertise type; Mode is that type value. The list is a
        /// reference, so a copy returned by TryGetValue still adds into the same list stored in the
        /// sorted list.
        /// </summary>
        private struct ResolversList2
        {
            public readonly List<ResolverEntry> Resolvers;
            public readonly int Mode;

            public ResolversList2(List<ResolverEntry> resolvers, int type)
            {
                Resolvers = resolvers;
                Mode = type;
            }
        }

        public override List<ProcessKey> GetProcessKeys()
        {
            var groups = base.GetProcessKeys();
            groups.Add(new ProcessKey("ExpertisePolicy", "IES.POLICY_PACK"));
            return groups;
        }

        /// <summary>
        /// Does the whole check inside Prepare: resolvers are built, links are evaluated in
        /// parallel, resolvers are disposed, and only when no worker failed are the update and
        /// error processes run.
        /// </summary>
        public override void Prepare(RaldaVia.Common.Process process, ProcessOutput output)
        {
            if (process.Name.Contains("ExpertisePolicy"))
            {
                var pol = process.Object as POLICY_PACK;

                if (pol != null)
                {
                    var resolvers = new SortedList<int, ResolversList2>();

                    #region создание и запись в базу резолверов

                    // Selects criteria groups of expertise type 1 or 2 whose entity set includes
                    // the policy pack entity.
                    var queryCrit = new Query("IES.CRITERIA_GROUP") {TempTableMode = true};
                    
                    var expr2 = new Criteria(ConditionType.Or);
                    expr2.Add(new Criterion(CRITERIA_GROUP.sichExpertiseType, new ConstOperand(1)));
                    expr2.Add(new Criterion(CRITERIA_GROUP.sichExpertiseType, new ConstOperand(2)));
                    var expr1 = new Criteria();
                    expr1.Add(expr2);
                    expr1.Add(new Criterion(CRITERIA_GROUP.sipEntities, new ConstOperand(BaseObject.GetObjectDescription("IES.POLICY_PACK").Index)));
                    queryCrit.Condition = expr1;
                    queryCrit.ReturnAttributes = CRITERIA_GROUP.GetCriteriaPathCollection(true);
                    
                    var crits = queryCrit.Run();
                    var attributes = new PathsCollection();

                    // Gathers every attribute the group conditions read, so a single fetch loads
                    // them all before any condition is evaluated.
                    foreach (CRITERIA_GROUP crit in crits)
                    {
                        if (crit.CompiledCondition != null)
                        {
                            Utilities.CollectRequiredAttributes(crit.CompiledCondition, attributes);
                        }
                    }

                    pol.FetchAttributes = attributes;
                    pol.Fetch();
                    pol.Save();

                    foreach (CRITERIA_GROUP crit in crits)
                    {
                        // A group without a compiled condition always applies; otherwise its
                        // condition, evaluated against the pack, must return true.
                        if (crit.CompiledCondition != null && !(bool)crit.CompiledCondition.Evaluate(pol))
                        {
                            continue;
                        }
                        foreach (CRITERIA_ITEM item in crit.CriteriaItems)
                        {
                            ResolversList2 data;
                            // Resolvers are keyed by expertise type, so the sorted list later
                            // gives workers type 1 before type 2.
                            if (!resolvers.TryGetValue(crit.ExpertiseType.Value, out data))
                            {
                                data = new ResolversList2(new List<ResolverEntry>(), crit.ExpertiseType.Value);
                                resolvers.Add(crit.ExpertiseType.Value, data);
                            }
                            if (item is CRITERIA_ITEM_LEXEM)
                            {
                                // The criterion limits the lexem resolver to links that belong to
                                // this pack.
                                data.Resolvers.Add(new ResolverEntry(new LexemResolver((CRITERIA_ITEM_LEXEM)item, new Criterion(new GEst.Expression.Path(PACKED_POLICY_LINK.sipPolicyPack), new BaseObjectOperand(pol))), item));
                            }
                            else if (item is CRITERIA_ITEM_CODE)
                            {
                                // Compiles the item's source into an in-memory assembly with debug
                                // info, referencing the server assemblies found beside this one;
                                // the provider is disposed in finally even if compilation or type
                                // selection throws.
                                CSharpCodeProvider provider = new CSharpCodeProvider();
                                try
                                {
                                    List<string> cCodes = new List<string>();
                                    using (StringReader sr = new StringReader(((CRITERIA_ITEM_CODE)item).Source.Value))
                                    {
                                        String line;
                                        while ((line = sr.ReadLine()) != null)
                                        {
                                            line = line.Trim(' ', '\t');
                                            if (line != String.Empty)
                                            {
                                                cCodes.Add(line);
                                            }
                                        }
                                    }
                                     // Configure parameters
                                    CompilerParameters parameters = new CompilerParameters();
                                    parameters.ReferencedAssemblies.Add(GetAsmPath("IES.Server.dll"));
                                    parameters.ReferencedAssemblies.Add(GetAsmPath("IES.Entities.dll"));
                                    parameters.ReferencedAssemblies.Add(GetAsmPath("RaldaVia.Entities.dll"));
                                    parameters.ReferencedAssemblies.Add(GetAsmPath("RaldaVia.Common.dll"));
                                    parameters.ReferencedAssemblies.Add(GetAsmPath("RaldaVia.Expressions.dll"));
                                    parameters.ReferencedAssemblies.Add("System.Xml.dll");
                                    parameters.ReferencedAssemblies.Add("System.dll");
                                    parameters.GenerateInMemory = true;
                                    parameters.GenerateExecutable = false;
                                    parameters.IncludeDebugInformation = true;
                                    CompilerResults compilerResult = provider.CompileAssemblyFromSource(parameters, new[]{((CRITERIA_ITEM_CODE)item).Source.Value});
                                    // Warnings alone do not stop the build; only real errors are
                                    // formatted as line, column and text and thrown together.
                                    if (compilerResult.Errors.Count > 0)
                                    {
                                        StringBuilder sbError = new StringBuilder();
                                        int errorsCount = 0;
                                        foreach (CompilerError compilerError in compilerResult.Errors)
                                        {
                                            if (!compilerError.IsWarning)
                                            {
                                                errorsCount++;
                                                sbError.AppendFormat("Строка:{0}, позиция:{1}, ошибка:{2}", compilerError.Line, compilerError.Column, compilerError.ErrorText);
                                            }
                                        }
                                        if (errorsCount > 0)
                                        {
                                            throw new Exception(string.Format("Ошибка компиляции. Ошибок {0}\r\n{1}", errorsCount, sbError));
                                        }
                                    }
                                    var types = compilerResult.CompiledAssembly.GetTypes();
                                    Type type = null;
                                    // The source must define exactly one type implementing an
                                    // interface named IResolver, matched by name; two such types
                                    // or none throw.
                                    foreach (var t in types)
                                    {
                                        if (t.GetInterface("IResolver") != null)
                                        {
                                            if (type == null)
                                            {
                                                type = t;
                                            }
                                            else
                                            {
                                                throw new Exception("Неопределенность в выборе типа создаваемого класса");
                                            }
                                            
                                        }
                                    }
                                    if (type == null)
                                    {
                                        throw new Exception("Тип создаваемого класса не определен");
                                    }
                                    // The chosen type needs a public parameterless constructor; a
                                    // result that is not an IResolver is silently skipped.
                                    IResolver resolver = Activator.CreateInstance(type) as IResolver;

                                    if (resolver != null)
                                    {
                                        data.Resolvers.Add(new ResolverEntry(resolver, item));
                                    }
                                }
                                finally
                                {
                                    provider.Dispose();
                                }
                            }
                        }            
                    }

                    #endregion

                    // Loads this pack's links with every attribute any resolver needs, plus
                    // PolicyErrors below, in one query shared by all workers.
                    var expressionLink = new Query("IES.PACKED_POLICY_LINK");
                    var result = new PathsCollection();

                    foreach (var e in resolvers.Values)
                    {
                        foreach (ResolverEntry innerResolver in e.Resolvers)
                        {
                            innerResolver.Resolver.CollectRequiredAttributes(result, pol);
                        }
                    }

                    // Needed so workers can walk each link's existing policy errors and queue
                    // their deletion.
                    result.Add(PACKED_POLICY_LINK.sicPolicyErrors);
                    expressionLink.ReturnAttributes = result;
                    expressionLink.Condition = new Criterion(new GEst.Expression.Path(PACKED_POLICY_LINK.sipPolicyPack), new BaseObjectOperand(pol));
                    expressionLink.TempTableMode = true;

                    var qr = expressionLink.Run();

                    RaldaVia.Common.Process subResult = KernelUpdateProcess.Create(pol);
                    var br = new RaldaVia.Common.Process("BLANK_PROCESS");

                    // Half the processor count is used, but a single thread is used when that is
                    // zero, exceeds the row count, or leaves fewer than ten rows per thread. With
                    // 8 processors and 100 rows: 4 threads; with 30 rows: 40 > 30, so 1.
                    int threadCount = Environment.ProcessorCount / 2;
                    if (threadCount == 0 || threadCount > qr.Count)
                    {
                        threadCount = 1;
                    }
                    if (threadCount * 10 > qr.Count)
                    {
                        threadCount = 1;
                    }
                    // Rounds rows per thread up. For 101 rows on 4 threads, 101/4 = 25.25 > 25, so
                    // count is 26 and ranges are 0–26, 26–52, 52–78, 78–101 after clamping 104 to
                    // 101. With zero rows one worker gets an empty range.
                    int count = qr.Count / threadCount;
                    if ((float) qr.Count / threadCount > count)
                    {
                        count++;
                    }
                    ManualResetEvent[] result_events = new ManualResetEvent[threadCount];
                    List<string> ExceptionList = new List<string>();

                    for (int i = 0; i < threadCount; i++)
                    {
                        result_events[i]=new ManualResetEvent(false);
                        int end = (i*count) + count;
                        // Every worker receives the same query result, shared process, resolvers,
                        // pack and exception list, and only its own range, index and event.
                        var kvcore = new Hashtable();
                        kvcore.Add("QueryResult", qr);
                        kvcore.Add("Process", br);
                        // This key string must match the one Worker reads, or the cast there gets
                        // null.
                        kvcore.Add("SortedList<int, ResolversList>", resolvers);
                        kvcore.Add("POLICY_PACK", pol);
                        kvcore.Add("start", i*count);
                        kvcore.Add("end", end > qr.Count ? qr.Count : end);
                        kvcore.Add("i", i);
                        kvcore.Add("ManualResetEvent", result_events[i]);
                        kvcore.Add("exceptionlist", ExceptionList);
                        kvcore.Add("results", null);
                        ThreadPool.QueueUserWorkItem(Worker, kvcore);
                    }
                    {
                        // Blocks until every worker has set its event, which each does in finally
                        // even after an exception.
                        WaitHandle[] waitHandles = result_events.ToArray();
                        WaitHandle.WaitAll(waitHandles);
                        foreach (ResolversList2 data in resolvers.Values)
                        {
                            foreach (ResolverEntry innerResolver in data.Resolvers)
                            {
                                // Resolvers are disposed before any worker exception is rethrown,
                                // so compiled and lexem resolvers are released either way.
                                innerResolver.Resolver.Dispose();
                            }
                        }

                        // Worker failures are joined with a separator into one exception, so
                        // neither the update process nor the queued deletes and inserts run.
                        if (ExceptionList.Count > 0)
                        {
                            var sb = new StringBuilder();
                            foreach (string str in ExceptionList)
                            {
                                sb.Append(str);
                                sb.Append("========>");
                            }
                            throw new Exception(sb.ToString());
                        }
                        // The pack update runs first, then the shared process holding deletes of
                        // old errors and inserts of new ones.
                        subResult.Run();
                        br.Run();
                    }
                }
            }
        }

        /// <summary>
        /// Processes rows start to end of the shared query result. On an exception the remaining
        /// rows in its range are skipped and the message is stored with the thread index; the event
        /// is set in every case so Prepare's wait completes.
        /// </summary>
        void Worker(Object state)
        {
            Hashtable kvcore = (Hashtable)state;
            QueryResult qr = (QueryResult)kvcore["QueryResult"];
            RaldaVia.Common.Process br = (RaldaVia.Common.Process)kvcore["Process"];
            SortedList<int, ResolversList2> resolvers = (SortedList<int, ResolversList2>)kvcore["SortedList<int, ResolversList>"];
            POLICY_PACK pol = (POLICY_PACK)kvcore["POLICY_PACK"];
            int start = (int)kvcore["start"];
            int end = (int)kvcore["end"];
            int i = (int)kvcore["i"];
            ManualResetEvent result_event = (ManualResetEvent)kvcore["ManualResetEvent"];
            List<string> ExceptionList = (List<string>)kvcore["exceptionlist"];
            SortedList<int, POLICY_ERROR> results = (SortedList<int, POLICY_ERROR>)kvcore["results"];
            try
            {
                for (int sourceRowID = start; sourceRowID < end; sourceRowID++)
                {
                    var sourceRow = (PACKED_POLICY_LINK)qr[sourceRowID];
                    // Old errors of the link are queued for deletion before new ones are computed,
                    // so a rerun replaces rather than duplicates them.
                    foreach (POLICY_ERROR entity in sourceRow.PolicyErrors)
                    {
                        br.Add(KernelDeleteProcess.Create(entity));
                    }
                    foreach (var data in resolvers.Values)
                    {
                        StringBuilder sbError = null;
                        // Fresh for each expertise type; the set collapses identical code and text
                        // pairs, and it is passed to Evaluate so resolvers can see and add codes
                        // found by earlier ones in the same type.
                        HashSet<Tuple<string, string>> dependentCodes = new HashSet<Tuple<string, string>>();
                        foreach (ResolverEntry innerResolver in data.Resolvers)
                        {
                            string errorText;
                            List<RaldaVia.Common.Process> result = new List<RaldaVia.Common.Process>();

                            // The bool result decides whether a lexem resolver's error code is
                            // recorded; any processes a resolver returns are queued whether or not
                            // it returned true.
                            if (innerResolver.Resolver.Evaluate(sourceRow, out errorText, dependentCodes, result))
                            {
                                if (innerResolver.Resolver is LexemResolver)
                                {
                                    // Stores the lexem item's expertise error code with the text
                                    // the resolver returned.
                                    dependentCodes.Add(new Tuple<string, string>(((LexemResolver)innerResolver.Resolver).CriteriaItemLexem.ExpertiseError.Code.Value, errorText));
                                }
                                if (errorText != null)
                                {
                                    if (sbError == null) sbError = new StringBuilder();
                                    sbError.AppendLine(errorText);
                                }
                            }

                            if (result.Count > 0)
                            {
                                foreach (RaldaVia.Common.Process process in result)
                                {
                                    lock (exceptionLock)
                                    {
                                        br.Add(process);
                                    }
                                }
                            }
                        }
                        // Only codes that resolvers put into dependentCodes become POLICY_ERROR
                        // records. In this loop only LexemResolver results are added, so compiled
                        // code rules contribute only through what Evaluate itself adds.
                        if (dependentCodes.Count > 0)
                        {
                            foreach (Tuple<string, string> dependentCode in dependentCodes)
                            {
                                POLICY_ERROR item = (POLICY_ERROR)BaseObject.GetInstance(POLICY_ERROR._Entity, true);
                                item.PackedPolicyLink = sourceRow;
                                item.ExpertiseError = ExpertiseErrorsHolder.CurrentHolder.getExpertiseError(dependentCode.Item1, DateTime.Now);

                                // Expertise type 2 gives errors of type 1; every other type, here
                                // type 1, gives type 0.
                                if (data.Mode == 2)
                                {
                                    item.SetAttribute(POLICY_ERROR.sichType, 1);
                                }
                                else
                                {
                                    item.SetAttribute(POLICY_ERROR.sichType, 0);
                                }
                                lock (exceptionLock)
                                {
                                    br.Add(KernelInsertProcess.Create(item));
                                }
                            }
                            // Ends the expertise type loop for this link once a type has produced
                            // errors, so when type 1 yields codes, type 2 is not recorded for that
                            // row.
                            break;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                lock (exceptionLock)
                {
                    ExceptionList.Add(string.Format("Поток: {0}, Ошибка: {1}", i, e));
                }
            }
            finally
            {
                result_event.Set();
            }
        }

        /// <summary>
        /// Looks up the SCHET_RESULTS entry by the case's IDCASE and throws with the IDCASE and the
        /// number of entries when it is missing.
        /// </summary>
        private SCHET_RESULTS GetSchetResult(SCHET_SLUCH sluch, SortedList<int, SCHET_RESULTS> results)
        {
            SCHET_RESULTS sr;
            if (!results.TryGetValue(sluch.IDCASE.Value, out sr))
            {
                throw new Exception(string.Format("Не найдена соответствующая запись SCHET_RESULTS ({1}). IDCASE:{0}", sluch.GetAttribute(SCHET_SLUCH.siaIDCASE), results.Count));
            }
            return sr;
        }

        /// <summary>
        /// Builds a path beside the running assembly, so compiled rules reference the same server
        /// assemblies this process loaded from.
        /// </summary>
        private string GetAsmPath(string fileName)
        {
            return System.IO.Path.Combine(System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), fileName);
        }
    }
}
