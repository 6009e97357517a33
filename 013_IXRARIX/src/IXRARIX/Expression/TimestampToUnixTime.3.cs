/*
 * Defines an expression function that evaluates its single operand to an 8-byte array, reads it as
 * a 64-bit integer and returns a long computed from that integer and UnixTimeDx. The static
 * constructor registers the type by name, the lexem-list constructor insists on one operand, and
 * DoCalculation does the conversion, returning null for a null operand.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using GEst.Common;
using VC.Expressions;
using VC.Expressions.Nodes;
using VC.Utils;

namespace IXRARIX.Expression
{
    /// <summary>
    /// Конвертация Timestamp в UnixTime.
    /// </summary>
    [Serializable]
    public class TimestampToUnixTime : NFunReal
    {
        public override String GetName()
        {
            return "TimestampToUnixTime";
        }

        static TimestampToUnixTime()
        {
            // Registration runs once, before the type is first used, so the function name resolves
            // to this class.
            RegFuncCalc("TimestampToUnixTime", typeof(TimestampToUnixTime));
        }

        public TimestampToUnixTime()
        {
        }

        protected TimestampToUnixTime(SerializationInfo info, StreamingContext context) : this(info.Read<CoreLexem>(context))
        {
        }

        public TimestampToUnixTime(BinaryReader reader) : base(reader) { }

        public TimestampToUnixTime(LexemList lexemList) : base(lexemList)
        {
            // Exactly one lexem is accepted, so zero or two operands throw when the expression is
            // built.
            if (lexemList.Count != 1)
            {
                throw new ArgumentException("Количество параметров должно быть 1.");
            }
        }

        public TimestampToUnixTime(TimestampToUnixTime etalon) : base(etalon) { }

        protected override Object CloneForCore()
        {
            return new TimestampToUnixTime(this);
        }

        protected override object DoCalculation(Object mainObj, Hashtable parameters)
        {
            object o = Timestamp.AnalyzeAndCalc(mainObj, parameters);

            if (o == null)
            {
                return null;
            }

            var b = o as byte[];
            if (b != null && b.Length == 8)
            {
                // The bytes are reversed because BitConverter reads in machine order, so on a
                // little-endian machine the first byte is the most significant. The value is
                // scaled by 86.4 and the cast truncates toward zero: a raw 1000 gives UnixTimeDx +
                // 86400.
                return UnixTimeDx + (long)(BitConverter.ToInt64(b.Reverse().ToArray(), 0) * 86.4);
            }
            // Any non-null result that is not an array of exactly eight bytes ends here.
            throw new ArgumentException(@"Не верный аргумент функции. Должен быть byte[8]");
        }

        public override void WriteXml(XMLWriter writer)
        {
            writer.GetXmlWriter().WriteStartElement("lx", "TimestampToUnixTime", "lexem");
            base.WriteXml(writer);
            writer.GetXmlWriter().WriteEndElement();
        }

        public override String GetValueOperatorName()
        {
            return "Метка времени в UnixTime";
        }

        public override DataType CalculateDataType(ExpressionConext context)
        {
            return DataType.Int64;
        }

        public NOperand Timestamp
        {
            get { return Operands[0]; }
        }
    }
}
