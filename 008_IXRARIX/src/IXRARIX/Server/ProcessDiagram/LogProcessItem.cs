using System;
using System.Linq;
using System.Tools.Logging;
using System.IO;
using BusinessDiagramModel.Core;
using GEst.Expression;
using dotNetX;
using IES.XmlSerializers;
using IXRARIX.Entities;
using IXRARIX.Entities.Attributes;
using BusinessDiagramModel.Core.Executable;
using IProcessObjectWrapper = ao.IProcessObjectWrapper;
using DeferredValue = b1a3fc29d42a4b96aafa9acb47ae70ca.DeferredValue;

namespace IXRARIX.Server.ProcessDiagram
{
    public class LogProcessItem : ProcessItem
    {
        object locker;

        public LogProcessItem(BaseProcessItem other)
            : base(other)
        {
            locker = new object();

            parameters.TryAddToDictionary(
                "FilePath",
                new ProcessItemParameter
                {
                    Code = "FilePath",
                    Name = "Путь сохранения",
                    Type = typeof(String),
                    Default = String.Empty
                });
            parameters.TryAddToDictionary(
                "ContentLine",
                new ProcessItemParameter
                {
                    Code = "ContentLine",
                    Name = "Шаблон строки",
                    Type = typeof(Lexem),
                    Default = null,
                    Parameter = "Value"
                });
            if (this.ContentLine == null)
                this.parameters["ContentLine"].Parameter = "Value";
        }

        public LogProcessItem()
            : this(new BaseProcessItem())
        { }

        #region - Вспомогательные методы -

        private string FilePath
        {
            get { return (string)parameters["FilePath"].Value; }
        }

        private Lexem ContentLine
        {
            get { return (Lexem)parameters["ContentLine"].Value; }
        }

        #endregion

        #region - Методы доступа к данным -

        protected override void DoProcess(BaseProcessInfo baseInfo, BaseProcessObject basePo)
        {
            ProcessInfo info = (ProcessInfo)baseInfo;
            PROCESS_OBJECT_SCHET po = (PROCESS_OBJECT_SCHET)(IProcessObjectWrapper)basePo;

            ProcessObjectSchetCheckPropertyParser parser = new ProcessObjectSchetCheckPropertyParser();
            ProcessDiagramEntityManager.Fill(parser, po);

            ProcessDiagramEntityManager.GetAdaptationInfo(parser);
            ProcessDiagramEntityManager.ProcessAttributeLink(parser);
            var val = parser.Calculate(this.ContentLine, po, null);
            if (val is DeferredValue)
                val = ProcessDiagramLexemHelper.TryFormatErrorObject((DeferredValue)val);

            string textLine = String.Concat("\r\n", DateTime.Now.ToString("dd-MM-yy HH:mm "), val.ToString());
            lock (locker)
            {
                File.AppendAllText(this.FilePath, textLine);
            }
        }
        #endregion
    }
}
