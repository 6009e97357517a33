/*
 * Defines a diagram step that starts another named process for the current account object.
 * ProcName names the process, and ProcParams maps parameter names to expressions. Each expression
 * is evaluated against the account object and its value is set on the new process before Run is
 * called, so every parameter is in place when that process starts.
 */
using System;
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
    public class ProcessRunProcessItem : ProcessItem
    {
        public ProcessRunProcessItem(BaseProcessItem other)
            : base(other)
        {
            Parameters.TryAddToDictionary(
                "ProcName",
                new ProcessItemParameter
                {
                    Name = "ProcName",
                    Description = "Имя запускаемого процесса",
                    SystemType = typeof(String),
                    Value = String.Empty
                });
            Parameters.TryAddToDictionary(
                "ProcParams",
                new ProcessItemParameter
                {
                    Name = "ProcParams",
                    Description = "Параметры запускаемого процесса",
                    SystemType = typeof(XmlSerializableDictionary<string, Lexem>),
                    Value = new XmlSerializableDictionary<string, Lexem>()
                });
        }

        public ProcessRunProcessItem()
            : this(new BaseProcessItem())
        { }

        #region - Вспомогательные методы -

        private string ProcName
        {
            get { return (string)Parameters["ProcName"].Value; }
        }

        private XmlSerializableDictionary<string, Lexem> ProcParams
        {
            get { return (XmlSerializableDictionary<string, Lexem>)Parameters["ProcParams"].Value; }
        }
        #endregion

        protected override void DoProcess(BaseProcessInfo baseInfo, BaseProcessObject basePo)
        {
            ProcessInfo info = (ProcessInfo)baseInfo;
            PROCESS_OBJECT_SCHET po = (PROCESS_OBJECT_SCHET)((ProcessObject)basePo).Object;

            // The account object is passed to the new process as well as serving as the context
            // for the parameter expressions.
            var proc = new Process(this.ProcName, po);
            // An empty map starts the process with no parameters set. An expression that throws
            // stops the step before Run.
            foreach (var item in this.ProcParams)
            {
                object val = item.Value.Evaluate(po);
                proc.SetParameterValue(item.Key, val);
            }
            proc.Run();
        }
    }
}
