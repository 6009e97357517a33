// Stand-in for the framework's WriteObject/ReadObject extensions of BinaryWriter/BinaryReader: a value
// with a type tag (null, simple values, object arrays, classes registered in BinarySerializer).
using System;
using RaldaVia.Common;

namespace System.IO
{
	public static partial class BinaryObjectExtensions
	{
		private enum Tag : byte { Null, String, Bool, Int, Long, Decimal, Double, DateTime, Guid, Bytes, Array, Registered }

		public static void WriteObject(this BinaryWriter writer, object value)
		{
			switch (value)
			{
				case null: writer.Write((byte)Tag.Null); break;
				case string s: writer.Write((byte)Tag.String); writer.Write(s); break;
				case bool b: writer.Write((byte)Tag.Bool); writer.Write(b); break;
				case int i: writer.Write((byte)Tag.Int); writer.Write(i); break;
				case long l: writer.Write((byte)Tag.Long); writer.Write(l); break;
				case decimal d: writer.Write((byte)Tag.Decimal); writer.Write(d); break;
				case double d: writer.Write((byte)Tag.Double); writer.Write(d); break;
				case DateTime dt: writer.Write((byte)Tag.DateTime); writer.Write(dt.ToBinary()); break;
				case Guid g: writer.Write((byte)Tag.Guid); writer.Write(g.ToByteArray()); break;
				case byte[] bytes: writer.Write((byte)Tag.Bytes); writer.Write(bytes.Length); writer.Write(bytes); break;
				case object[] array:
					writer.Write((byte)Tag.Array);
					writer.Write(array.Length);
					foreach (object item in array)
						writer.WriteObject(item);
					break;
				default:
					string name = BinarySerializer.NameOf(value.GetType());
					if (name == null)
						throw new InvalidOperationException("Тип " + value.GetType() + " не зарегистрирован");
					writer.Write((byte)Tag.Registered);
					writer.Write(name);
					BinarySerializer.Write(writer, value);
					break;
			}
		}

		public static object ReadObject(this BinaryReader reader)
		{
			switch ((Tag)reader.ReadByte())
			{
				case Tag.Null: return null;
				case Tag.String: return reader.ReadString();
				case Tag.Bool: return reader.ReadBoolean();
				case Tag.Int: return reader.ReadInt32();
				case Tag.Long: return reader.ReadInt64();
				case Tag.Decimal: return reader.ReadDecimal();
				case Tag.Double: return reader.ReadDouble();
				case Tag.DateTime: return DateTime.FromBinary(reader.ReadInt64());
				case Tag.Guid: return new Guid(reader.ReadBytes(16));
				case Tag.Bytes: return reader.ReadBytes(reader.ReadInt32());
				case Tag.Array:
					var array = new object[reader.ReadInt32()];
					for (int i = 0; i < array.Length; i++)
						array[i] = reader.ReadObject();
					return array;
				case Tag.Registered: return BinarySerializer.Read(reader, reader.ReadString());
				default: throw new InvalidDataException("Неизвестный тег значения");
			}
		}
	}
}
