/*
 * Defines a diagram step that appends one log line per processed object to a text file. The
 * ContentLine expression is evaluated against the account process object, stamped with the current
 * time and appended to the file at FilePath. Appends are done under a per-instance lock, so
 * concurrent runs of the same step write whole lines one after another.
 */
using System;
using System.Linq;
using System.IO;
using BusinessDiagramModel.Core;
using GEst.Expression;
using dotNetX;
using IXRARIX.Entities;
using BusinessDiagramModel.Core.Executable;

namespace IXRARIX.Server.ProcessDiagram
{
    public class LogProcessItem : ProcessItem
    {
        /// <summary>
        /// Per instance, so two LogProcessItem objects writing to the same path are not serialised
        /// against each other.
        /// </summary>
        object locker;

        public LogProcessItem(BaseProcessItem other)
            : base(other)
        {
            locker = new object();

            Parameters.TryAddToDictionary(
                "FilePath",
                new ProcessItemParameter
                {
                    Name = "FilePath",
                    Description = "Путь сохранения",
                    SystemType = typeof(String),
                    Value = String.Empty
                });
            Parameters.TryAddToDictionary(
                "ContentLine",
                new ProcessItemParameter
                {
                    Name = "ContentLine",
                    Description = "Шаблон строки",
                    SystemType = typeof(Lexem),
                    Value = null,
                    Mode = "Value"
                });
            if (this.ContentLine == null)
                this.Parameters["ContentLine"].Mode = "Value";
        }

        public LogProcessItem()
            : this(new BaseProcessItem())
        { }

        #region - Вспомогательные методы -

        private string FilePath
        {
            get { return (string)Parameters["FilePath"].Value; }
        }

        private Lexem ContentLine
        {
            get { return (Lexem)Parameters["ContentLine"].Value; }
        }

        #endregion

        #region - Методы доступа к данным -

        protected override void DoProcess(BaseProcessInfo baseInfo, BaseProcessObject basePo)
        {
            ProcessInfo info = (ProcessInfo)baseInfo;
            PROCESS_OBJECT_SCHET po = (PROCESS_OBJECT_SCHET)((ProcessObject)basePo).Object;

            // ContentLine must be set; a null expression, or a null result reaching ToString
            // below, throws and no line is written.
            var val = this.ContentLine.Evaluate(po, null);

            // The line starts with CRLF, then the time as dd-MM-yy HH:mm and a space, then the
            // value's text, so each entry begins on a new line and the file opens with an empty
            // one.
            string textLine = String.Concat("\r\n", DateTime.Now.ToString("dd-MM-yy HH:mm "), val.ToString());
            lock (locker)
            {
                System.IO.File.AppendAllText(this.FilePath, textLine);
            }
        }
        #endregion
    }
}
