using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace IXRARIX.Entities.Common_Classes
{
	/// <summary>
	/// Reads JSON integers that go into object or int values as Int32 (Int64 only when they do not fit),
	/// so parameters stored as JSON come back with the types they were saved with.
	/// </summary>
	public class JsonInt32Converter : JsonConverter
	{
		public static readonly JsonInt32Converter Instance = new JsonInt32Converter();

		public override bool CanWrite
		{
			get { return false; }
		}

		public override bool CanConvert(Type objectType)
		{
			return objectType == typeof(int) || objectType == typeof(int?) || objectType == typeof(object);
		}

		public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
		{
			switch (reader.TokenType)
			{
				case JsonToken.Integer:
					long value = Convert.ToInt64(reader.Value);
					return value < int.MinValue || value > int.MaxValue ? (object)value : (int)value;
				case JsonToken.StartObject:
					return serializer.Deserialize<Dictionary<string, object>>(reader);
				case JsonToken.StartArray:
					return serializer.Deserialize<List<object>>(reader);
				case JsonToken.Null:
					return null;
				default:
					return objectType == typeof(object) ? reader.Value : Convert.ToInt32(reader.Value);
			}
		}

		public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
		{
			throw new NotSupportedException();
		}
	}
}
