/*
 * Adds two expression functions that convert between an 8-byte timestamp and a long millisecond
 * count: TimestampToUnixTime reads the bytes and UnixTimeToTimestamp writes them. Each registers
 * itself with FunctionLexem by name, takes exactly one argument, clones through a copy constructor
 * and writes itself as an lx element in the lexem XML namespace. Both use the same offset
 * UnixTimeDx, so each inverts the other up to rounding.
 */
using System;
using System.Collections;
using System.Linq;
using System.Text;
using System.Runtime.Serialization;
using System.IO;
using System.Xml;
using PriteTra.Common;
using PriteTra.Expression;
using PriteTra.Expression.v2;
using PriteTra.Entities;


namespace IXRARIX.Expression
{
    [Serializable]
    public class TimestampToUnixTime : FunctionLexem
    {
        public override string FunctionName
        {
            get { return "TimestampToUnixTime"; }
        }

        /// <summary>
        /// The registration runs when the static constructor does, which is on first use of the
        /// type.
        /// </summary>
        static TimestampToUnixTime()
        {
    	    FunctionLexem.RegisterFunction("TimestampToUnixTime", typeof(TimestampToUnixTime));
        }

        public TimestampToUnixTime() :base() { }

        protected TimestampToUnixTime(SerializationInfo info, StreamingContext context)
            : this(PriteTra.Expression.Lexem.FromSerialization(info, context))
        {
        }

        public TimestampToUnixTime(BinaryReader reader) : base(reader) { }

        public TimestampToUnixTime(ExprLexem entity) : this(new ExprLexemList() { entity }) { }

        public TimestampToUnixTime(ExprLexemList lexemList) : base(lexemList) 
        {
            // Any other argument count is rejected when the function is built.
            if (lexemList.Count != 1)
            {
                throw new ArgumentException("Количество параметров должно быть 1.");
            }   	    
        }

        public TimestampToUnixTime(TimestampToUnixTime etalon) : base(etalon) { }

        protected override object CloneInternal()
        {
            return new TimestampToUnixTime(this);
        }

        protected override object InternalEvaluate(object mainObj, Hashtable parameters)
        {
            object val = PriteTra.Expression.Lexem.AsValue(Timestamp.Evaluate(mainObj, parameters));
            // A null argument passes through as null; anything other than exactly 8 bytes throws.
            if (val == null)
            {
                return null;
            }
            else if (val is byte[] && ((byte[])val).Length == 8)
            {
                byte[] ab = (byte[])val;
                // The bytes are reversed before BitConverter.ToInt64, so on a little-endian
                // machine they are read most-significant first. The integer counts millionths of a
                // day, and 24*3600*1E3/1E6 = 86.4 turns it into milliseconds; for example,
                // 1,000,000 gives 86,400,000 added to UnixTimeDx. The cast to long truncates.
                return UnixTimeDx + (long)(BitConverter.ToInt64(ab.Reverse().ToArray(), 0) * (24 * 3600 * 1E3 / 1E6));
            }
            else
            {
                throw new ArgumentException("Не верный аргумент функции. Должен быть byte[8]");
            }
        }

        public override void WriteTo(VcXmlWriter writer)
        {
            XmlWriter wr = writer.GetXmlWriter();
            wr.WriteStartElement("lx", "TimestampToUnixTime", "lexem");
            base.WriteTo(writer);
            wr.WriteEndElement();
        }


        public override string FunctionDescription
        {
            get { return "Метка времени в UnixTime"; }
        }

        public override DataType DataTypeImpl(EntityContext context)
        {
            return DataType.DATE;
        }

        public ExprLexem Timestamp
        {
            get { return ArgumentList[0]; }
        }
    }


    [Serializable]
    public class UnixTimeToTimestamp : FunctionLexem
    {
        public override string FunctionName
        {
            get { return "UnixTimeToTimestamp"; }
        }

        static UnixTimeToTimestamp()
        {
            FunctionLexem.RegisterFunction("UnixTimeToTimestamp", typeof(UnixTimeToTimestamp));
        }

        public UnixTimeToTimestamp() :base() { }

        protected UnixTimeToTimestamp(SerializationInfo info, StreamingContext context)
            : this(PriteTra.Expression.Lexem.FromSerialization(info, context))
        {
        }

        public UnixTimeToTimestamp(BinaryReader reader) : base(reader) { }

        public UnixTimeToTimestamp(ExprLexem entity) : this(new ExprLexemList() { entity }) { }

        public UnixTimeToTimestamp(ExprLexemList lexemList)
            : base(lexemList) 
        {
            if (lexemList.Count != 1)
            {
                throw new ArgumentException("Количество параметров должно быть 1.");
            }   	    
        }

        public UnixTimeToTimestamp(UnixTimeToTimestamp etalon) : base(etalon) { }

        protected override object CloneInternal()
        {
            return new UnixTimeToTimestamp(this);
        }

        protected override object InternalEvaluate(object mainObj, Hashtable parameters)
        {
            object val = PriteTra.Expression.Lexem.AsValue(UnixTime.Evaluate(mainObj, parameters));
            if (val == null)
            {
                return null;
            }
            else if (val is long)
            {
                long utime = (long)val;
                DateTime ts = new DateTime(1900, 1, 1);
                ts = ts.AddMilliseconds((double)(utime - UnixTimeDx));
                // Works as the inverse: the milliseconds past UnixTimeDx are added to
                // DateTime(1900,1,1). ToOADate counts days from an epoch two days earlier, hence
                // minus 2; the result is scaled to millionths, rounded and written big-endian. For
                // example, UnixTimeDx + 86,400,000 gives 1,000,000.
                return BitConverter.GetBytes((long)Math.Round((ts.ToOADate() - 2) * 1E6, 0)).Reverse().ToArray();
            }
            else if (val is IConvertible)
            {
                long utime = Convert.ToInt64((IConvertible)val);
                DateTime ts = new DateTime(1900, 1, 1);
                ts = ts.AddMilliseconds((double)(utime - UnixTimeDx));
                return BitConverter.GetBytes((long)Math.Round((ts.ToOADate() - 2) * 1E6, 0)).Reverse().ToArray();
            }
            else
            {
                throw new ArgumentException("Не верный аргумент функции. Должен быть Int64");
            }
        }

        public override void WriteTo(VcXmlWriter writer)
        {
            XmlWriter wr = writer.GetXmlWriter();
            wr.WriteStartElement("lx", "UnixTimeToTimestamp", "lexem");
            base.WriteTo(writer);
            wr.WriteEndElement();
        }


        public override string FunctionDescription
        {
            get { return "UnixTime в метку времени"; }
        }

        public override DataType DataTypeImpl(EntityContext context)
        {
            return DataType.VARBINARY;
        }

        public ExprLexem UnixTime
        {
            get { return ArgumentList[0]; }
        }
    }
}
