/*
 * Process-diagram step that starts FRZL message creation for an account object
 * (PROCESS_OBJECT_SCHET) and can wait for the results. It has three parameters: an attempt count
 * (default 3), a maximum wait in seconds (default 60) and a condition on IES.SCHET_ZAP. With too
 * few attempts or too short a wait, it runs "CreateFrzlMessage" once. Otherwise each attempt runs
 * that process and then polls the database for a matching row, and it stops at the first hit.
 * DoProcess returns true on every path.
 */
using GEst.Expression;
using IXRARIX.Common.ProcessDiagram;
using IXRARIX.Entities;
using IXRARIX.Entities.DatabaseAccessAbstraction;
using IXRARIX.Entities.Render;
using IXRARIX.Server.ProcessDiagram;
using SortSpecifications;
using System;
using System.Collections.Generic;
using System.Threading;
using RaldaVia.Common.TimedTask;

namespace IXRARIX.Server.ProcessDiagram
{
    public class FrzlCreateProcessItem : ProcessItem, IProcessItemWithRenderAction
    {
        public FrzlCreateProcessItem()
        {
            _parameters.Add("LoopIteration", new ProcessItemParameter()
            {
                Caption = "Количество попыток",
                Name = "LoopIteration",
                Type = typeof(int),
                Value = 3
            });

            _parameters.Add("WaitSeconds", new ProcessItemParameter()
            {
                Caption = "Максимальное время ожидания в секундах",
                Name = "WaitSeconds",
                Type = typeof(int),
                Value = 60
            });

            _parameters.Add("LoopLexem", new ProcessItemParameter()
            {
                Caption = "Лексема для повторного запроса",
                Name = "LoopLexem",
                Type = typeof(Lexem),
                Value = null,
                ParameterName = "Condition",
                ParameterType = "IES.SCHET_ZAP"
            });

        }

        private int WaitSeconds
        {
            get
            {
                // A null entry or null value gives 0, and 0 sends DoProcess down the single-run
                // path.
                return (int)(_parameters["WaitSeconds"]?.Value ?? 0);
            }
        }

        private int LoopIteration
        {
            get
            {
                return (int)(_parameters["LoopIteration"]?.Value ?? 0);
            }
        }

        private Lexem LoopLexem
        {
            get
            {
                return (Lexem)(_parameters["LoopLexem"]?.Value ?? null);
            }
        }


        #region реализация IProcessItemWithRenderAction

        public PathSelector GetRequiredAttributes(ProcessContext context)
        {
            PathSelector mr = new PathSelector();
            if (context.CurrentObject != null)
            {
                // If CurrentObject is not a PROCESS_OBJECT_SCHET, the key is still set, with a
                // null ID_SCHET.
                mr["PROCESS_OBJECT_SCHET"] = (context.CurrentObject as PROCESS_OBJECT_SCHET)?.ID_SCHET;
            }
            return mr;
        }

        #endregion

        protected override bool DoProcess(ProcessInfo info, ProcessObject po)
        {
            PROCESS_OBJECT_SCHET pos = (PROCESS_OBJECT_SCHET)po;
            // Example: LoopIteration 3 and WaitSeconds 5 give one run with no waiting.
            // LoopIteration 3 and WaitSeconds 60 give up to three runs, each followed by a wait.
            if (LoopIteration < 1 || WaitSeconds < 10)
            {
                Manager.Process(new RaldaVia.Common.Process("CreateFrzlMessage", pos));
            }
            else
            {

                for (int i = 0; i < LoopIteration; i++)
                {

                    RaldaVia.Common.Process loopProcess = new RaldaVia.Common.Process("CreateFrzlMessage", pos);

                    if (_parameters["LoopIteration"] != null)
                    {
                        // The ProcessItemParameter object itself is passed to the child process,
                        // not its integer value.
                        loopProcess.Params.Add("LoopIteration", _parameters["LoopIteration"]);
                    }

                    Manager.Process(loopProcess);

                    // A found row ends the retries. If every attempt times out, the loop falls
                    // through to the same true result.
                    if (waitResult(LoopLexem, pos))
                    {
                        return true;
                    }
                }
            }

            return true;
        }


        /// <summary>
        /// Метод запрашивает данные с какой то интенвальной паузой 30 сек.
        /// Для этого необходимо передать условие иска сущности, которая пишется с сервиса, а также количество секунд, которое
        /// потребуется, чтобы записались все данные.
        /// </summary>
        private bool waitResult(Lexem lexem, PROCESS_OBJECT_SCHET pos)
        {
            
            // With no condition or no account, waiting is skipped and reported as found, so
            // DoProcess makes only its first attempt.
            if (lexem == null || pos == null) return true;

            var tMax = WaitSeconds;

            // Limits SCHET_ZAP rows to this account's ID_SCHET; the AND below combines this with
            // the configured condition.
            PathCondition pathSchet = new PathCondition(new Path(SCHET_ZAP.sipSchet), new BinOperation(true, Operator.BinaryOp_Equal, new PropConstant(pos.ID_SCHET), null));

            AndCondition andLexem = new AndCondition(lexem, pathSchet);

            DMQuery query = new DMQuery("IES.SCHET_ZAP", andLexem)
            {
                DatabaseWorkerFabric = new IESDatabaseWorkerFabric(),
                RetryCount = 1,
                IsolationLevel = System.Data.IsolationLevel.Snapshot
            };


            DateTime d1 = DateTime.Now;

            // Elapsed time is checked before each 30-second sleep, and the query runs after the
            // sleep. Example: with tMax 60, queries run at about 30 s and 60 s. With tMax between
            // 10 and 30, only one query runs, at about 30 s.
            while ((DateTime.Now - d1).TotalSeconds < tMax)
            {
                System.Diagnostics.Debug.WriteLine("Ожидание выполнения запроса счета (передано): " + tMax + " ожидание: " + (DateTime.Now - d1).TotalSeconds);

                Thread.Sleep(new TimeSpan(0, 0, 30));

                List<object[]> records = (List<object[]>)query.Execute(OneRecordMode.No);

                // Any matching row counts as success; the row contents are not examined.
                if (records.Count > 0)
                {
                    return true;
                }
            }
            return false;
        }



    }
}
