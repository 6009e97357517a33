/*
 * Converts a millisecond count into an 8-byte timestamp expression. The count, shifted by
 * UnixTimeDx, is added to 1900-01-01 and expressed as millionths of a day. That number is rounded
 * and written as 8 bytes in reversed order, which TimestampToUnixTime undoes. The type registers
 * itself by name when the class is first initialized.
 */
using System;
using System.Collections;
using System.Linq;
using System.Text;
using IXRARIX.Entities;
using GEst.Expression;
using GEst.Metadata;
using System.Runtime.Serialization;
using GEst.Common;
using GEst.Expression.Params;
using GEst.Xml;
using System.IO;

namespace IXRARIX.Expression
{
    [Serializable()]
    public partial class UnixTimeToTimestamp : FloatLexemFx
    {
        public override string Name
        {
            get
            {
                return "UnixTimeToTimestamp";
            }
        }

        /// <summary>
        /// Runs once per type. It makes the name "UnixTimeToTimestamp" resolve to this class.
        /// </summary>
        static UnixTimeToTimestamp()
        {
            Register("UnixTimeToTimestamp", typeof(UnixTimeToTimestamp));
        }

        public UnixTimeToTimestamp()
        {

        }

        protected UnixTimeToTimestamp(SerializationInfo info, StreamingContext context)
            : this(Lexem.FromSerialization(info, context))
        {

        }

        public UnixTimeToTimestamp(BinaryReader reader) 
            : base(reader)
        {
            
        }

        public UnixTimeToTimestamp(LexemBase entity)
            : this(new LexemList() {  entity})
        {

        }

        /// <summary>
        /// Every constructor except the reader, clone and serialization paths ends here, so the
        /// expression always has exactly one parameter. Zero or two parameters throw
        /// ArgumentException.
        /// </summary>
        public UnixTimeToTimestamp(LexemList lexemList)
            : base(lexemList)
        {
            if (lexemList.Count != 1) throw new ArgumentException("Количество параметров должно быть 1.");
        }

        public UnixTimeToTimestamp(UnixTimeToTimestamp etalon)
            : base(etalon)
        {

        }
        protected override object CloneInternal()
        {
            return new UnixTimeToTimestamp(this);
        }

        public LexemBase UnixTime { get { return ParameterList[0]; } }


        protected override object InternalEvaluate(object mainObj, Hashtable parameters)
        {
            object a = UnixTime.Evaluate(mainObj, parameters).AsValue();

            if (a == null) return null;

            // An Int64 is used unchanged. Other IConvertible values go through Convert.ToInt64, so
            // 1.7 becomes 2 and the string "5" becomes 5. A non-convertible object throws.
            if (a is Int64)
            {
            }
            else if (a is IConvertible)
            {
                a = System.Convert.ToInt64((IConvertible)a);
            }
            else
            {
                throw new ArgumentException("Не верный аргумент функции. Должен быть Int64");
            }

            // ToOADate counts days from 1899-12-30, so this base date is OADate 2.0. Subtracting 2
            // on the next step makes 1900-01-01 zero.
            DateTime dx = new DateTime(1900, 01, 01);
            dx = dx.AddMilliseconds((long)a - UnixTimeDx);

            // Example: a minus UnixTimeDx equal to 86,400,000 ms moves dx to 1900-01-02, which is
            // OADate 3. That gives (3 - 2) * 1,000,000 = 1,000,000.
            double bd = ((dx.ToOADate() - 2) * 1000000.0);

            // Math.Round - округление из-за влияния float-ов на вычисление длительности
            return System.BitConverter.GetBytes((long)Math.Round(bd, 0)).Reverse().ToArray();
        }

        public override void Store(IesMarkupWriter writer)
        {
            writer.GetCurrentWriter().WriteStartElement("lx", "UnixTimeToTimestamp", "lexem");
            base.Store(writer);
            writer.GetCurrentWriter().WriteEndElement();
        }

        public override string Description
        {
            get
            {
                return "UnixTime в метку времени";
            }
        } // string Description {

        /// <summary>
        /// Declares a Timestamp result, matching the byte array returned by InternalEvaluate.
        /// </summary>
        public override DataType DataType(GEst.Expression.ContextWithUser context)
        {
            return GEst.Common.DataType.Timestamp;
        }

    } // class UnixTimeToTimestamp



} 
