/*
 * Defines two expression lexems that convert between an eight-byte timestamp value and a numeric
 * time, one for each direction. Each registers its name in its static constructor and takes
 * exactly one argument lexem. Each evaluates that argument in InternalEvaluate, where a null
 * argument gives null. TimestampToUnixTime reads the bytes as an Int64, scales it by 86.4 and adds
 * UnixTimeDx. UnixTimeToTimestamp adds milliseconds to 1 January 1900 and encodes the resulting
 * OLE Automation date as eight bytes. Both write themselves to XML inside an lx element in the
 * lexem namespace.
 */
using GEst;
using GEst.Common;
using GEst.Expression;
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;

namespace IXRARIX.Expression
{
	[Serializable]
	public class TimestampToUnixTime : UnaryOperation
	{
		static TimestampToUnixTime()
		{
			// Runs once, when the type is first initialized, and maps the lexem name to this
			// class.
			registerLexem("TimestampToUnixTime", typeof(TimestampToUnixTime));
		}

		#region YFuncs

		public override string Name
		{
			get
			{
				return "TimestampToUnixTime";
			}
		}

		public override string Description
		{
			get
			{
				return "Метка времени в UnixTime";
			}
		}

		#endregion YFuncs

		#region Constructors

		public TimestampToUnixTime()
		{
		}

		protected TimestampToUnixTime(SerializationInfo info, StreamingContext context)
			: this(Lexem.FromSerialization(info, context))
		{
		}

		public TimestampToUnixTime(BinaryReader reader)
			: base(reader)
		{
		}

		public TimestampToUnixTime(LexemList lexemList)
			: base(lexemList)
		{
			// Exactly one argument lexem is accepted, and it is read back through Timestamp.
			if (lexemList.Count != 1)
				throw new ArgumentException("Количество параметров должно быть 1.");
		}

		public TimestampToUnixTime(TimestampToUnixTime etalon)
			: base(etalon)
		{
		}

		#endregion Constructors

		#region Clone

		protected override object CloneInternal()
		{
			return new TimestampToUnixTime(this);
		}

		#endregion Clone

		#region Evaluate

		protected override object InternalEvaluate(object mainObj, Hashtable parameters)
		{
			object TimestampVal = AsValue(Timestamp.Evaluate(mainObj, parameters));
			if (TimestampVal == null)
				return null;
			byte[] ts = TimestampVal as byte[];
			// Only a byte array of length 8 is accepted, and any other value throws.
			if (ts != null && ts.Length == 8)
			{
				// The bytes are reversed before BitConverter, so on a little-endian host the first
				// byte is the most significant. With i = 3 the result is UnixTimeDx + 259, since
				// the long cast truncates 259.2.
				long i = BitConverter.ToInt64(Enumerable.Reverse(ts).ToArray<byte>(), 0);
				return (UnixTimeDx + (long)(i * 86.4));
			}
			else
				throw new ArgumentException("Не верный аргумент функции. Должен быть byte[8]");
		}

		#endregion Evaluate

		#region ToXML

		public override void ToXML(XMLWriter writer)
		{
			writer.XmlWriter.WriteStartElement("lx", "TimestampToUnixTime", "lexem");
			base.ToXML(writer);
			writer.XmlWriter.WriteEndElement();
		}

		#endregion ToXML

		#region GetDataType

		public override DataType GetDataType(GEst.Expression.Context context)
		{
			return DataType.Int64;
		}

		#endregion GetDataType

		public Lexem Timestamp
		{
			get
			{
				return Lexems[0];
			}
		}
	}

	[Serializable]
	public class UnixTimeToTimestamp : UnaryOperation
	{
		static UnixTimeToTimestamp()
		{
			registerLexem("UnixTimeToTimestamp", typeof(UnixTimeToTimestamp));
		}

		#region YFuncs

		public override string Name
		{
			get
			{
				return "UnixTimeToTimestamp";
			}
		}

		public override string Description
		{
			get
			{
				return "UnixTime в метку времени";
			}
		}

		#endregion YFuncs

		#region Constructors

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

		public UnixTimeToTimestamp(LexemList lexemList)
			: base(lexemList)
		{
			if (lexemList.Count != 1)
				throw new ArgumentException("Количество параметров должно быть 1.");
		}

		public UnixTimeToTimestamp(UnixTimeToTimestamp etalon)
			: base(etalon)
		{
		}

		#endregion Constructors

		#region Clone

		protected override object CloneInternal()
		{
			return new UnixTimeToTimestamp(this);
		}

		#endregion Clone

		#region Evaluate

		protected override object InternalEvaluate(object mainObj, Hashtable parameters)
		{
			object UnixVal = AsValue(UnixTime.Evaluate(mainObj, parameters));
			Int64 Un;
			if (UnixVal == null)
				return null;
			// An Int64 is used directly. Other IConvertible values go through Convert.ToInt64,
			// which can throw, and anything else throws ArgumentException.
			if (UnixVal is Int64)
				Un = (Int64)UnixVal;
			else if (UnixVal is IConvertible)
				Un = Convert.ToInt64(UnixVal);
			else
				throw new ArgumentException("Не верный аргумент функции. Должен быть Int64");
			DateTime dtOk = new DateTime(1900, 1, 1);
			// Un equal to UnixTimeDx gives 1 January 1900 itself, and each unit of difference adds
			// one millisecond.
			dtOk = dtOk.AddMilliseconds(Un - UnixTimeDx);
			// The OLE date minus 2.0 is multiplied by one million, rounded to an Int64 and written
			// with its bytes reversed. For 1 January 1900, whose OLE date is 2.0, the rounded
			// value is 0.
			return Enumerable.Reverse(BitConverter.GetBytes((Int64)Math.Round((dtOk.ToOADate() - 2.0) * 1000000))).ToArray<byte>();
		}

		#endregion Evaluate

		#region ToXML

		public override void ToXML(XMLWriter writer)
		{
			writer.XmlWriter.WriteStartElement("lx", "UnixTimeToTimestamp", "lexem");
			base.ToXML(writer);
			writer.XmlWriter.WriteEndElement();
		}

		#endregion ToXML

		#region GetDataType

		public override DataType GetDataType(GEst.Expression.Context context)
		{
			return DataType.BinaryLarge;
		}

		#endregion GetDataType

		public Lexem UnixTime
		{
			get
			{
				return Lexems[0];
			}
		}
	}
}
