/*
 * This formula function, registered as "UnixTimeToTimestamp", is the inverse of
 * TimestampToUnixTime: it turns a millisecond Int64 into 8 big-endian bytes that count millionths
 * of a day from DateTime(1900, 1, 1). The operand is coerced to Int64 and then offset from that
 * start date. It is then converted to an OLE Automation date shifted so that the start date is
 * zero. Finally it is scaled by 1,000,000, rounded and byte-reversed. A null operand gives null,
 * and a value that is not convertible throws.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;

namespace UnixTimeConversions
{
	[System.Serializable]
	public class UnixTimeToTimestampFunction : RaldaVia.Expressions.BaseFormula
	{

		public override string FunctionName
		{
			get
			{
				return "UnixTimeToTimestamp";
			}
		}

		static UnixTimeToTimestampFunction()
		{
			// The function name is registered once, when the type is first used.
			RegisterFunction("UnixTimeToTimestamp", typeof(UnixTimeToTimestampFunction));
		}

		public UnixTimeToTimestampFunction()
		{
		}

		protected UnixTimeToTimestampFunction(SerializationInfo info, StreamingContext context)
			: this(GetReader(info, context))
		{
		}


		public UnixTimeToTimestampFunction(BinaryReader reader)
			: base(reader)
		{
		}

		public UnixTimeToTimestampFunction(d5dab5748856412b831b21b200c9ace9.FilterSet lexemList)
			: base(lexemList)
		{
			// Exactly one operand is allowed, and any other count throws ArgumentException.
			if (lexemList.Count != 1)
			{
				throw new ArgumentException("Количество параметров должно быть 1.");
			}
		}

		public UnixTimeToTimestampFunction(UnixTimeToTimestampFunction etalon)
			: base(
				etalon)
		{
		}

		protected override Object CreateCopy()
		{
			return new UnixTimeToTimestampFunction(this);
		}
		protected override Object Evaluate(Object leftOperand, System.Collections.Hashtable ParametersValues)
		{
			Object leftOperandValue;

			leftOperandValue = f7862eadbcc14a7e8b132812492a1e92.ParameterValue.GetValue(this.ReturnType, leftOperand, ParametersValues);
			if (leftOperandValue == null)
			{
				return null;
			}

			if (!(leftOperandValue is Int64))
			{
				// Other convertible values are converted with Convert.ToInt64, so an int of 5
				// becomes 5L. A string that cannot be parsed throws, and a value that is not
				// convertible, such as a byte array, gets the ArgumentException below.
				IConvertible convertible = leftOperandValue as IConvertible;
				if (convertible != null)
				{
					leftOperandValue = Convert.ToInt64(convertible);
				}
				else
				{
					throw new ArgumentException("Не верный аргумент функции. Должен быть Int64");
				}
			}

			DateTime date = new DateTime(1900, 1, 1);
			// Subtracting the base leaves the milliseconds elapsed since the start date.
			// AddMilliseconds throws if the result falls outside the DateTime range.
			date = date.AddMilliseconds((Int64)leftOperandValue - -2208988800000);
			// ToOADate counts days from a base two days before DateTime(1900, 1, 1), so
			// subtracting 2 makes the start date 0. For example, -2208902400000 becomes one day
			// after the start, which gives 1,000,000 and the big-endian bytes 00 00 00 00 00 0F 42
			// 40. Each unit is 86.4 ms, so rounding drops finer precision.
			return BitConverter.GetBytes((Int64)Math.Round((date.ToOADate() - 2) * 1000000, 0)).Reverse().ToArray();
		}

		public override void WriteTo(RaldaVia.Expressions.FormulaWriter writer)
		{
			// The function writes the element lx:UnixTimeToTimestamp in namespace "lexem", with
			// its operands nested inside.
			writer.Writer.WriteStartElement("lx", "UnixTimeToTimestamp", "lexem");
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
				return "UnixTime в метку времени";
			}
		}
		/// <summary>
		/// Тип, который будет возвращен формулой при вычислении
		/// </summary>
		public override GEst.Common.DataType GetResultType(RaldaVia.Expressions.BaseFormula f)
		{
			return GEst.Common.DataType.ForceBytes;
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
