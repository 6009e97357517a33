/*
 * A process-diagram step that runs the CreateFrzlMessage process for a PROCESS_OBJECT_SCHET,
 * optionally repeating it until no SCHET_ZAP records match a configured condition. Three
 * parameters set the repeat count, the wait time and the condition lexem. DoProcess drives the
 * runs and waitResult polls the database between them. GetRequiredAttributes declares the object
 * path the condition needs.
 */
using Eventive.Objects.Runtime.Business;
using FOMS.Common.Helpers.Csv;
using IXRARIX.Common.ProcessDiagram;
using IXRARIX.Entities;
using IES.FRZL.Extensions;
using System;
using System.ComponentModel.DataAnnotations;

namespace IXRARIX.Server.ProcessDiagram
{
    public class FrzlCreateProcessItem : ProcessItem, IRequiredAttributesProvider
    {
        public FrzlCreateProcessItem() : base()
        {
            _parameters.Add("LoopIteration", new()
            {
                Name = nameof(LoopIteration),
                Description = string.Empty,
                ParamType = typeof(int),
                Value = 3,
            });
            
            _parameters.Add("WaitSeconds", new()
            {
                Name = nameof(WaitSeconds),
                Description = string.Empty,
                ParamType = typeof(int),
                Value = 60,
            });

            // The lexem is bound to the Condition attribute of IES.SCHET_ZAP, which is the entity
            // queried while waiting.
            _parameters.Add("LoopLexem", new()
            {
                Name = nameof(LoopLexem),
                Description = string.Empty,
                ParamType = typeof(GEst.Expression.Lexem),
                Value = null,
                AttributeName = "Condition",
                AttributePath = $"{nameof(IES)}.{nameof(SCHET_ZAP)}"
            });
        }

        private int WaitSeconds => (int)_parameters[nameof(WaitSeconds)]?.Value;
        private int LoopIteration => (int)_parameters[nameof(LoopIteration)]?.Value;
        private GEst.Expression.Lexem LoopLexem => (GEst.Expression.Lexem)_parameters[nameof(LoopLexem)]?.Value;
        public DiagramContext GetRequiredAttributes(IOContext context)
        {
            var result = new DiagramContext();
            if (this.LoopLexem != null)
                result.Add(new GEst.Expression.ObjectPath("IES.PROCESS_OBJECT_SCHET", this.LoopLexem));
            return result;
        }
        protected override bool DoProcess(ProcessInfo info, ProcessObject po)
        {
            PROCESS_OBJECT_SCHET pos = po as PROCESS_OBJECT_SCHET;

            // A repeat count below one or a wait under ten seconds falls back to a single run with
            // no polling.
            if (LoopIteration < 1 || WaitSeconds < 10)
                new RaldaVia.Common.Process("CreateFrzlMessage", pos).Execute();
            else
            {
                // With the defaults of 3 and 60, the process runs at most three times. The loop
                // ends early once waitResult finds no matching records, and a null LoopLexem ends
                // it after the first run.
                for (int i = 0; i < this.LoopIteration; i++)
                {
                    var process = new RaldaVia.Common.Process("CreateFrzlMessage", pos);
                    if (this.LoopLexem != null)
                        process.SetParameter("LoopIteration", this.LoopLexem);
                    process.Execute();
                    if (waitResult(this.LoopLexem, pos))
                        return true;
                }
            }
            return true;
        }
        bool waitResult(GEst.Expression.Lexem lexem, PROCESS_OBJECT_SCHET pos)
        {
            if (lexem == null || pos == null)
                return true;
            var WaitSeconds = this.WaitSeconds;
            // The lexem is combined with a match of sipSchet to the object's IdSchet, so only
            // records of this schet are counted.
            var conditional = new GEst.Expression.Operation.OpLogical(lexem, new GEst.Expression.Path(SCHET_ZAP.sipSchet) == new GEst.Expression.Constant(pos.IdSchet));
            var query = new GEst.Query("IES.SCHET_ZAP", conditional)
            {
                Group = new() { IsGroup = false, OneRecordPerGroup = true },
                IsolationLevel = System.Data.IsolationLevel.Snapshot
            };
            var date = DateTime.Now;
            while (DateTime.Now.Subtract(date).TotalSeconds < WaitSeconds)
            {
                var result = this.IOContext.Execute(query);
                // A positive first cell means matching records remain, so the step sleeps 30
                // seconds and queries again. With WaitSeconds at 60, this queries at about 0 and
                // 30 seconds and then returns false.
                if (result.Count > 0 && (result[0, 0] as int?) > 0)
                {
                    System.Threading.Thread.Sleep(new TimeSpan(0, 0, 30));
                }
                else
                {
                    return true;
                }
            }
            return false;
        }
    }
}
