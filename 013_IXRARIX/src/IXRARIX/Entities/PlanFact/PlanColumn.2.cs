/*
 * Defines two column kinds for a plan/fact table, a section and a position, both built on
 * PlanColumn and stored in a binary stream. Each reader constructor lets the base class read its
 * part first, then reads its own Int32 indices. Serialize writes the base part first, then the
 * same indices in the same order.
 */
using System;
using System.IO;
using IXRARIX.Entities.Core;

namespace IXRARIX.Entities.PlanFact
{
	/// <summary>
	/// Колонка для раздела
	/// </summary>
	[Serializable]
	public class PlanSection:PlanColumn, ISerializable 
	{
		public override string TypeName
		{
			get { return "PlanSection"; }
		}

		public PlanSection()
		{
		}
        
		public PlanSection(BinaryReader reader) : base(reader)
		{
            // Runs after the base constructor has consumed the PlanColumn data, so this must stay
            // the first value Serialize writes after base.Serialize.
            DisplayNameIndex = reader.ReadInt32();
		}


		public override void Serialize(BinaryWriter writer)
		{
			base.Serialize(writer);
            writer.Write(DisplayNameIndex);
		}
	}

	/// <summary>
	/// Колонка для позиции
	/// </summary>
	[Serializable]
	public class PlanPosition:PlanColumn, ISerializable
	{
		public override string TypeName
		{
			get { return "PlanPosition"; }
		}

		public PlanPosition()
		{
		}

		public PlanPosition(BinaryReader reader):base(reader)
		{
            // These eight Int32 values come in exactly the order Serialize writes them; swapping
            // any pair on one side only would silently load indices into the wrong properties.
            PlanIndex = reader.ReadInt32();
            FactIndex = reader.ReadInt32();
            RestIndex = reader.ReadInt32();
            PlanPeriodIndex = reader.ReadInt32();
            FactPeriodIndex = reader.ReadInt32();
            MekPeriodIndex = reader.ReadInt32();
		    PlanCutPeriodIndex = reader.ReadInt32();
            AcceptedPeriodIndex = reader.ReadInt32();
		}


		public override void Serialize(BinaryWriter writer)
		{
			base.Serialize(writer);

		    writer.Write(PlanIndex);
            writer.Write(FactIndex);
            writer.Write(RestIndex);

		    writer.Write(PlanPeriodIndex);
            writer.Write(FactPeriodIndex);
            writer.Write(MekPeriodIndex);
            writer.Write(PlanCutPeriodIndex);
            writer.Write(AcceptedPeriodIndex);
        }
	}
}
