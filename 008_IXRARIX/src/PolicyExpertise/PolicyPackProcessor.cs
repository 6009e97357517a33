/*
 * Runs the expertise check for one policy pack and records the errors it finds on the pack's
 * linked policies. Execute loads the criteria groups of expertise type 1 or 2 that apply to policy
 * packs, keeps the groups whose local criteria accept the pack, and builds one resolver per
 * criteria item: a LexemResolver for lexem items, or a class compiled at run time from a code
 * item's source. It then loads the pack's PACKED_POLICY_LINK rows, splits them into contiguous
 * ranges and hands each range to ExecuteQuery on the thread pool. The workers share one resolver
 * map, one BLANK_PROCESS that gathers child error processes, and one exception list, and they take
 * the static LockObject whenever they touch the process or the list.
 */
using IXRARIX.Entities;
using IXRARIX.Server.Expertise;
using System;
using System.Collections;
using System.Collections.Generic;
using System.CodeDom.Compiler;
using System.Linq;
using System.Text;
using System.Threading;
using System.Xml;
using RaldaVia.Common;
using RaldaVia.Entities;

namespace PolicyExpertise
{
    /// <summary>
    /// Process handler that acts only on the "ExpertisePolicy" process; every other process name
    /// passes through Execute with no effect.
    /// </summary>
    class PolicyPackProcessor : ProcessCore.ProcessHandlerBase
    {
        /// <summary>
        /// Resolvers from one criteria group keyed by expertise type; ErrorType decides whether the
        /// errors they raise are stored as warnings (type 2) or as errors.
        /// </summary>
        private struct ResolverGroup
        {
            public List<ResolverEntry> Resolvers;
            public int ErrorType;

            public ResolverGroup(List<ResolverEntry> resolvers, int type)
            {
                this.Resolvers = resolvers;
                this.ErrorType = type;
            }
        }

        /// <summary>
        /// Pairs a resolver with the criteria item it was built from.
        /// </summary>
        private struct ResolverEntry
        {
            public IResolver Resolver;
            public IXRARIX.Entities.CRITERIA_ITEM Criteria;

            public ResolverEntry(IResolver resolver, IXRARIX.Entities.CRITERIA_ITEM criteria)
            {
                this.Resolver = resolver;
                this.Criteria = criteria;
            }
        }

