// Stand-in for the framework's CommandSerializer.DecodeDictionary<K, V>: a dictionary in a binary stream (null, or
// the count and then each key and value as WriteObject writes them).
using System.Collections.Generic;
using System.IO;

namespace RaldaVia.Common
{
	public static partial class CommandSerializer
	{
		public partial class DecodeDictionary<K, V>
		{
			public Dictionary<K, V> value;

			public DecodeDictionary(Dictionary<K, V> value)
			{
				this.value = value;
			}

			public DecodeDictionary(BinaryReader reader)
			{
				if (!reader.ReadBoolean())
					return;
				int count = reader.ReadInt32();
				value = new Dictionary<K, V>(count);
				for (int i = 0; i < count; i++)
					value.Add((K)reader.ReadObject(), (V)reader.ReadObject());
			}

			public void Serialize(BinaryWriter writer)
			{
				writer.Write(value != null);
				if (value == null)
					return;
				writer.Write(value.Count);
				foreach (KeyValuePair<K, V> pair in value)
				{
					writer.WriteObject(pair.Key);
					writer.WriteObject(pair.Value);
				}
			}
		}
	}
}
