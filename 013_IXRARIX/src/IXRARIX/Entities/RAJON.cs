/*
 * Wraps one record of entity "IES.RAJON" in typed accessors over the inherited field collection.
 * It holds name, code and Okato strings, an ActualStatus choice, and a Region reference stored as
 * the field's Value. CITY points to it through its Rajon property. The GetInstance overloads and
 * the KernelGetObject overrides produce RAJON objects for this entity key.
 */
using System;
using System.Runtime.Serialization;
using GEst.Common;
using GEst.Description;
using GEst.Common.Fields;
using GEst.Common.Collections;
using GEst.Expression;

namespace IXRARIX.Entities
{
	[Serializable]
	public class RAJON : IESDataObject
	{
		/// <summary>
		/// new hides the base constant; only access through the RAJON type sees this text.
		/// </summary>
		public new const string ObjectDescription = "Район";
		public new const string _Entity = "IES.RAJON";

		public RAJON() : base("IES.RAJON")
		{
		}

		protected RAJON(string DataName) : base(DataName)
		{
		}

		protected RAJON(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue)
		{
		}

		#region "Serialization support"
		protected RAJON(SerializationInfo info, StreamingContext context) : base (info, context)
		{
		}
		#endregion //"Serialization support"

		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			return new RAJON(od, apartment, pkValue);
		}

		protected override BaseObject KernelGetObject()
		{
			// Parameterless variant: builds a new RAJON from this object's DataName alone.
			return new RAJON(DataName);
		}

		public GuidField RajonID => (GuidField)Fields[aRajonID];
		public const string aRajonID = "RajonID";

		public StringField Name => (StringField)Fields[aName];
		public const string aName = "Name";

		public StringField Code => (StringField)Fields[aCode];
		public const string aCode = "Code";

		public StringField Okato => (StringField)Fields[aOkato];
		public const string aOkato = "Okato";

		public ChoiceField ActualStatus => (ChoiceField)Fields[chActualStatus];
		public const string chActualStatus = "ActualStatus";

		public REGION Region
		{
			// A null Value reads as null; a Value that is not a REGION throws
			// InvalidCastException.
			get => (REGION)Fields[pRegion].Value;
			set => Fields[pRegion].Value = value;
		}
		public const string pRegion = "Region";
		/// <summary>
		/// GetInstance() with no arguments means isNew = true against BaseObject; supplying an
		/// apartment redirects the same request to it.
		/// </summary>
		public static RAJON GetInstance(bool isNew = true, Apartment apartment = null)
		{
			if (apartment == null)
				return (RAJON)BaseObject.GetInstance(_Entity, isNew);
			else
				return (RAJON)apartment.GetInstance(_Entity, isNew);
		}

		public static RAJON GetInstance(object primaryKey, Apartment apartment = null)
		{
			if (apartment == null)
				return (RAJON)BaseObject.GetInstance(_Entity, primaryKey);
			else
				return (RAJON)apartment.GetInstance(_Entity, primaryKey);
		}


		public static readonly StepString siaRajonID = new StepString("RajonID");
		public static readonly StepString siaName = new StepString("Name");
		public static readonly StepString siaCode = new StepString("Code");
		public static readonly StepString siaOkato = new StepString("Okato");
		public static readonly StepString sichActualStatus = new StepString("ActualStatus");
		public static readonly StepString sipRegion = new StepString("Region");

		/// <summary>
		/// Integer codes 0 to 3 for ActualStatus, each named after its value.
		/// </summary>
		public static class _ActualStatus
		{
			public const int _0 = 0;
			public const int _1 = 1;
			public const int _2 = 2;
			public const int _3 = 3;

		}

	}
}
