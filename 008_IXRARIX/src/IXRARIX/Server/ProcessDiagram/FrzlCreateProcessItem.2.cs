/*
 * Process diagram step that queues a CreateFrzlMessage package for a PROCESS_OBJECT_SCHET and,
 * when configured, repeats it in a loop. After each package it polls IES.SCHET_ZAP for rows of the
 * same schet that match a condition lexem. Once none match, the loop ends early. Every path
 * returns true.
 */
using ExpressionExtension;
using GEst.Expression;
using IXRARIX.Common;
using IXRARIX.Common.ProcessDiagram;
using IXRARIX.Entities;
using System;
using RaldaVia.Common;
using RaldaVia.Entities;

namespace IXRARIX.Server.ProcessDiagram
{
    public class FrzlCreateProcessItem : ProcessItem
    {
        public FrzlCreateProcessItem()
        {
            // The defaults give three attempts with up to 60 seconds of polling each.
            _parameters.Add("LoopIteration", new ProcessItemParameter()
            {
                ID = "LoopIteration",
                Name = "",
                NetType = typeof(int),
                ValueObject = 3,
                Caption = "Шаг цикла",
                SourceEntity = ""
            });
            _parameters.Add("WaitSeconds", new ProcessItemParameter()
            {
                ID = "WaitSeconds",
                Name = "",
                NetType = typeof(int),
                ValueObject = 60,
                Caption = "Шаг цикла",
                SourceEntity = ""
            });

            _parameters.Add("LoopLexem", new ProcessItemParameter()
            {
                ID = "LoopLexem",
                Name = "",
                NetType = typeof(Lexem),
                ValueObject = null,
                Caption = "Условие",
                SourceEntity = "IES.SCHET_ZAP"
            });
        }

        /// <summary>
        /// A null ValueObject converts to 0, which sends DoProcess down the single-package branch.
        /// </summary>
        private int WaitSeconds => Convert.ToInt32(_parameters["WaitSeconds"]?.ValueObject);

        private int LoopIteration => Convert.ToInt32(_parameters["LoopIteration"]?.ValueObject);

        private Lexem LoopLexem => (Lexem)_parameters["LoopLexem"]?.ValueObject;
        public override LoadPlan GetRequiredAttributes(ExpressionExtensionContext context)
        {
            LoadPlan ret = new LoadPlan();
            if (this.Schema != null)
                ret.Add(new ProcessObjectAttributes("IES.PROCESS_OBJECT_SCHET", this.Schema.Expression));
            return ret;
        }

        protected override bool DoProcess(ProcessInfo info, Kernel.ProcessContext po)
        {
            var poSchet = po as PROCESS_OBJECT_SCHET;
            // A count below 1 or a wait under 10 seconds disables looping. For example,
            // LoopIteration 3 with WaitSeconds 5 pushes one package.
            if (this.LoopIteration < 1 || this.WaitSeconds < 10)
            {
                Common.ComBus.PushPackage(new Process("CreateFrzlMessage", poSchet));
            }
            else
            {
                for (int i = 0; i < this.LoopIteration; i++)
                {
                    var process = new Process("CreateFrzlMessage", poSchet);
                    if (this.Schema != null)
                        process.Params.Add("LoopIteration", this.Schema.Expression);
                    Common.ComBus.PushPackage(process);
                    
                    // True ends the loop. False means the wait ran out while matches remained, so
                    // another package is pushed.
                    if (this.waitResult(this.LoopLexem, poSchet))
                    {
                        return true;
                    }
                }
            }

            return true;
        }
        private bool waitResult(CoefficientFunction lexem, PROCESS_OBJECT_SCHET pos)
        {
            // With no condition or no object there is nothing to poll, so the loop stops after the
            // first package.
            if (lexem == null || pos == null)
            {
                return true;
            }

            var waitsec = this.WaitSeconds;

            // The configured condition and a sipSchet-equals-Schet comparison are nested in one
            // logical lexem, and only one row is read under snapshot isolation.
            var l = new LogicalLexem();
            l.Nested.Add(lexem);
            l.Nested.Add(new BinaryLexem(new Path(SCHET_ZAP.sipSchet), new ConstantLexem(pos.Schet)));
            var ps = new ProcessSelect("IES.SCHET_ZAP", l);
            ps.TransactionOptions = new System.Transactions.TransactionOptions() { Timeout = new TimeSpan(), IsolationLevel = System.Transactions.IsolationLevel.Snapshot };
            ps.RowsCount = 1;
            ps.TransactionIsolationLevel = System.Data.IsolationLevel.Snapshot;
            var waitTime = DateTime.Now;
            // Each positive result sleeps 30 seconds. With WaitSeconds 60 the query runs at about
            // 0 and 30 seconds, and then false is returned.
            while (DateTime.Now.Subtract(waitTime).TotalSeconds < waitsec)
            {
                var list = ps.Process();
                if (list.Count > 0 && Convert.ToInt32(list[0][0] ?? 0) > 0)
                {
                    System.Threading.Thread.Sleep(new TimeSpan(0, 0, 30));
                }
                else
                {
                    // No row, or a first value that is not positive, counts as the condition being
                    // met.
                    return true;
                }
            }

            return false;
        }
    }
}
