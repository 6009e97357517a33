/*
 * Defines a diagram step that aborts processing. When its Condition expression, evaluated against
 * the current account process object, yields true, it throws an exception carrying the configured
 * Message. The constructor registers both parameters in the shared Parameters dictionary, and the
 * private getters read them back by the same string keys, so the keys must stay in step. With no
 * condition set, the step does nothing.
 */
using BusinessDiagramModel.Core;
using GEst.Expression;
using IXRARIX.Entities;
using System;
using dotNetX;
using BusinessDiagramModel.Core.Executable;

namespace IXRARIX.Server.ProcessDiagram
{
    [Serializable]
    internal class ExceptionProcessItem : ProcessItem
    {
        public ExceptionProcessItem(BaseProcessItem other)
            : base(other)
        {
            Parameters.TryAddToDictionary(
                "Condition",
                new ProcessItemParameter
                {
                    Name = "Condition",
                    Description = "Условие прерывания",
                    SystemType = typeof(Lexem),
                    Value = null,
                    Mode = "Condition"
                });
            Parameters.TryAddToDictionary(
                "Message",
                new ProcessItemParameter
                {
                    Name = "Message",
                    Description = "Сообщение",
                    SystemType = typeof(String),
                    Value = String.Empty
                });
            // Makes a Condition parameter that has no expression yet still carry the Condition
            // mode.
            if (this.Condition == null)
                this.Parameters["Condition"].Mode = "Condition";
        }

        public ExceptionProcessItem()
            : this(new BaseProcessItem())
        { }

        #region - Вспомогательные методы -

        private Lexem Condition
        {
            get { return (Lexem)Parameters["Condition"].Value; }
        }

        private string Message
        {
            get { return (string)Parameters["Message"].Value; }
        }

        #endregion

        #region - Методы доступа к данным -

        protected override void DoProcess(BaseProcessInfo baseInfo, BaseProcessObject basePo)
        {
            ProcessInfo info = (ProcessInfo)baseInfo;
            ProcessObject po = (ProcessObject)basePo;

            // A null condition skips evaluation entirely, so the Message is never read.
            if (this.Condition != null)
            {
                PROCESS_OBJECT_SCHET t_schet = (PROCESS_OBJECT_SCHET)po.Object;
                object res = this.Condition.Evaluate(t_schet, null);
                // A false result or any non-boolean result lets processing continue.
                if (res is bool && (bool)res == true)
                    throw new Exception(Message);
            }
        }

        #endregion
    }
}
