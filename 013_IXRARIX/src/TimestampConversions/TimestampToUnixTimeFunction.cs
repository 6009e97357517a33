/*
 * This formula function, registered as "TimestampToUnixTime", takes exactly one operand and turns
 * an 8-byte big-endian count of millionths of a day into a millisecond Int64. The base value
 * -2208988800000 is the millisecond value that UnixTimeToTimestampFunction maps to its
 * DateTime(1900, 1, 1) start, and 86.4 is 86,400,000 ms per day divided by 1,000,000, so the two
 * functions invert each other. Any other input throws, and a null operand evaluates to null.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;

namespace TimestampConversions
{
	[System.Serializable]
	public class TimestampToUnixTimeFunction : RaldaVia.Expressions.BaseFormula
	{

		public override string FunctionName
		{
			get
			{
				return "TimestampToUnixTime";
			}
		}

		static TimestampToUnixTimeFunction()
		{
			// The static constructor runs once, before the type is first used, and maps the
			// function name to this type.
			RegisterFunction("TimestampToUnixTime", typeof(TimestampToUnixTimeFunction));
		}

		public TimestampToUnixTimeFunction()
		{
		}

		/// <summary>
		/// The serialization constructor gets a BinaryReader through GetReader and reuses the
		/// reader constructor.
		/// </summary>
		protected TimestampToUnixTimeFunction(SerializationInfo info, StreamingContext context)
			: this(GetReader(info, context))
		{
		}


		public TimestampToUnixTimeFunction(BinaryReader reader)
			: base(reader)
		{
		}

		public TimestampToUnixTimeFunction(d5dab5748856412b831b21b200c9ace9.FilterSet lexemList)
			: base(lexemList)
		{
			// Exactly one operand is allowed, and any other count throws ArgumentException.
			if (lexemList.Count != 1)
			{
				throw new ArgumentException("Количество параметров должно быть 1.");
			}
		}

		public TimestampToUnixTimeFunction(TimestampToUnixTimeFunction etalon)
			: base(
				etalon)
		{
		}

		protected override Object CreateCopy()
		{
			return new TimestampToUnixTimeFunction(this);
		}
		protected override Object Evaluate(Object leftOperand, System.Collections.Hashtable ParametersValues)
		{
			Object leftOperandValue;

			leftOperandValue = f7862eadbcc14a7e8b132812492a1e92.ParameterValue.GetValue(this.ReturnType, leftOperand, ParametersValues);
			if (leftOperandValue == null)
			{
				return null;
			}

			byte[] V;
			V = leftOperandValue as byte[];
			if (V != null && V.Length == 8)
			{
				// The bytes are reversed before BitConverter reads them, so the array is treated
				// as big-endian. The product is a double and is truncated by the cast. For
				// example, the value 1,000,000 gives 86,400,000 ms, so the result is
				// -2208902400000, one day after the base.
				return -2208988800000 + (Int64)(BitConverter.ToInt64((V.Reverse().ToArray()), 0) * 86.4);
			}
			else
			{
				throw new ArgumentException("Не верный аргумент функции. Должен быть byte[8]");
			}
		}

		public override void WriteTo(RaldaVia.Expressions.FormulaWriter writer)
		{
			// The function writes the element lx:TimestampToUnixTime in namespace "lexem", with
			// its operands nested inside.
			writer.Writer.WriteStartElement("lx", "TimestampToUnixTime", "lexem");
			this.WriteOperands(writer);
			writer.Writer.WriteEndElement();
		}

		/// <summary>
		///  Комментарии формулы для выбора.
		/// </summary>
		public override string DisplayName
		{
			get
			{
				return "Метка времени в UnixTime";
			}
		}
		/// <summary>
		/// Тип, который будет возвращен формулой при вычислении
		/// </summary>
		public override GEst.Common.DataType GetResultType(RaldaVia.Expressions.BaseFormula f)
		{
			return GEst.Common.DataType.Int64;
		}
		/// <summary>
		/// Despite its name, ReturnType is Operands[0], the single argument that Evaluate reads.
		/// </summary>
		public f7862eadbcc14a7e8b132812492a1e92.ParameterValue ReturnType
		{
			get
			{
				return this.Operands[0];
			}
		}
	}
}
