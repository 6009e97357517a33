/*
 * A buffer node in the process diagram. Its constructor adds ProcessCount (default 1) and
 * OrderLexem (default null) to the base parameter dictionary, and typed properties read them back
 * by casting. Its status text always uses the default template, so it ignores the base
 * StatusServiceAnswer parameter.
 */
using IXRARIX.Common.ProcessDiagram;
using IXRARIX.Entities;
using System;
using System.IO;
using RaldaVia.Tools;

namespace IXRARIX.Server.ProcessDiagram
{
    public class BufferProcessItem : ProcessItem
    {
        public BufferProcessItem()
        {
            _parameters.Add("ProcessCount", new ProcessItemParameter()
            {
                Name = "ProcessCount",
                ClintName = "",
                Type = typeof(int),
                Value = 1
            });

            _parameters.Add("OrderLexem", new ProcessItemParameter()
            {
                Name = "OrderLexem",
                ClintName = "",
                Type = typeof(GEst.Expression.Lexem),
                Value = null
            });
        }


        public override string StatusServiceAnswer(PROCESS_IMPORT_OBJECT pio)
        {
            return string.Format("Файл {0} находится в обработке, на стадии {1}",
                Path.GetFileName(pio.FILE_PATH),
                StatusService.ServiceAnswerLabels[GetType()]);
        }

        public int MaxProcessCount
        {
            get
            {
                // Unboxing throws InvalidCastException if Value was replaced by anything other
                // than a boxed int, such as a long.
                return (int)_parameters["ProcessCount"].Value;
            }
        }

        public GEst.Expression.Lexem OrderLexem
        {
            get
            {
                // A null value casts cleanly to null, which is the default.
                return (GEst.Expression.Lexem)_parameters["OrderLexem"].Value;
            }
        }
    }
}
