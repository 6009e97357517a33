using BusinessDiagramModel.Core;
using GEst.Expression;
using IXRARIX.Entities;
using IXRARIX.Entities.Attributes;
using System;
using dotNetX;
using System.Tools.Logging;
using BusinessDiagramModel.Core.Executable;
using IProcessObjectWrapper = ao.IProcessObjectWrapper;

namespace IXRARIX.Server.ProcessDiagram
{
    [Serializable]
    internal class ExceptionProcessItem : ProcessItem
    {
        public ExceptionProcessItem(BaseProcessItem other)
            : base(other)
        {
            parameters.TryAddToDictionary(
                "Condition",
                new ProcessItemParameter
                {
                    Code = "Condition",
                    Name = "Условие прерывания",
                    Type = typeof(Lexem),
                    Default = null,
                    Parameter = "Condition"
                });
            parameters.TryAddToDictionary(
                "Message",
                new ProcessItemParameter
                {
                    Code = "Message",
                    Name = "Сообщение",
                    Type = typeof(String),
                    Default = String.Empty
                });
            if (this.Condition == null)
                this.parameters["Condition"].Parameter = "Condition";
        }

        public ExceptionProcessItem()
            : this(new BaseProcessItem())
        { }

        #region - Вспомогательные методы -

        private Lexem Condition
        {
            get { return (Lexem)parameters["Condition"].Value; }
        }

        private string Message
        {
            get { return (string)parameters["Message"].Value; }
        }

        #endregion

        #region - Методы доступа к данным -

        protected override void DoProcess(BaseProcessInfo baseInfo, BaseProcessObject basePo)
        {
            ProcessInfo info = (ProcessInfo)baseInfo;
            IProcessObjectWrapper po = (IProcessObjectWrapper)basePo;

            if (this.Condition != null)
            {
                PROCESS_OBJECT_SCHET t_schet = (PROCESS_OBJECT_SCHET)po;
                object res = this.Condition.Calculate(t_schet, null);
                if (res is bool && (bool)res == true)
                    throw new Exception(Message);
            }
        }

        #endregion
    }
}
