/*
 * Key made of an object-definition index and a link name, which can be written to and read back
 * from a binary stream in the same field order.
 */
using System;
using System.IO;
using RaldaVia.Common;
using RaldaVia.Entities;

namespace IXRARIX.Processes.PlanFact
{
	[Serializable]
	public partial struct LinkAttributeKey : IBinarySerializableKey
	{
		public LinkAttributeKey(BinaryReader reader)
		{
			// Reads in the order Write uses: an Int32 first, then a length-prefixed string.
			OdIndex = reader.ReadInt32();
			LinkName = reader.ReadString();
		}

		public LinkAttributeKey(int odIndex, string linkName)
		{
			OdIndex = odIndex;
			LinkName = linkName;
		}

		public string TypeName
		{
			// Always the same name, whatever values the key holds.
			get { return "LinkAttributeKey"; }
		}

		public void Write(BinaryWriter writer)
		{
			writer.Write(OdIndex);
			// BinaryWriter.Write(string) throws ArgumentNullException when LinkName is null.
			writer.Write(LinkName);
		}

	}
}
