using System;
using System.Tools.Logging;
using BusinessDiagramModel.Core;
using RaldaVia.Common;
using GEst.Expression;
using IES.XmlSerializers;
using IXRARIX.Entities;
using IXRARIX.Entities.Attributes;
using BusinessDiagramModel.Core.Executable;
using IProcessObjectWrapper = ao.IProcessObjectWrapper;
using DeferredValue = b1a3fc29d42a4b96aafa9acb47ae70ca.DeferredValue;

namespace IXRARIX.Server.ProcessDiagram
{
    [Serializable]
    public class ProcessRunProcessItem : ProcessItem
    {
        public ProcessRunProcessItem(BaseProcessItem other)
            : base(other)
        {
            parameters.TryAddToDictionary(
                "ProcName",
                new ProcessItemParameter
                {
                    Code = "ProcName",
                    Name = "Имя запускаемого процесса",
                    Type = typeof(String),
                    Default = String.Empty
                });
            parameters.TryAddToDictionary(
                "ProcParams",
                new ProcessItemParameter
                {
                    Code = "ProcParams",
                    Name = "Параметры запускаемого процесса",
                    Type = typeof(XmlSerializableDictionary<string, Lexem>),
                    Default = new XmlSerializableDictionary<string, Lexem>()
                });
        }

        public ProcessRunProcessItem()
            : this(new BaseProcessItem())
        { }

        #region - Вспомогательные методы -

        private string ProcName
        {
            get { return (string)parameters["ProcName"].Value; }
        }

        private XmlSerializableDictionary<string, Lexem> ProcParams
        {
            get { return (XmlSerializableDictionary<string, Lexem>)parameters["ProcParams"].Value; }
        }
        #endregion

        protected override void DoProcess(BaseProcessInfo baseInfo, BaseProcessObject basePo)
        {
            ProcessInfo info = (ProcessInfo)baseInfo;
            PROCESS_OBJECT_SCHET po = (PROCESS_OBJECT_SCHET)(IProcessObjectWrapper)basePo;

            var proc = new Process(this.ProcName);
            proc.SetEntity(po);
            foreach (var item in this.ProcParams)
            {
                object val = ProcessDiagramLexemHelper.Calculate(item.Value, po);
                if (val is DeferredValue)
                    val = ProcessDiagramLexemHelper.TryFormatErrorObject((DeferredValue)val);
                proc.AddVariable(item.Key, val);
            }
            proc.Execute();
        }
    }
}
