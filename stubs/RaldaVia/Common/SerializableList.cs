// Stand-in for the framework's RaldaVia.Common.SerializableList<T>: a list that writes itself (its TypeId, the
// count, then each item by its own BinaryWriter method) and is read back by the constructor taking a BinaryReader.
using System;
using System.Collections.Generic;
using System.IO;

namespace RaldaVia.Common
{
	[Serializable]
	public abstract partial class SerializableList<T> : List<T>
	{
		public abstract string TypeId { get; }

		protected SerializableList(List<T> items) : base(items) { }

		protected SerializableList(BinaryReader reader)
		{
			string typeId = reader.ReadString();
			if (typeId != TypeId)
				throw new InvalidDataException("Ожидался список " + TypeId + ", прочитан " + typeId);
			int count = reader.ReadInt32();
			for (int i = 0; i < count; i++)
				Add((T)Activator.CreateInstance(typeof(T), reader));
		}

		public void Serialize(BinaryWriter writer)
		{
			writer.Write(TypeId);
			writer.Write(Count);
			foreach (T item in this)
				BinarySerializer.Write(writer, item);
		}
	}
}
