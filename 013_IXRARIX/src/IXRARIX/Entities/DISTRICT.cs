/*
 * Wraps one record of entity "IES.DISTRICT" in typed accessors over the inherited field
 * collection. Its City reference has a getter that casts the stored Value to CITY and a setter
 * that stores the given object. The GetInstance overloads choose between the static BaseObject
 * store and a given Apartment. KernelGetObject returns new DISTRICT objects for the base class.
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
	public class DISTRICT : IESDataObject
	{
		public new const string ObjectDescription = "Район города";
		public new const string _Entity = "IES.DISTRICT";

		public DISTRICT() : base("IES.DISTRICT")
		{
		}

		protected DISTRICT(string DataName) : base(DataName)
		{
		}

		protected DISTRICT(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue)
		{
		}

		#region "Serialization support"
		/// <summary>
		/// Needed for deserialization, which looks for this constructor on the concrete type; it
		/// adds no state of its own.
		/// </summary>
		protected DISTRICT(SerializationInfo info, StreamingContext context) : base (info, context)
		{
		}
		#endregion //"Serialization support"

		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			return new DISTRICT(od, apartment, pkValue);
		}

		protected override BaseObject KernelGetObject()
		{
			return new DISTRICT(DataName);
		}

		public GuidField DistrictID => (GuidField)Fields[aDistrictID];
		public const string aDistrictID = "DistrictID";

		public StringField Name => (StringField)Fields[aName];
		public const string aName = "Name";

		public StringField Code => (StringField)Fields[aCode];
		public const string aCode = "Code";

		public StringField Okato => (StringField)Fields[aOkato];
		public const string aOkato = "Okato";

		public StringField DistrictType => (StringField)Fields[aDistrictType];
		public const string aDistrictType = "DistrictType";

		public ChoiceField ActualStatus => (ChoiceField)Fields[chActualStatus];
		public const string chActualStatus = "ActualStatus";

		public CITY City
		{
			// A null Value casts to null, so a district with no city reads as null; a value of
			// another type throws InvalidCastException.
			get => (CITY)Fields[pCity].Value;
			set => Fields[pCity].Value = value;
		}
		public const string pCity = "City";
		/// <summary>
		/// GetInstance() forwards isNew = true; an explicit bool goes through unchanged to
		/// BaseObject, or to the apartment when one is given.
		/// </summary>
		public static DISTRICT GetInstance(bool isNew = true, Apartment apartment = null)
		{
			if (apartment == null)
				return (DISTRICT)BaseObject.GetInstance(_Entity, isNew);
			else
				return (DISTRICT)apartment.GetInstance(_Entity, isNew);
		}

		public static DISTRICT GetInstance(object primaryKey, Apartment apartment = null)
		{
			if (apartment == null)
				return (DISTRICT)BaseObject.GetInstance(_Entity, primaryKey);
			else
				return (DISTRICT)apartment.GetInstance(_Entity, primaryKey);
		}


		public static readonly StepString siaDistrictID = new StepString("DistrictID");
		public static readonly StepString siaName = new StepString("Name");
		public static readonly StepString siaCode = new StepString("Code");
		public static readonly StepString siaOkato = new StepString("Okato");
		public static readonly StepString siaDistrictType = new StepString("DistrictType");
		public static readonly StepString sichActualStatus = new StepString("ActualStatus");
		public static readonly StepString sipCity = new StepString("City");

		/// <summary>
		/// Integer codes 0 to 3 for the ActualStatus choice, named after their values; CITY, RAJON
		/// and REGION declare the same set.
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
