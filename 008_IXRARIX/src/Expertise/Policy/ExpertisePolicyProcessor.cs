/*
 * Runs an expertise check over a policy pack. It loads the criteria groups of type 1 or 2, keeps
 * those whose condition holds for the pack, and turns each of their criteria into a resolver,
 * either a lexem resolver or one compiled from script text. Resolvers are bucketed by group type,
 * asked to prepare the link query, and then run over the pack's policy links on thread-pool
 * workers that each take a contiguous slice. Workers share one check process and one exception
 * list, guarded by the static protocolLock, and each signals its own ManualResetEvent when done.
 * The policy update and the queued error changes run only after every worker has finished and none
 * has recorded an exception.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using IXRARIX.Server.Expertise;
using Expertise.Errors;

namespace Expertise.Policy
{
  #pragma warning disable
  #pragma warning restore

  partial class ExpertisePolicyProcessor : ExpertiseProcessorBase
  {
    /// <summary>
    /// Does nothing unless the process is named "ExpertisePolicy" and its target is a PolicyPack.
    /// </summary>
    public override void RunExpertisePolicy(RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput pin)
    {
      if (process.Name == "ExpertisePolicy")
      {
        PolicyPack newPolicy = process.Target as PolicyPack;
        if (newPolicy != null)
        {
          // Keyed by group type, so every later loop over Values visits groups in ascending type
          // order. DoCheck relies on that order because it stops at the first group that yields
          // errors for a link.
          SortedList<int, ResolverGroup> resolversList = new SortedList<int, ResolverGroup>();

          EntityQuery grp = new EntityQuery("IES.CRITERIA_GROUP");
          grp.Distinct = true;

          // The OR set admits group types 1 and 2 only; docCond then ANDs it with the policy pack
          // clause.
          ParameterCollection grpCond = new ParameterCollection(LogicalOperator.Or);
          grpCond.Add(new FilterClause(CaseRecord.GroupTypeField, new ConstantValue(1)));
          grpCond.Add(new FilterClause(CaseRecord.GroupTypeField, new ConstantValue(2)));

          ParameterCollection docCond = new ParameterCollection();
          docCond.Add(grpCond);
          docCond.Add(new FilterClause(CaseRecord.PolicyPackField, new ConstantValue(EntityTypes.Find("IES.POLICY_PACK").Id)));

          ((FilterableQuery)grp).Filter = docCond;

          MessageList grpAttrs = new MessageList();
          grpAttrs.Add(CaseRecord.IdField);
          grpAttrs.Add(CaseRecord.GroupTypeField);
          grpAttrs.Add(CaseRecord.CodeField);
          grpAttrs.Add(CaseRecord.NameField);

          #region Criteria

          // Join paths load each group's pack, parent and criteria with type, code and name, plus
          // either the script text or the lexem's name, text and error code, depending on the
          // criterion kind.
          grpAttrs.Add(new ConditionGroup(new Condition[] { CaseRecord.PolicyPackField, QueryType.Join }));
          grpAttrs.Add(new ConditionGroup(new Condition[] { CaseRecord.ParentField, QueryType.Join }));
          grpAttrs.Add(new ConditionGroup(new Condition[] { CaseRecord.CriteriaField, Criterion.TypeField }));
          grpAttrs.Add(new ConditionGroup(new Condition[] { CaseRecord.CriteriaField, Criterion.CodeField }));
          grpAttrs.Add(new ConditionGroup(new Condition[] { CaseRecord.CriteriaField, Criterion.NameField }));

          grpAttrs.Add(new ConditionGroup(new Condition[] { CaseRecord.CriteriaField, new ContextKey("IES.CRITERIA_ITEM_CODE"), ScriptCriterion.ScriptField }));
          grpAttrs.Add(new ConditionGroup(new Condition[] { CaseRecord.CriteriaField, new ContextKey("IES.CRITERIA_ITEM_LEXEM"), LexemCriterion.NameField }));
          grpAttrs.Add(new ConditionGroup(new Condition[] { CaseRecord.CriteriaField, new ContextKey("IES.CRITERIA_ITEM_LEXEM"), LexemCriterion.TextField }));
          grpAttrs.Add(new ConditionGroup(new Condition[] { CaseRecord.CriteriaField, new ContextKey("IES.CRITERIA_ITEM_LEXEM"), LexemCriterion.ErrorField, ExpertiseRecord.CodeField }));

          #endregion

          grp.Select(grpAttrs);

          ExecutionPlan crt = grp.Execute();

          // The first pass only gathers the fields the group conditions read. Include and Reload
          // then load those fields into the pack, so the second pass can evaluate the conditions
          // against them.
          var ctxInfo = new MessageList();
          foreach (CaseRecord doc in crt)
          {
            if (doc.Condition != null)
            {
              doc.Condition.CollectFields(ctxInfo);
            }
          }
          newPolicy.Include(ctxInfo);
          newPolicy.Reload(true, true, IsolationLevel.ReadUncommitted);

          foreach (CaseRecord doc in crt)
          {
            // A group without a condition always applies; otherwise the result is cast to bool, so
            // a condition must evaluate to a boolean.
            if (doc.Condition == null || (bool)doc.Condition.Evaluate(newPolicy, null))
            {
              foreach (Criterion res in doc.GetCriteria())
              {
                ResolverGroup resolvers_ = default(ResolverGroup);
                // A group is created on the first criterion of its type. ResolverGroup is a
                // struct, but the copy stored in the list and the local copy hold the same List
                // instance, so adds through resolvers_ are seen later.
                if (!resolversList.TryGetValue(doc.GroupType.Value, out resolvers_))
                {
                  resolvers_ = new ResolverGroup(new List<ExpertisePolicyProcessor.ResolverEntry>(), doc.GroupType.Value);
                  resolversList.Add(doc.GroupType.Value, resolvers_);
                }

                if (res is LexemCriterion)
                {
                  // Lexem resolvers get a filter that restricts link records to this policy pack.
                  resolvers_.Resolvers.Add(new ExpertisePolicyProcessor.ResolverEntry(new IXRARIX.Server.Expertise.LexemResolver((LexemCriterion)res, new FilterClause(new ConditionGroup((CompareOperator)PolicyLinkRecord.PolicyPackField), new TypedParameter((ActEntry)newPolicy, null)), null), res));
                }
                else if (res is ScriptCriterion)
                {
                  // Script criteria are compiled in memory on every run. They are built against
                  // the listed server assemblies found next to the executing assembly, plus System
                  // and System.Xml.
                  using (Microsoft.CSharp.CSharpCodeProvider emptyProvider = new Microsoft.CSharp.CSharpCodeProvider())
                  {
                    System.CodeDom.Compiler.CompilerParameters param = new System.CodeDom.Compiler.CompilerParameters();
                    param.ReferencedAssemblies.Add(GetAssemblyPath("IES.Server.dll"));
                    param.ReferencedAssemblies.Add(GetAssemblyPath("IES.Entities.dll"));
                    param.ReferencedAssemblies.Add(GetAssemblyPath("RaldaVia.Entities.dll"));
                    param.ReferencedAssemblies.Add(GetAssemblyPath("RaldaVia.Common.dll"));
                    param.ReferencedAssemblies.Add(GetAssemblyPath("RaldaVia.Expressions.dll"));
                    param.ReferencedAssemblies.Add(@"System.Xml.dll");
                    param.ReferencedAssemblies.Add(@"System.dll");
                    param.GenerateInMemory = true;
                    param.IncludeDebugInformation = false;
                    param.GenerateExecutable = false;

                    var compRes = emptyProvider.CompileAssemblyFromSource(param, ((ScriptCriterion)res).Script.ToString());

                    // Warnings alone pass. Each non-warning error is counted and adds one line
                    // with its line, column and text. Any such error aborts the whole run with an
                    // exception before any link is checked.
                    if (compRes.Errors.Count > 0)
                    {
                      StringBuilder strmessages = new StringBuilder();
                      int errors = 0;

                      foreach (System.CodeDom.Compiler.CompilerError err in compRes.Errors)
                      {
                        if (!err.IsWarning)
                        {
                          errors++;
                          strmessages.AppendLine(string.Format("Строка:{0}, позиция:{1}, ошибка:{2}", err.Line, err.Column, err.ErrorText));
                        }
                      }
                      if (errors > 0)
                      {
                        throw new Exception(string.Format("Ошибка компиляции. Ошибок {0}\r\n{1}", errors, strmessages.ToString()));
                      }
                    }

                    // The compiled assembly must hold exactly one type with an interface named
                    // IResolver; a second such type, or none at all, throws.
                    Type[] types = compRes.CompiledAssembly.GetTypes();
                    Type resolverType = null;
                    foreach (Type tp in types)
                    {
                      if (tp.GetInterface("IResolver") != null)
                      {
                        if (resolverType == null)
                        {
                          resolverType = tp;
                        }
                        else
                        {
                          throw new Exception("Неопределенность в выборе типа создаваемого класса");
                        }
                      }
                    }
                    if (resolverType == null)
                    {
                      throw new Exception("Тип создаваемого класса не определен");
                    }

                    // The type needs a public parameterless constructor. An instance that does not
                    // cast to the IResolver used here is skipped without error.
                    object obj = Activator.CreateInstance(resolverType);
                    IXRARIX.Server.Expertise.IResolver resolver = obj as IXRARIX.Server.Expertise.IResolver;
                    if (resolver != null)
                    {
                      resolvers_.Resolvers.Add(new ExpertisePolicyProcessor.ResolverEntry(resolver, res));
                    }
                  }

                }
              }
            }
          }

          EntityQuery link = new EntityQuery("IES.PACKED_POLICY_LINK");


          var linkCtx = new MessageList();

          // Each resolver adds the fields it needs to linkCtx, so the link query can only be built
          // after this loop.
          foreach (ResolverGroup s in resolversList.Values)
          {
            foreach (ResolverEntry entry in s.Resolvers)
            {
              entry.Resolver.Prepare(linkCtx, newPolicy);
            }
          }

          linkCtx.Add(PolicyLinkRecord.IdField);

          link.Select(linkCtx);
          ((FilterableQuery)link).Filter = new FilterClause(new ConditionGroup((CompareOperator)PolicyLinkRecord.PolicyPackField), new TypedParameter((ActEntry)newPolicy, null));
          link.Distinct = true;

          var rsltCrt = link.Execute();

          RaldaVia.Common.Process policyProcess = EntityProcess.Update(newPolicy);
          // Collects the error deletes and inserts that workers queue; it runs in a transaction
          // with validation and logging skipped.
          RaldaVia.Common.Process checkProcess = new RaldaVia.Common.Process("BLANK_PROCESS");
          checkProcess.UseTransaction = true;
          checkProcess.SkipValidation = true;
          checkProcess.SkipLog = true;

          // Worked example: 8 processors give 4 threads. With 100 links, 4*10 is at most 100, so 4
          // threads are used; with 30 links, 40 exceeds 30, so one thread is used. With 0 links, a
          // single slice from 0 to 0 is queued.
          int threadcount = Environment.ProcessorCount / 2;
          if (threadcount == 0 || threadcount > rsltCrt.Count)
            threadcount = 1;
          if (threadcount * 10 > rsltCrt.Count)
            threadcount = 1;
          // Rounds the slice length up. For example, 102 links over 4 threads give 25.5, so the
          // length becomes 26 and the slices are 0-26, 26-52, 52-78 and 78-102 once the last end
          // is clamped.
          int threadlenght = rsltCrt.Count / threadcount;
          if (((float)rsltCrt.Count / (float)threadcount) > threadlenght)
            threadlenght++;
          var threadEvents = new System.Threading.ManualResetEvent[threadcount];
          var exceptionList = new List<string>();

          for (int i = 0; i < threadcount; i++)
          {
            threadEvents[i] = new System.Threading.ManualResetEvent(false);
            // end is exclusive; the clamp below keeps the last slice inside the result.
            int end = i * threadlenght + threadlenght;

            // Every worker gets the same result, process, resolver list and exception list
            // objects; only start, end, i and its event differ.
            System.Collections.Hashtable parameters = new System.Collections.Hashtable();
            parameters.Add("QueryResult", rsltCrt);
            parameters.Add("Process", checkProcess);
            parameters.Add("SortedList<int, ResolversList>", resolversList);
            parameters.Add("POLICY_PACK", newPolicy);
            parameters.Add("start", i * threadlenght);
            parameters.Add("end", end > rsltCrt.Count ? rsltCrt.Count : end);
            parameters.Add("i", i);
            parameters.Add("ManualResetEvent", threadEvents[i]);
            parameters.Add("exceptionlist", exceptionList);
            parameters.Add("results", null);
            System.Threading.ThreadPool.QueueUserWorkItem(new System.Threading.WaitCallback(DoCheck), parameters);
          }
          // Blocks until every worker has set its event, which DoCheck does in finally even after
          // a failure.
          System.Threading.ManualResetEvent.WaitAll(threadEvents);

          // Complete is called on every resolver even when a worker failed, and before the
          // exceptions are reported.
          foreach (ResolverGroup s in resolversList.Values)
          {
            foreach (ResolverEntry entry in s.Resolvers)
            {
              entry.Resolver.Complete();
            }
          }

          // Any worker error throws here, so neither the policy update nor the queued error
          // changes are run.
          if (exceptionList.Count > 0)
          {
            System.Text.StringBuilder sbex = new System.Text.StringBuilder();
            foreach(var s in exceptionList)
            {
              sbex.AppendLine(s);
              sbex.AppendLine("========>");
            }
            throw new Exception(sbex.ToString());
          }

          // The policy update runs before the check process.
          ProcessRunner.Run(policyProcess);
          ProcessRunner.Run(checkProcess);
        }
      }
    }

    /// <summary>
    /// Worker body for one slice [start, end) of the link result; it reads the shared state from
    /// the hashtable by the keys set in RunExpertisePolicy. An exception ends the rest of this
    /// worker's slice and is recorded with the worker index under protocolLock. The event is set in
    /// every case.
    /// </summary>
    void DoCheck(object a)
    {
      System.Collections.Hashtable p = (System.Collections.Hashtable)a;
      ExecutionPlan rsltCrt = (ExecutionPlan)p["QueryResult"];
      RaldaVia.Common.Process checkProcess = (RaldaVia.Common.Process)p["Process"];
      SortedList<int, ResolverGroup> resolversList = (SortedList<int, ResolverGroup>)p["SortedList<int, ResolversList>"];
      int start = (int)p["start"];
      int end = (int)p["end"];
      int i = (int)p["i"];
      System.Threading.ManualResetEvent handler = (System.Threading.ManualResetEvent)p["ManualResetEvent"];
      List<string> exceptionList = (List<string>)p["exceptionlist"];

      try
      {
        for (int j = start; j < end; j++)
        {
          PolicyLinkRecord doc = (PolicyLinkRecord)rsltCrt[j];

          // Earlier errors on the link are queued for deletion before new ones are added. The call
          // is under protocolLock, like the other adds to checkProcess.
          foreach (ErrorRecord rz in doc.Errors)
          {
            lock (protocolLock)
            {
              checkProcess.Add(EntityProcess.Delete(rz));
            }
          }

          // Groups are tried in ascending type order, each with a fresh set of pairs.
          foreach (ResolverGroup resolvers in resolversList.Values)
          {
            // The HashSet drops repeated (lexem code, message) pairs, since Tuple compares by
            // value, so one error record is made per distinct pair.
            HashSet<Tuple<string, string>> opers = new HashSet<Tuple<string, string>>();
            foreach (ResolverEntry entry in resolvers.Resolvers)
            {
              List<RaldaVia.Common.Process> issues = new List<RaldaVia.Common.Process>();
              string message;
              if (entry.Resolver.Check(doc, out message, opers, issues))
              {
                // Only lexem resolvers add pairs here; a script resolver's successful Check adds
                // nothing unless it writes to opers itself.
                if (entry.Resolver is IXRARIX.Server.Expertise.LexemResolver)
                {
                  opers.Add(new Tuple<string,string>(
                    ((IXRARIX.Server.Expertise.LexemResolver)entry.Resolver).Criterion.Lexem.Code.ToString(),
                    message));
                }
              }
              // Extra processes a resolver returns are queued on the shared check process under
              // the lock.
              if (issues.Count > 0)
              {
                foreach (RaldaVia.Common.Process issue in issues)
                {
                  lock (protocolLock)
                  {
                    checkProcess.Add(issue);
                  }
                }
              }
            }
            if (opers.Count > 0)
            {
              foreach (Tuple<string, string> t in opers)
              {
                ErrorRecord err = (ErrorRecord)EntityFactory.Create("IES.POLICY_ERROR", true);
                err.SetValue(ErrorRecord.LinkField, doc.Reference);
                // The expertise error is looked up by the lexem code at the current time.
                err.Expertise = (ExpertiseRecord)ExpertiseErrorCache.Instance.Find(t.Item1, DateTime.Now).Reference;
                // Group type 2 gives status 1; type 1 gives status 0.
                if (resolvers.GroupType == 2)
                {
                  err.Status.Set(1);
                }
                else
                {
                  err.Status.Set(0);
                }
                lock (protocolLock)
                {
                  checkProcess.Add(EntityProcess.Insert(err));
                }
              }
              // Once a group has produced errors for a link, later group types are not checked for
              // that link.
              break;
            }
          }
        }
      }
      catch (Exception ex)
      {
        lock (protocolLock)
        {
          exceptionList.Add(string.Format("Поток: {0}, Ошибка: {1}", i, ex.ToString()));
        }
      }
      finally
      {
        handler.Set();
      }
    }

    private partial struct ResolverEntry
    {
      /// <summary>
      /// Pairs a resolver with the criterion it was built from.
      /// </summary>
      public ResolverEntry(IXRARIX.Server.Expertise.IResolver resolver, Criterion criteria)
      {
        Resolver = resolver;
        Criterion = criteria;
      }
    }

    /// <summary>
    /// Resolves a file name against the directory of the executing assembly.
    /// </summary>
    private string GetAssemblyPath(string expr)
    {
      return System.IO.Path.Combine(System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location), expr);
    }

    //Объект для блокировки ссылки на протокол
    private static readonly object protocolLock = new object();

    private partial struct ResolverGroup
    {
      /// <summary>
      /// Holds the resolvers for one group type; every copy of the struct shares the same list.
      /// </summary>
      public ResolverGroup(List<ResolverEntry> resolvers, int type)
      {
        Resolvers = resolvers;
        GroupType = type;
      }
    }
  }
}
