/*
 * A process step launches the CreateFrzlMessage process for an invoice object and retries it until
 * a reply is seen or the attempts run out. The constructor registers three editable parameters
 * with defaults, and the properties read them back on every access. DoProcess starts each attempt
 * in the background and then calls WaitResult. WaitResult polls the IES.SCHET_ZAP records of the
 * invoice that the lexem matches and reports whether they are gone within the wait time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BusinessDiagramModel.Core;
using GEst.Expression;
using IXRARIX.Entities;
using System.Threading;
using dotNetX;

namespace IXRARIX.Server.ProcessDiagram
{
    public class FrzlCreateProcessItem : BusinessDiagramModel.Core.Executable.ProcessItem, IProcessItemRetry
    {
        public FrzlCreateProcessItem(BaseProcessItem other)
            : base(other)
        {
            Parameters.TryAddToDictionary("LoopIteration", new ProcessItemParameter
            {
                Name = "LoopIteration",
                Description = "Количество попыток",
                SystemType = typeof(int),
                Value = 3
            });
            Parameters.TryAddToDictionary("WaitSeconds", new ProcessItemParameter
            {
                Name = "WaitSeconds",
                Description = "Максимальное время ожидания в секундах",
                SystemType = typeof(int),
                Value = 60
            });



            Parameters.TryAddToDictionary("LoopLexem", new ProcessItemParameter
            {
                Name = "LoopLexem",
                Description = "Лексема для повторного запроса",
                SystemType = typeof(Lexem),
                Value = null,
                Mode = "Condition",
                EntName = "IES.SCHET_ZAP"
            });
            // Parameters that were already present are kept by TryAddToDictionary, so missing mode
            // and entity names are filled in here.
            if (Parameters["LoopLexem"].Mode == null)
                Parameters["LoopLexem"].Mode = "Condition";
            if (Parameters["LoopLexem"].EntName == null)
                Parameters["LoopLexem"].EntName = "IES.SCHET_ZAP";
        }
        /// <summary>
        /// Starting from an empty base item makes the other constructor add all three parameters
        /// with their defaults.
        /// </summary>
        public FrzlCreateProcessItem()
            : this(new BaseProcessItem())
        { }



        /// <summary>
        /// Unboxing requires the stored value to be an int; any other type throws on read.
        /// </summary>
        int WaitSeconds { get => (int)Parameters["WaitSeconds"].Value; }
        int LoopIteration { get { return (int)Parameters["LoopIteration"].Value; } }
        Lexem LoopLexem { get { return (Lexem)Parameters["LoopLexem"].Value; } }

        protected override void DoProcess(BaseProcessInfo baseInfo, BaseProcessObject basePo)
        {
            var info = (ProcessInfo)baseInfo;
            var pos = (PROCESS_OBJECT_SCHET)((ProcessObject)basePo).Object;
            // Out-of-range settings, such as zero attempts or a wait under 10 seconds, give one
            // background run with no waiting.
            if (LoopIteration < 1 || WaitSeconds < 10)
            {
                System.Threading.Tasks.Task.Run(() => new RaldaVia.Common.Process("CreateFrzlMessage", pos).Run());
                return;
            }
            
            for (int i = 0; i < LoopIteration; i++)
            {
                RaldaVia.Common.Process prc = new RaldaVia.Common.Process("CreateFrzlMessage", pos);
                if(LoopLexem != null)
                    prc.SetParameterValue("LoopIteration", LoopLexem);
                System.Threading.Tasks.Task.Run(() => prc.Run());
                // A true result ends the retries; with the defaults 3 and 60, up to three runs are
                // started, each followed by about a minute of polling.
                if (WaitResult(LoopLexem, pos))
                    return;
            }
        }


        private bool WaitResult(Lexem lexem, PROCESS_OBJECT_SCHET pos)
        {
            // Without a lexem or an object there is nothing to poll, so the first attempt counts
            // as done.
            if (lexem == null || pos == null)
                return true;
            //ждем ответа 
            int ws = WaitSeconds;

            var DirtyFilter = new Criteria();
            DirtyFilter.Add(lexem);
            DirtyFilter.Add(new Criterion(new Path(SCHET_ZAP.sipSchet), new ConstOperand(pos.Schet)));

            Query rowQuery =
                new Query("IES.SCHET_ZAP", DirtyFilter);
            // Top 1 limits the search to one row, and snapshot isolation reads committed data
            // without blocking writers.
            rowQuery.Top = 1;
            rowQuery.IsolationLevel = System.Data.IsolationLevel.Snapshot;

            DateTime start = DateTime.Now;

            // Elapsed seconds are rounded, not truncated; with 60 seconds the query runs at about
            // 0 and 30 seconds, and after the second 30-second sleep the check fails and false is
            // returned.
            while (Convert.ToInt32((DateTime.Now - start).TotalSeconds) < ws)
            {
                var res = rowQuery.Run();
                // A record of the invoice that the lexem still selects means the reply is pending,
                // so it sleeps and polls again; none ends the wait as finished.
                if (res.Count > 0)
                {
                    Thread.Sleep(new TimeSpan(0, 0, 30));
                    continue;
                }
                return true;
            }
            return false;
        }

    }
}
