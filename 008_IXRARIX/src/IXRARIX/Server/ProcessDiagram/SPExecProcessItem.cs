/*
 * Defines a diagram step that runs a stored procedure for the current account object. SPName names
 * the procedure, and SPParams maps parameter names to expressions. Each expression is evaluated
 * against the account object and the results are gathered into a Hashtable keyed by parameter
 * name. The procedure process is then created with that table and run; nothing is read back from
 * it.
 */
using System;
using System.Collections;
using BusinessDiagramModel.Core;
using RaldaVia.Common;
using GEst.Expression;
using IXRARIX.XmlSerializers;
using dotNetX;
using IXRARIX.Entities;
using BusinessDiagramModel.Core.Executable;

namespace IXRARIX.Server.ProcessDiagram
{
    [Serializable]
    public class SPExecProcessItem : ProcessItem
    {
        public SPExecProcessItem(BaseProcessItem other)
            : base(other)
        {
            Parameters.TryAddToDictionary(
                "SPName",
                new ProcessItemParameter
                {
                    Name = "SPName",
                    Description = "Имя хранимой процедуры",
                    SystemType = typeof(String),
                    Value = String.Empty
                });
            Parameters.TryAddToDictionary(
                "SPParams",
                new ProcessItemParameter
                {
                    Name = "SPParams",
                    Description = "Параметры хранимой процедуры",
                    SystemType = typeof(XmlSerializableDictionary<string, Lexem>),
                    Value = new XmlSerializableDictionary<string, Lexem>()
                });
        }

        public SPExecProcessItem()
            : this(new BaseProcessItem())
        { }

        #region - Вспомогательные методы -

        private string SPName
        {
            get { return (string)Parameters["SPName"].Value; }
        }

        private XmlSerializableDictionary<string, Lexem> SPParams
        {
            get { return (XmlSerializableDictionary<string, Lexem>)Parameters["SPParams"].Value; }
        }
        #endregion

        protected override void DoProcess(BaseProcessInfo baseInfo, BaseProcessObject basePo)
        {
            ProcessInfo info = (ProcessInfo)baseInfo;
            PROCESS_OBJECT_SCHET po = (PROCESS_OBJECT_SCHET)((ProcessObject)basePo).Object;

            // Hashtable.Add throws on a duplicate key, but the keys come from a dictionary and so
            // are already distinct.
            var h_params = new Hashtable();
            foreach (var item in this.SPParams)
            {
                object val = item.Value.Evaluate(po);
                h_params.Add(item.Key, val);
            }
            // All values are computed before the procedure process is created, so an expression
            // that throws means the procedure never runs.
            var proc = GEst.Processes.ExecStoredProcedureProcess.Create(this.SPName, h_params);
            proc.Run();
        }
    }
}
