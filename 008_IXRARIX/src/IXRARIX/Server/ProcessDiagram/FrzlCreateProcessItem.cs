using System;
using System.Collections.Generic;
using System.Linq;
using BusinessDiagramModel.Core.Elements;
using BusinessDiagramModel.Core;
using GEst.Expression;
using RaldaVia.Entities.Expressions;
using BusinessDiagramModel.Core.DAO;
using IXRARIX.Entities;
using System.Threading;
using dotNetX;

namespace IXRARIX.Server.ProcessDiagram
{
    /// <summary>
    /// Workflow step that queues "CreateFrzlMessage" for an invoice process object, then polls for
    /// the reply and requeues until it arrives or the attempts run out.
    /// </summary>
    public class FrzlCreateProcessItem : BusinessDiagramModel.Core.Executable.ProcessItem, IProcessItemRetry
    {
        public FrzlCreateProcessItem(BaseProcessItem other)
            : base(other)
        {
            Parameters.TryAddToDictionary("LoopIteration", new ProcessItemParameter
            {
                Name = "LoopIteration",
                Comment = "Количество попыток",
                VCValueType = typeof(int),
                Value = 3
            });
            Parameters.TryAddToDictionary("WaitSeconds", new ProcessItemParameter
            {
                Name = "WaitSeconds",
                Comment = "Максимальное время ожидания в секундах",
                VCValueType = typeof(int),
                Value = 60
            });



            Parameters.TryAddToDictionary("LoopLexem", new ProcessItemParameter
            {
                Name = "LoopLexem",
                Comment = "Лексема для повторного запроса",
                VCValueType = typeof(Lexem),
                Value = null,
                ExplicitTypeName = "Condition",
                MappingObjectTypeName = "IES.SCHET_ZAP"
            });
            // Parameters that were already present are kept by TryAddToDictionary, so missing type
            // and mapping names are filled in here.
            if (Parameters["LoopLexem"].ExplicitTypeName == null)
                Parameters["LoopLexem"].ExplicitTypeName = "Condition";
            if (Parameters["LoopLexem"].MappingObjectTypeName == null)
                Parameters["LoopLexem"].MappingObjectTypeName = "IES.SCHET_ZAP";
        }
        [BusinessDiagramModel.Core.ConfigureMethod]
        public FrzlCreateProcessItem()
            : this(new BaseProcessItem())
        { }



        /// <summary>
        /// These casts throw if a stored value is null or of another type.
        /// </summary>
        int WaitSeconds { get => (int)Parameters["WaitSeconds"].Value; }
        int LoopIteration { get { return (int)Parameters["LoopIteration"].Value; } }
        Lexem LoopLexem { get { return (Lexem)Parameters["LoopLexem"].Value; } }

        public AttributeList GetRequiredAttributes(IProcessContext context)
        {
            AttributeList result = new AttributeList();
            // The filter is attached only when a lexem is configured; otherwise the list is
            // returned empty.
            if (LoopLexem != null)
                result.Add(new EntityTypeLookup.EntityReference("IES.PROCESS_OBJECT_SCHET")).Filter = LoopLexem.Translate(null);
            return result;
        }

        protected override void DoProcess(BaseProcessInfo baseInfo, BaseProcessObject basePo)
        {
            var info = (ProcessInfo)baseInfo;
            var pos = (PROCESS_OBJECT_SCHET)((IProcessObjectWrapper)basePo).InnerObject;
            // With fewer than 1 attempt or under 10 seconds of waiting, the message is queued once
            // with no LoopIteration argument and nothing is awaited.
            if (LoopIteration < 1 || WaitSeconds < 10)
            {
                Core.ExecQueue.Append(new RaldaVia.Common.Process("CreateFrzlMessage", pos));
                return;
            }
            
            // Each pass queues a new request, so in the worst case LoopIteration requests are
            // sent, each followed by a full wait.
            for (int i = 0; i < LoopIteration; i++)
            {
                RaldaVia.Common.Process prc = new RaldaVia.Common.Process("CreateFrzlMessage", pos);
                if(LoopLexem != null)
                    prc.Add("LoopIteration", LoopLexem);
                Core.ExecQueue.Append(prc);
                if (WaitResult(LoopLexem, pos))
                    return;
            }
        }


        private bool WaitResult(ExpressionCore.PathSegment lexem, PROCESS_OBJECT_SCHET pos)
        {
            // With no lexem there is nothing to poll, so each request counts as answered and the
            // loop runs only once.
            if (lexem == null || pos == null)
                return true;
            //ждем ответа 
            int ws = WaitSeconds;

            var DirtyFilter = new ConditionGroup();
            DirtyFilter.Add(lexem);
            DirtyFilter.Add(new FilterModel.FilterCondition(new Path(SCHET_ZAP.sipSchet), new ConstantValue(pos.Schet, null)));

            EntityRecord rowQuery =
                new EntityRecord("IES.SCHET_ZAP", DirtyFilter);
            // Count 1 limits the search to one row, and snapshot isolation reads committed data
            // without blocking writers.
            rowQuery.Transaction = new QueryOptions();
            rowQuery.Transaction.Count = 1;
            rowQuery.Transaction.IsolationLevel = System.Data.IsolationLevel.Snapshot;

            DateTime start = DateTime.Now;

            // Elapsed time is rounded to whole seconds, and each busy poll sleeps 30 seconds, so
            // the loop can overrun the limit. With WaitSeconds 60 there are at most about three
            // polls, the last starting near 60 seconds.
            while (Convert.ToInt32((DateTime.Now - start).TotalSeconds) < ws)
            {
                var res = RaldaVia.Entities.ESEntityContext.Search(rowQuery);
                if (res.Count > 0)
                {
                    // A positive first column in the first row means the reply is still pending,
                    // so it sleeps and polls again. No row, or a non-positive or non-int value,
                    // ends the wait as finished.
                    if ((res.RecordSet[0, 0] as int?).GetValueOrDefault() > 0)
                    {
                        Thread.Sleep(new TimeSpan(0, 0, 30));
                        continue;
                    }
                }
                return true;
            }
            return false;
        }

    }
}
