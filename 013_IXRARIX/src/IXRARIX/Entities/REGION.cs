/*
 * Wraps one record of entity "IES.REGION" in typed accessors over the inherited field collection,
 * with a Country reference stored as the field's Value. It sits between COUNTRY and the RAJON and
 * CITY types, both of which carry a Region reference. Objects come from the GetInstance overloads,
 * routed to an Apartment when one is given, or from KernelGetObject.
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
	public class REGION : IESDataObject
	{
		public new const string ObjectDescription = "Регион";
		public new const string _Entity = "IES.REGION";

		public REGION() : base("IES.REGION")
		{
		}

		protected REGION(string DataName) : base(DataName)
		{
		}

		protected REGION(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue)
		{
		}

		#region "Serialization support"
		/// <summary>
		/// Deserialization finds this constructor on the concrete class, since constructors are not
		/// inherited.
		/// </summary>
		protected REGION(SerializationInfo info, StreamingContext context) : base (info, context)
		{
		}
		#endregion //"Serialization support"

		/// <summary>
		/// Returns a REGION so that base-class code creating objects through this method gets the
		/// concrete type.
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			return new REGION(od, apartment, pkValue);
		}

		protected override BaseObject KernelGetObject()
		{
			return new REGION(DataName);
		}

		public GuidField RegionID => (GuidField)Fields[aRegionID];
		public const string aRegionID = "RegionID";

		public StringField Name => (StringField)Fields[aName];
		public const string aName = "Name";

		public StringField Code => (StringField)Fields[aCode];
		public const string aCode = "Code";

		public StringField Okato => (StringField)Fields[aOkato];
		public const string aOkato = "Okato";

		public StringField RegionType => (StringField)Fields[aRegionType];
		public const string aRegionType = "RegionType";

		public ChoiceField ActualStatus => (ChoiceField)Fields[chActualStatus];
		public const string chActualStatus = "ActualStatus";

		public COUNTRY Country
		{
			// Cast of the stored Value: null stays null, and a non-COUNTRY value throws
			// InvalidCastException. The setter writes the object straight into the field's Value.
			get => (COUNTRY)Fields[pCountry].Value;
			set => Fields[pCountry].Value = value;
		}
		public const string pCountry = "Country";
		public static REGION GetInstance(bool isNew = true, Apartment apartment = null)
		{
			if (apartment == null)
				return (REGION)BaseObject.GetInstance(_Entity, isNew);
			else
				return (REGION)apartment.GetInstance(_Entity, isNew);
		}

		/// <summary>
		/// Example: GetInstance(id) with a Guid calls BaseObject.GetInstance("IES.REGION", id) and
		/// casts the result to REGION.
		/// </summary>
		public static REGION GetInstance(object primaryKey, Apartment apartment = null)
		{
			if (apartment == null)
				return (REGION)BaseObject.GetInstance(_Entity, primaryKey);
			else
				return (REGION)apartment.GetInstance(_Entity, primaryKey);
		}


		public static readonly StepString siaRegionID = new StepString("RegionID");
		public static readonly StepString siaName = new StepString("Name");
		public static readonly StepString siaCode = new StepString("Code");
		public static readonly StepString siaOkato = new StepString("Okato");
		public static readonly StepString siaRegionType = new StepString("RegionType");
		public static readonly StepString sichActualStatus = new StepString("ActualStatus");
		public static readonly StepString sipCountry = new StepString("Country");

		/// <summary>
		/// Integer codes 0 to 3 for ActualStatus, each named after its value; CITY, DISTRICT and
		/// RAJON declare the same set.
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
