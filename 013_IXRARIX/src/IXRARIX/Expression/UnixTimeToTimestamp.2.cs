/*
 * Defines the reverse expression function: it evaluates its single operand to a long, turns it
 * into a date offset from a fixed start date, and returns that date as eight bytes. The static
 * constructor registers it by name, and the lexem-list constructor requires one operand.
 * DoCalculation does all the work and returns null for null input.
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
    /// Конвертация UnixTime в Timestamp
    /// </summary>
    [Serializable]
    public class UnixTimeToTimestamp : NFunReal
    {
        public override String GetName()
        {
            return "UnixTimeToTimestamp";
        }

        static UnixTimeToTimestamp()
        {
            RegFuncCalc("UnixTimeToTimestamp", typeof(UnixTimeToTimestamp));
        }

        public UnixTimeToTimestamp()
        {
        }

        protected UnixTimeToTimestamp(SerializationInfo info, StreamingContext context) : this(info.Read<CoreLexem>(context))
        {
        }

        public UnixTimeToTimestamp(BinaryReader reader) : base(reader) { }

        public UnixTimeToTimestamp(LexemList lexemList) : base(lexemList)
        {
            if (lexemList.Count != 1)
            {
                throw new ArgumentException("Количество параметров должно быть 1.");
            }
        }

        public UnixTimeToTimestamp(UnixTimeToTimestamp etalon) : base(etalon) { }

        protected override Object CloneForCore()
        {
            return new UnixTimeToTimestamp(this);
        }

        protected override object DoCalculation(Object mainObj, Hashtable parameters)
        {
            object o = UnixTime.AnalyzeAndCalc(mainObj, parameters);

            if (o == null)
            {
                return null;
            }

            // Other convertible values are coerced with Convert.ToInt64, which can throw for text
            // that is not a number. Objects that are not convertible are rejected.
            if (!(o is long))
            {
                if (o is IConvertible)
                    o = Convert.ToInt64(o);
                else
                    throw new ArgumentException(@"Не верный аргумент функции. Должен быть Int64");
            }

            var date = new DateTime(1900, 1, 1);
            // AddMilliseconds throws if the offset takes the date outside the DateTime range.
            date = date.AddMilliseconds(((long)o - UnixTimeDx));
            // ToOADate counts days from a base two days before the start date, so subtracting 2
            // gives days since the start. That count is multiplied by a million, rounded, and its
            // bytes reversed so the most significant byte comes first on little-endian machines.
            // Example: o equal to UnixTimeDx gives 2 - 2 = 0 and all zero bytes, and 86,400,000 ms
            // later gives 1,000,000.
            return BitConverter.GetBytes((long)Math.Round((date.ToOADate() - 2) * 1000000)).Reverse().ToArray();
        }

        public override void WriteXml(XMLWriter writer)
        {
            writer.GetXmlWriter().WriteStartElement("lx", "UnixTimeToTimestamp", "lexem");
            base.WriteXml(writer);
            writer.GetXmlWriter().WriteEndElement();
        }

        public override String GetValueOperatorName()
        {
            return "UnixTime в метку времени";
        }

        public override DataType CalculateDataType(ExpressionConext context)
        {
            return DataType.BinaryLarge;
        }

        public NOperand UnixTime
        {
            get { return Operands[0]; }
        }
    }
}