        /// <summary>
        /// Runs in stages: select the groups, store their local criteria on the pack, build the
        /// resolvers, query the links, process them in parallel, unload the resolvers, then either
        /// throw the gathered worker failures or release the two processes.
        /// </summary>
        public override void Execute(RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput output)
        {
            if (process.name == "ExpertisePolicy")
            {
                // If the process's container is not a POLICY_PACK, the cast yields null and
                // nothing runs.
                POLICY_PACK policyPack = Containers.Instance(process) as POLICY_PACK;
                if (policyPack != null)
                {
                    SortedList<int, ResolverGroup> resolversList = new SortedList<int, ResolverGroup>();

                    // Выборка всех критериев.
                    EntityQueries.EntityQuery where = new EntityQueries.EntityQuery("IES.CRITERIA_GROUP");
                    where.IsNotDeleted = true;
                    // The full filter is (expertise type = 1 OR expertise type = 2) AND target
                    // entity = the POLICY_PACK object code, limited to rows that are not deleted.
                    ConditionGroups.ConditionGroup orType = new ConditionGroups.ConditionGroup(LogicalOperators.LogicalOperator.Or);
                    orType.AddCond(new FieldConditions.BinaryCondition(IXRARIX.Entities.CRITERIA_GROUP.sichExpertiseType, new Constants.ConstantValue(1)));
                    orType.AddCond(new FieldConditions.BinaryCondition(IXRARIX.Entities.CRITERIA_GROUP.sichExpertiseType, new Constants.ConstantValue(2)));
                    ConditionGroups.ConditionGroup andType = new ConditionGroups.ConditionGroup();
                    andType.AddCond(orType);
                    andType.AddCond(new FieldConditions.BinaryCondition(IXRARIX.Entities.CRITERIA_GROUP.sipEntities, new Constants.ConstantValue(RaldaVia.Entities.Objects.GetObjectInfo("IES.POLICY_PACK").ObjectCode)));
                    where.Condition = andType;
                    where.Select(SortSpecifications.PathSelector.Create(true));
                    QueryModel.ResolveInfo ri = where.Resolve();
                    SortSpecifications.PathSelector _by_ChildRef = new SortSpecifications.PathSelector();
                    // The local criteria of every selected group are merged into one selector,
                    // whatever the group's type.
                    foreach (IXRARIX.Entities.CRITERIA_GROUP group in ri)
                    {
                        if (group.CriteriaItemsLocal != null)
                        {
                            group.CriteriaItemsLocal.AddTo(_by_ChildRef);
                        }
                    } // foreach
                    // The merged selector is stored on the pack and committed before any group's
                    // local criteria are evaluated against the pack below.
                    policyPack.exceptionCriteriaGroup = _by_ChildRef;
                    policyPack.CommitChanges(true, true, System.Data.IsolationLevel.ReadUncommitted);
                    foreach (IXRARIX.Entities.CRITERIA_GROUP group in ri)
                    {
                        // A group with no local criteria always applies; otherwise its local
                        // criteria are evaluated against the pack and the result is cast to bool.
                        if (group.CriteriaItemsLocal == null || (bool)group.CriteriaItemsLocal.Evaluate(policyPack, null))
                        {
                            foreach (CRITERIA_ITEM ci in group.CriteriaItems)
                            {
                                ResolverGroup rl;
                                // ResolverGroup is a struct, but its list is a reference, so
                                // adding to rl.Resolvers later also fills the copy held in
                                // resolversList. Groups that share an expertise type share one
                                // entry, and the SortedList keeps type 1 ahead of type 2.
                                if (!resolversList.TryGetValue(group.expertiseType, out rl))
                                {
                                    rl = new ResolverGroup(new List<ResolverEntry>(), group.expertiseType);
                                    resolversList.Add(group.expertiseType, rl);
                                }
                                if (ci is IXRARIX.Entities.CRITERIA_ITEM_LEXEM)
                                {
                                    // The lexem resolver is limited by a condition that the link's
                                    // policy pack is this pack.
                                    rl.Resolvers.Add(new ResolverEntry(new LexemResolver((IXRARIX.Entities.CRITERIA_ITEM_LEXEM)ci, new FieldConditions.BinaryCondition(new GEst.Expression.Path(IXRARIX.Entities.PACKED_POLICY_LINK.sipPolicyPack),
                                        new EntityReferences.EntityReference(policyPack, null)), null), ci));
                                }
                                else if (ci is IXRARIX.Entities.CRITERIA_ITEM_CODE)
                                {
                                    System.CodeDom.Compiler.CompilerResults cr = null;
                                    // A new provider compiles each code item on every Execute
                                    // call; the assembly is not cached between calls.
                                    using (Microsoft.CSharp.CSharpCodeProvider csComp = new Microsoft.CSharp.CSharpCodeProvider())
                                    {
                                        List<string> uses = new List<string>();
                                        using (System.IO.StringReader sr = new System.IO.StringReader(((CRITERIA_ITEM_CODE)ci).code.ToString()))
                                        {
                                            string line;
                                            while ((line = sr.ReadLine()) != null)
                                            {
                                                line = line.Trim(new char[] { ' ', '\t' });
                                                if (line != string.Empty)
                                                {
                                                    uses.Add(line);
                                                }
                                            }
                                        }
                                        CompilerParameters pams = new CompilerParameters();
                                        pams.ReferencedAssemblies.Add(codeBase("IES.Server.dll"));
                                        pams.ReferencedAssemblies.Add(codeBase("IES.Entities.dll"));
                                        pams.ReferencedAssemblies.Add(codeBase("RaldaVia.Entities.dll"));
                                        pams.ReferencedAssemblies.Add(codeBase("RaldaVia.Common.dll"));
                                        pams.ReferencedAssemblies.Add(codeBase("RaldaVia.Expressions.dll"));
                                        pams.ReferencedAssemblies.Add("System.Xml.dll");
                                        pams.ReferencedAssemblies.Add("System.dll");
                                        // The source is built into an in-memory library with debug
                                        // information, so nothing is written out as an executable.
                                        pams.GenerateInMemory = true;
                                        pams.GenerateExecutable = false;
                                        pams.IncludeDebugInformation = true;
                                        cr = csComp.CompileAssemblyFromSource(pams, new string[] { ((CRITERIA_ITEM_CODE)ci).code.ToString() });
                                        // Warnings are ignored. Only real errors are counted, and
                                        // the build is rejected only if at least one exists, with
                                        // each error's line, column and text in the message.
                                        if (cr.Errors.Count > 0)
                                        {
                                            StringBuilder msg = new StringBuilder();
                                            int count = 0;
                                            foreach (CompilerError err in cr.Errors)
                                            {
                                                if (!err.IsWarning)
                                                {
                                                    count++;
                                                    msg.AppendFormat("Строка:{0}, позиция:{1}, ошибка:{2}", err.Line, err.Column, err.ErrorText);
                                                }
                                            }
                                            if (count > 0)
                                            {
                                                throw new Exception(String.Format("Ошибка компиляции. Ошибок {0}\r\n{1}", count, msg.ToString()));
                                            }
                                        }
                                        // Exactly one compiled type may implement an interface
                                        // named IResolver. With none, or with two or more, the
                                        // item fails with an exception, and that aborts the whole
                                        // Execute call.
                                        Type[] types = cr.CompiledAssembly.GetTypes();
                                        Type ExpertiseType = null;
                                        foreach (Type type in types)
                                        {
                                            if (type.GetInterface("IResolver") != null)
                                            {
                                                if (ExpertiseType == null)
                                                {
                                                    ExpertiseType = type;
                                                }
                                                else
                                                {
                                                    throw new Exception("Неопределенность в выборе типа создаваемого класса");
                                                }
                                            }
                                        }

                                        if (ExpertiseType == null)
                                        {
                                            throw new Exception("Тип создаваемого класса не определен");
                                        }
                                        // Activator needs a public parameterless constructor. If
                                        // the instance does not cast to this IResolver type, no
                                        // entry is added and no error is raised.
                                        IResolver resolver = Activator.CreateInstance(ExpertiseType) as IResolver;
                                        if (resolver != null)
                                        {
                                            rl.Resolvers.Add(new ResolverEntry(resolver, ci));
                                        }
                                    } // using (Microsoft.CSharp.CSharpCodeProvider csComp = new Microsoft.CSharp.CSharpCodeProvider())
                                }
                            }
                        }
                    } // foreach (IES.Entities.CRITERIA_GROUP group in ri)
                    where = new EntityQueries.EntityQuery("IES.PACKED_POLICY_LINK");
                    // Each resolver adds the fields it needs to one shared selector, and the
                    // links' policy errors are prepared as well, so that workers can read
                    // ppl.policyErrors.
                    SortSpecifications.PathSelector query = new SortSpecifications.PathSelector();
                    foreach (ResolverGroup l in resolversList.Values)
                    {
                        foreach (ResolverEntry kvp in l.Resolvers)
                        {
                            kvp.Resolver.AddQuery(query, policyPack);
                        }
                    } // foreach
                    query.PrepareList(IXRARIX.Entities.PACKED_POLICY_LINK.sicPolicyErrors);
                    where.Select(query);
                    where.Condition = new FieldConditions.BinaryCondition(new GEst.Expression.Path(IXRARIX.Entities.PACKED_POLICY_LINK.sipPolicyPack),
                                            new EntityReferences.EntityReference(policyPack, null));
                    where.IsNotDeleted = true;
                    QueryModel.ResolveInfo ri1 = where.Resolve();
                    Process parent = ModelAccess.GetProcess(policyPack);
                    // Every worker adds child processes to this one process, with in, out and
                    // transaction options switched on.
                    Process proc = new Process("BLANK_PROCESS");
                    proc.replaceOutVariables = true;
                    proc.replaceInVariables = true;
                    proc.transactions = true;
                    // Worker count is half the processor count, but only if there are at least ten
                    // links per worker; otherwise one worker is used. Example: 8 processors give 4
                    // workers, which needs 40 or more links, so 39 links run on one worker.
                    int size = Environment.ProcessorCount / 2;

                    if (size == 0 || size > ri1.Count)
                    {
                        size = 1;
                    }

                    if (size * 10 > ri1.Count)
                    {
                        size = 1;
                    }
                    // Range size os is Count divided by size, rounded up. For example, 103 links
                    // and 4 workers give 25.75, rounded up to 26, so the ranges are 0–26, 26–52,
                    // 52–78 and 78–103, with the last end clamped from 104.
                    int os = ri1.Count / size;
                    if ((((float)ri1.Count / (float)size) > os))
                    {
                        os++;
                    }

                    ManualResetEvent[] to = new ManualResetEvent[size];
                    List<string> exceptionlist = new List<string>();

                    // Each work item gets its own hashtable holding the shared objects and its own
                    // range, index and event. ExecuteQuery reads these by the same key strings, so
                    // keys changed here must also be changed there.
                    for (Int32 ex = 0; ex < size; ex++)
                    {
                        to[ex] = new ManualResetEvent(false);
                        Int32 t = ex * os + os;
                        Hashtable Data = new Hashtable();
                        Data.Add("QueryResult", ri1);
                        Data.Add("Process", proc);
                        Data.Add("SortedList<int, ResolversList>", resolversList);
                        Data.Add("POLICY_PACK", policyPack);
                        Data.Add("start", ex * os);
                        Data.Add("end", t > ri1.Count ? ri1.Count : t);
                        Data.Add("i", ex);
                        Data.Add("ManualResetEvent", to[ex]);
                        Data.Add("exceptionlist", exceptionlist);
                        Data.Add("results", null);
                        ThreadPool.QueueUserWorkItem(ExecuteQuery, Data);
                    }
                    WaitHandle[] waitHandles = to;
                    // Blocks until every worker has set its event; workers set it in finally, so
                    // this returns even when a worker fails.
                    WaitHandle.WaitAll(waitHandles);
                    // Resolvers are unloaded after all workers have finished and before any worker
                    // failure is thrown.
                    foreach (ResolverGroup l in resolversList.Values)
                    {
                        foreach (ResolverEntry kvp in l.Resolvers)
                        {
                            kvp.Resolver.Unload();
                        }
                    }

                    // Failures from all workers are joined with a "========>" separator into one
                    // exception; when it is thrown, the two processes are not released.
                    if (exceptionlist.Count > 0)
                    {
                        StringBuilder sb = new StringBuilder();
                        foreach (string ste in exceptionlist)
                        {
                            sb.Append(ste);
                            sb.Append("========>");
                        }
                        throw new Exception(sb.ToString());
                    }
                    parent.Release();
                    proc.Release();
                } // if (policyPack != null)
            } // if (process.name == "ExpertisePolicy")
        }

