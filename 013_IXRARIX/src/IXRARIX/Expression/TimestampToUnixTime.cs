/*
 * Converts an 8-byte timestamp back to a millisecond count. The bytes are reversed before ToInt64,
 * which undoes the Reverse done by UnixTimeToTimestamp. The resulting count is in millionths of a
 * day from 1900-01-01, and one millionth of a day is 86.4 ms. For example, 1,000,000 gives
 * 86,400,000 ms, one day, to which UnixTimeDx is added.
 */
using System;
using System.Collections;
using System.Linq;
using IXRARIX.Entities;
using GEst.Expression;
using GEst.Expression.Params;
using GEst.Metadata;
using GEst.Xml;
using GEst.Common;

namespace IXRARIX.Expression
{
    [Serializable()]
    public partial class TimestampToUnixTime : FloatLexemFx
    {
        public LexemBase Timestamp { get { return ParameterList[0]; } }

        protected override object InternalEvaluate(object mainObj, Hashtable parameters)
        {
            object logObj = Timestamp.Evaluate(mainObj, parameters).AsValue();
            // A null argument returns null instead of throwing.
            if (logObj == null) { return null; }

            var rawByte = logObj as byte[];

            if (rawByte != null && rawByte.Length == 8)
            {
                return UnixTimeDx + (long)((System.BitConverter.ToInt64(rawByte.Reverse().ToArray(), 0)) * 86.4);
            }

            // Any value that is not a byte array of exactly 8 bytes ends here.
            throw new System.ArgumentException("Не верный аргумент функции. Должен быть byte[8]");

        }

        public override void Store(IesMarkupWriter writer)
        {
            writer.GetCurrentWriter().WriteStartElement("lx", "TimestampToUnixTime", "lexem");
            base.Store(writer);
            writer.GetCurrentWriter().WriteEndElement();
        }

        public override string Description
        {
            get
            {
                return "Метка времени в UnixTime";
            }
        } // string Description {

        public override DataType DataType(GEst.Expression.ContextWithUser context)
        {
            return GEst.Common.DataType.Double;
        }

    } // class TimestampToUnixTime

} // namespace IES
