using System;
using System.Collections;
using System.Tools.Logging;
using BusinessDiagramModel.Core;
using RaldaVia.Common;
using GEst.Expression;
using IES.XmlSerializers;
using IXRARIX.Entities;
using System.Tools;
using IXRARIX.Entities.Attributes;
using BusinessDiagramModel.Core.Executable;
using IProcessObjectWrapper = ao.IProcessObjectWrapper;
using DeferredValue = b1a3fc29d42a4b96aafa9acb47ae70ca.DeferredValue;

namespace IXRARIX.Server.ProcessDiagram
{
    [Serializable]
    public class SPExecProcessItem : ProcessItem
    {
        public SPExecProcessItem(BaseProcessItem other)
            : base(other)
        {
            parameters.TryAddToDictionary(
                "SPName",
                new ProcessItemParameter
                {
                    Code = "SPName",
                    Name = "Имя хранимой процедуры",
                    Type = typeof(String),
                    Default = String.Empty
                });
            parameters.TryAddToDictionary(
                "SPParams",
                new ProcessItemParameter
                {
                    Code = "SPParams",
                    Name = "Параметры хранимой процедуры",
                    Type = typeof(XmlSerializableDictionary<string, Lexem>),
                    Default = new XmlSerializableDictionary<string, Lexem>()
                });
        }

        public SPExecProcessItem()
            : this(new BaseProcessItem())
        { }

        #region - Вспомогательные методы -

        private string SPName
        {
            get { return (string)parameters["SPName"].Value; }
        }

        private XmlSerializableDictionary<string, Lexem> SPParams
        {
            get { return (XmlSerializableDictionary<string, Lexem>)parameters["SPParams"].Value; }
        }
        #endregion

        protected override void DoProcess(BaseProcessInfo baseInfo, BaseProcessObject basePo)
        {
            ProcessInfo info = (ProcessInfo)baseInfo;
            PROCESS_OBJECT_SCHET po = (PROCESS_OBJECT_SCHET)(IProcessObjectWrapper)basePo;

            var h_params = new Hashtable();
            foreach (var item in this.SPParams)
            {
                object val = ProcessDiagramLexemHelper.Calculate(item.Value, po);
                if (val is DeferredValue)
                    val = ProcessDiagramLexemHelper.TryFormatErrorObject((DeferredValue)val);
                h_params.Add(item.Key, val);
            }
            var proc = ExecProcedure.NewInstance(this.SPName, h_params);
            proc.Execute();
        }
    }
}