        /// <summary>
        /// Worker body for one range of links. For each link it adds processes for the errors the
        /// link already has, runs the resolver groups in type order, and turns the hits into new
        /// POLICY_ERROR processes.
        /// </summary>
        private void ExecuteQuery(Object name)
        {
            Hashtable context = (Hashtable)name;
            QueryModel.ResolveInfo queryResult = (QueryModel.ResolveInfo)context["QueryResult"];
            Process proc = (Process)context["Process"];
            SortedList<int, ResolverGroup> resolversList = (SortedList<int, ResolverGroup>)context["SortedList<int, ResolversList>"];
            IXRARIX.Entities.POLICY_PACK policyPack = (IXRARIX.Entities.POLICY_PACK)context["POLICY_PACK"];
            Int32 start = (int)context["start"];
            Int32 end = (int)context["end"];
            Int32 i = (int)context["i"];
            ManualResetEvent resetEvent = (ManualResetEvent)context["ManualResetEvent"];
            List<string> exceptionlist = (List<string>)context["exceptionlist"];
            try
            {
                // The range is half-open: start is included and end is not, so ranges next to each
                // other never overlap.
                for (int r = start; r < end; r++)
                {
                    IXRARIX.Entities.PACKED_POLICY_LINK ppl = (IXRARIX.Entities.PACKED_POLICY_LINK)queryResult[r];
                    foreach (IXRARIX.Entities.POLICY_ERROR pe in ppl.policyErrors)
                    {
                        // proc is shared by all workers, so every AddChild runs under the static
                        // lock.
                        lock (LockObject)
                        {
                            proc.AddChild(ModelAccess.CreateErrorProc(pe));
                        }
                    }

                    foreach (ResolverGroup rl in resolversList.Values)
                    {
                        StringBuilder messages = null;
                        // One set per group is shared by all of that group's resolvers and passed
                        // into Resolve, so a resolver can see the hits recorded earlier in the
                        // same group. Because it is a set, a repeated name and message pair
                        // produces only one error.
                        HashSet<Tuple<string, string>> added = new HashSet<Tuple<string, string>>();
                        foreach (ResolverEntry kvp in rl.Resolvers)
                        {
                            List<Process> otherProccesses = new List<Process>();

                            string message;
                            // Resolve may add extra processes to otherProccesses even when it
                            // returns false; these are attached to proc either way.
                            if (kvp.Resolver.Resolve(ppl, out message, added, otherProccesses))
                            {
                                // A lexem hit is recorded as its criteria identity name paired
                                // with the message. Other resolvers record hits only through the
                                // set they receive.
                                if (kvp.Resolver is LexemResolver)
                                {
                                    added.Add(new Tuple<string, string>(((LexemResolver)kvp.Resolver).lexemCriteria.identity.Name.ToString(), message));
                                }
                                if (message != null)
                                {
                                    if (messages == null)
                                        messages = new StringBuilder();
                                    messages.AppendLine(message);
                                }
                            }
                            if (otherProccesses.Count > 0)
                            {
                                foreach (Process p in otherProccesses)
                                {
                                    lock (LockObject)
                                    {
                                        proc.AddChild(p);
                                    }
                                }
                            }
                        }
                        if (added.Count > 0)
                        {
                            foreach (Tuple<string, string> item in added)
                            {
                                // Each recorded pair becomes one new POLICY_ERROR attached to the
                                // link. Its expertise error is built from the pair's first item,
                                // and it is flagged as a warning only when the group's type is 2.
                                IXRARIX.Entities.POLICY_ERROR error = (IXRARIX.Entities.POLICY_ERROR)RaldaVia.Entities.Objects.CreateInstance("IES.POLICY_ERROR", true);
                                RaldaVia.Entities.Objects.SetValue(error, IXRARIX.Entities.POLICY_ERROR.sipPackedPolicyLink, ppl.Attach(null));
                                error.exErrors = (IXRARIX.Entities.EXPERTISE_ERROR)IXRARIX.Entities.EXPERTISE_ERROR.Create(ErrorCodes.Expertise.PolicyErrorLocal, item.Item1, DateTime.Now).Attach(null);
                                if (rl.ErrorType == 2)
                                {
                                    error.isWarning.Value = 1;
                                }
                                else
                                {
                                    error.isWarning.Value = 0;
                                }
                                lock (LockObject)
                                {
                                    proc.AddChild(ModelAccess.CreateNewErrorProc(error));
                                }
                            }
                            // Once a group has produced errors for a link, later groups are
                            // skipped. For example, a type 1 hit hides every type 2 warning for
                            // that link.
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception ends this worker's remaining links. It is logged with the worker
                // index, and the other workers keep running.
                lock (LockObject)
                {
                    exceptionlist.Add(String.Format("Поток: {0}, Ошибка: {1}", i, ex.ToString()));
                }
            }
            finally
            {
                resetEvent.Set();
            }
        }

        /// <summary>
        /// Looks up the results record by the session's resultId in the cache. If there is no
        /// match, it throws with the session's IDCASE and the cache size in the message.
        /// </summary>
        private IXRARIX.Entities.SCHET_RESULTS SearchResult(SCHET_SLUCH _session, SortedList<int, IXRARIX.Entities.SCHET_RESULTS> _caches)
        {
            IXRARIX.Entities.SCHET_RESULTS _res;
            if (!_caches.TryGetValue(_session.resultId.Value, out _res))
            {
                throw new Exception(String.Format("Не найдена соответствующая запись SCHET_RESULTS ({1}). IDCASE:{0}", RaldaVia.Entities.Objects.GetValue(_session, IXRARIX.Entities.SCHET_SLUCH.siaIDCASE), _caches.Count));
            }
            return _res;
        }

        /// <summary>
        /// Returns the vocabulary entry for the given key from the current translation.
        /// </summary>
        private string UIDPolicyPack(string uid)
        {
            VocsTranslation vocsTr = Translation.Instance.GetVocsTranslate();
            return vocsTr.Vocabulary[uid];
        }

        /// <summary>
        /// Static, so workers from every handler instance share this one lock when they add to
        /// processes and the exception list.
        /// </summary>
        private static object LockObject = new object();
        private static object SyncRoot = new object();
    }
}
