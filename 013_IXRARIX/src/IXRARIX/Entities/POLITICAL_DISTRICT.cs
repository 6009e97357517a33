/*
 * Wraps one record of entity "IES.POLITICAL_DISTRICT" in typed accessors over the inherited field
 * collection, with a City reference read and written through the field's Value. PERIOD_DATA refers
 * to it through its PoliticalDistrict property. Instances come from the GetInstance overloads or
 * from KernelGetObject.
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
	public class POLITICAL_DISTRICT : IESDataObject
	{
		public new const string ObjectDescription = "Административный район города";
		public new const string _Entity = "IES.POLITICAL_DISTRICT";

		public POLITICAL_DISTRICT() : base("IES.POLITICAL_DISTRICT")
		{
		}

		protected POLITICAL_DISTRICT(string DataName) : base(DataName)
		{
		}

		protected POLITICAL_DISTRICT(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue)
		{
		}

		#region "Serialization support"
		/// <summary>
		/// Required for deserialization of the concrete type; it only forwards to the base
		/// constructor.
		/// </summary>
		protected POLITICAL_DISTRICT(SerializationInfo info, StreamingContext context) : base (info, context)
		{
		}
		#endregion //"Serialization support"

		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			return new POLITICAL_DISTRICT(od, apartment, pkValue);
		}

		protected override BaseObject KernelGetObject()
		{
			return new POLITICAL_DISTRICT(DataName);
		}

		public GuidField PoliticalDistrictID => (GuidField)Fields[aPoliticalDistrictID];
		public const string aPoliticalDistrictID = "PoliticalDistrictID";

		public StringField Name => (StringField)Fields[aName];
		public const string aName = "Name";

		/// <summary>
		/// Unlike the other entities here, Code is cast to IntField, not StringField, so casting
		/// this field to StringField elsewhere throws InvalidCastException.
		/// </summary>
		public IntField Code => (IntField)Fields[aCode];
		public const string aCode = "Code";

		public CITY City
		{
			get => (CITY)Fields[pCity].Value;
			set => Fields[pCity].Value = value;
		}
		public const string pCity = "City";
		public static POLITICAL_DISTRICT GetInstance(bool isNew = true, Apartment apartment = null)
		{
			if (apartment == null)
				return (POLITICAL_DISTRICT)BaseObject.GetInstance(_Entity, isNew);
			else
				return (POLITICAL_DISTRICT)apartment.GetInstance(_Entity, isNew);
		}

		/// <summary>
		/// Without an apartment the key goes to the static BaseObject.GetInstance; with one, the
		/// apartment resolves it. Both results are cast to POLITICAL_DISTRICT.
		/// </summary>
		public static POLITICAL_DISTRICT GetInstance(object primaryKey, Apartment apartment = null)
		{
			if (apartment == null)
				return (POLITICAL_DISTRICT)BaseObject.GetInstance(_Entity, primaryKey);
			else
				return (POLITICAL_DISTRICT)apartment.GetInstance(_Entity, primaryKey);
		}


		public static readonly StepString siaPoliticalDistrictID = new StepString("PoliticalDistrictID");
		public static readonly StepString siaName = new StepString("Name");
		/// <summary>
		/// The text matches aCode; the StepString is built from the name only, not the IntField
		/// type.
		/// </summary>
		public static readonly StepString siaCode = new StepString("Code");
		public static readonly StepString sipCity = new StepString("City");


	}
}
