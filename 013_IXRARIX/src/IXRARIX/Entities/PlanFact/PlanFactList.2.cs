/*
 * Holds plan/fact rows as object arrays, together with two column lists, and reads or writes all
 * three in a fixed order to a binary stream.
 */
using System;
using System.Collections.Generic;
using System.IO;
using IXRARIX.Entities.Core;

namespace IXRARIX.Entities.PlanFact
{
	[Serializable]
	public class PlanFactList : List<object[]>, ISerializable
	{


		public string TypeName
		{
			get { return "PlanFactList"; }
		}



		public List<PlanColumn> PlanColumns { get; set; }
		public List<PlanColumn> AllColumns { get; set; }

		public PlanFactList() : base(new List<object[]>())
		{ }

		public PlanFactList(List<object[]> list) : base(list)
		{ }

		public PlanFactList(BinaryReader reader)
		{
			// The order is rows, then PlanColumns, then AllColumns, matching Serialize.
			AddRange(reader.ReadList<object[]>());
			PlanColumns = reader.ReadList<PlanColumn>();
			AllColumns = reader.ReadList<PlanColumn>();
		}



		public void Serialize(BinaryWriter writer)
		{
			// GetRange(0, Count) copies every row into a new List<object[]> before writing.
			writer.Write(GetRange(0, Count));
			writer.Write(PlanColumns);
			writer.Write(AllColumns);
		}
	}
}
