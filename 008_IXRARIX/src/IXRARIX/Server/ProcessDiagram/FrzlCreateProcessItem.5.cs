/*
 * This workflow item asks for an FRZL message to be created for a PROCESS_OBJECT_SCHET. When
 * configured, it repeats the request until related SCHET_ZAP rows stop matching a condition. Three
 * parameters drive it: the attempt count, the wait time and a condition lexeme. DoProcess adds
 * CreateFrzlMessage steps, and waitResult polls the database between attempts. BuildResult reports
 * the entity paths the lexeme reads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.IO;
using System.Xml.Serialization;
using System.ServiceModel.Channels;
using RaldaVia.Common;
using RaldaVia.Entities;
using CoreFramework.Lexemes;
using GEst.Expression;

using IXRARIX.Common.ProcessDiagram;
using IXRARIX.Entities;
using System.Threading;


namespace IXRARIX.Server.ProcessDiagram
{
    public class FrzlCreateProcessItem : ProcessItem, IProcessItem
    {
        /// <summary>
        /// The defaults are 3 attempts, 60 seconds and no lexeme. With these defaults only one
        /// attempt is made, because waitResult returns true at once when there is no lexeme.
        /// </summary>
        public FrzlCreateProcessItem()
        {
            _parameters.Add("LoopIteration", new IXRARIX.Common.ProcessDiagram.ProcessItemParameter
            {
                Name = "LoopIteration",
                Description = "Количество попыток",
                TypeName = typeof(int).AssemblyQualifiedName,
                Value = 3
            });
            _parameters.Add("WaitSeconds", new IXRARIX.Common.ProcessDiagram.ProcessItemParameter
            {
                Name = "WaitSeconds",
                Description = "Максимальное время ожидания в секундах",
                TypeName = typeof(int).AssemblyQualifiedName,
                Value = 60
            });
            _parameters.Add("LoopLexem", new ProcessItemParameter
            {
                Name = "LoopLexem",
                Description = "Лексема для повторного запроса",
                TypeName = typeof(GEst.Expression.Lexem).AssemblyQualifiedName,
                Value = null,
                Category = "Condition",
                CategoryEntityName = "IES.SCHET_ZAP"
            });
        }

        private int WaitSeconds
        {
            get
            {
                return (int)(_parameters["WaitSeconds"] is null ? null : GetValue(_parameters["WaitSeconds"]));
            }
        }

        private int LoopIteration
        {
            get
            {
                return (int)(_parameters["LoopIteration"] is null ? null : GetValue(_parameters["LoopIteration"]));
            }
        }

        private Lexem LoopLexem
        {
            get
            {
                if (_parameters["LoopLexem"] is null) return default(Lexem);
                return (Lexem)GetValue(_parameters["LoopLexem"]);
            }
        }



        #region IProcessItem Members

        public ColumnSet BuildResult(ProcessContext context)
        {
            var result = new ColumnSet();
            // Without a lexeme no paths are requested; otherwise the paths it reads are registered
            // under IES.PROCESS_OBJECT_SCHET.
            if (LoopLexem != null)
                result[new EntityPathSegment("IES.PROCESS_OBJECT_SCHET")].AddRange(LoopLexem.GetPaths(null));
            return result;
        }



        #endregion

        protected override bool DoProcess(ProcessInfo info, IXRARIX.Entities.PROCESS_OBJECT schetWork)
        {

            PROCESS_OBJECT_SCHET pos = (PROCESS_OBJECT_SCHET)schetWork;

            // Fewer than one attempt or a wait under 10 seconds turns retrying off: a single step
            // is added, and it carries no lexeme property.
            if (LoopIteration < 1 || WaitSeconds < 10)
            {
                RaldaVia.Common.Processing.AddStep(new RaldaVia.Common.Process("CreateFrzlMessage", pos));
            }
            else
            {
                for (int i = 0; i < LoopIteration; i++)
                {
                    var proc = new RaldaVia.Common.Process("CreateFrzlMessage", pos);
                    if (!(LoopLexem is null))
                    {
                        proc.SetProperty("LoopIteration", LoopLexem);
                    }
                    RaldaVia.Common.Processing.AddStep(proc);
                    // A true result ends retrying early. After the last failed wait the loop
                    // simply ends, and the method returns true either way.
                    if (waitResult(LoopLexem, pos))
                        return true;
                }
            }
            return true;
        }

        private bool waitResult(PathSegment lexem, IXRARIX.Entities.PROCESS_OBJECT_SCHET pos)
        {
            // A missing lexeme or object counts as success, so no polling happens.
            if (lexem is null || pos is null) return true;
            int timeout = WaitSeconds;

            // The query selects SCHET_ZAP rows that match the lexeme and whose sipSchet references
            // this object. It reads them on a new connection under snapshot isolation.
            ConditionGroup exp = new ConditionGroup();
            exp.Add(lexem);
            exp.Add(new FieldCondition(new GEst.Expression.Path(SCHET_ZAP.sipSchet), new EntityReference(pos.UNID, (string)null)));
            QueryRequest getEntityCommand = new QueryRequest("IES.SCHET_ZAP", exp);
            getEntityCommand.Connection = new RaldaVia.Entities.DBConnection();
            {
                getEntityCommand.RetryCount = 1;
            getEntityCommand.IsolationLevel = System.Data.IsolationLevel.Snapshot;
            }
            DateTime timeoutTime = DateTime.Now;
            // Each pass sleeps 30 seconds before it queries. With WaitSeconds 60 the checks run at
            // about 30 and 60 seconds elapsed, and then the loop exits because 60 is not under 60.
            // With WaitSeconds 10 there is one check, after 30 seconds.
            while ((DateTime.Now - timeoutTime).TotalSeconds < timeout)
            {
                Thread.Sleep(new TimeSpan(0, 0, 30));
                // When no matching rows are left, the awaited result has arrived.
                if (getEntityCommand.GetData().Count <= 0)
                {
                    return true;
                }
            }

            return false;
        }

    }
}
