/*
 * Wraps one record of entity "IES.CITY" in typed members over the inherited field collection.
 * Scalar properties cast the field stored under a name constant. Reference properties read and
 * write a field's Value as COUNTRY, REGION or RAJON. Streets and Districts are exposed as
 * ChildList. Objects come either from the GetInstance overloads, which cast what BaseObject or an
 * Apartment returns, or from the KernelGetObject overrides.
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
	public class CITY : IESDataObject
	{
		public new const string ObjectDescription = "Населенный пункт";
		public new const string _Entity = "IES.CITY";

		/// <summary>
		/// Passes the same literal that _Entity holds, and GetInstance uses _Entity. The two
		/// strings must stay equal so that constructed objects and fetched objects name one entity.
		/// </summary>
		public CITY() : base("IES.CITY")
		{
		}

		protected CITY(string DataName) : base(DataName)
		{
		}

		protected CITY(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue)
		{
		}

		#region "Serialization support"
		/// <summary>
		/// Deserialization calls this signature on the concrete class, and constructors are not
		/// inherited, so it must exist even though it only forwards to the base.
		/// </summary>
		protected CITY(SerializationInfo info, StreamingContext context) : base (info, context)
		{
		}
		#endregion //"Serialization support"

		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			return new CITY(od, apartment, pkValue);
		}

		protected override BaseObject KernelGetObject()
		{
			return new CITY(DataName);
		}

		/// <summary>
		/// Explicit cast: if the field under this name has another field class, reading the
		/// property throws InvalidCastException.
		/// </summary>
		public GuidField CityID => (GuidField)Fields[aCityID];
		public const string aCityID = "CityID";

		public StringField Name => (StringField)Fields[aName];
		public const string aName = "Name";

		public StringField Code => (StringField)Fields[aCode];
		public const string aCode = "Code";

		public StringField Okato => (StringField)Fields[aOkato];
		public const string aOkato = "Okato";

		public StringField CityType => (StringField)Fields[aCityType];
		public const string aCityType = "CityType";

		public StringField ZIPCode => (StringField)Fields[aZIPCode];
		public const string aZIPCode = "ZIPCode";

		public IntField Status => (IntField)Fields[aStatus];
		public const string aStatus = "Status";

		public ChoiceField ActualStatus => (ChoiceField)Fields[chActualStatus];
		public const string chActualStatus = "ActualStatus";

		public COUNTRY Country
		{
			get => (COUNTRY)Fields[pCountry].Value;
			set => Fields[pCountry].Value = value;
		}
		public const string pCountry = "Country";

		public REGION Region
		{
			get => (REGION)Fields[pRegion].Value;
			set => Fields[pRegion].Value = value;
		}
		public const string pRegion = "Region";

		public RAJON Rajon
		{
			get => (RAJON)Fields[pRajon].Value;
			set => Fields[pRajon].Value = value;
		}
		public const string pRajon = "Rajon";

		public ChildList Streets => (ChildList)Fields[cStreets];
		public const string cStreets = "Streets";

		public ChildList Districts => (ChildList)Fields[cDistricts];
		public const string cDistricts = "Districts";
		/// <summary>
		/// With no arguments this overload wins, because primaryKey has no default. GetInstance()
		/// calls BaseObject.GetInstance("IES.CITY", true), and a non-null apartment is asked
		/// instead.
		/// </summary>
		public static CITY GetInstance(bool isNew = true, Apartment apartment = null)
		{
			if (apartment == null)
				return (CITY)BaseObject.GetInstance(_Entity, isNew);
			else
				return (CITY)apartment.GetInstance(_Entity, isNew);
		}

		/// <summary>
		/// A bool argument binds to the isNew overload, so only non-bool keys reach this one.
		/// </summary>
		public static CITY GetInstance(object primaryKey, Apartment apartment = null)
		{
			if (apartment == null)
				return (CITY)BaseObject.GetInstance(_Entity, primaryKey);
			else
				return (CITY)apartment.GetInstance(_Entity, primaryKey);
		}


		/// <summary>
		/// Each StepString carries the same text as the name constant with the same suffix, so
		/// renaming a field means changing both.
		/// </summary>
		public static readonly StepString siaCityID = new StepString("CityID");
		public static readonly StepString siaName = new StepString("Name");
		public static readonly StepString siaCode = new StepString("Code");
		public static readonly StepString siaOkato = new StepString("Okato");
		public static readonly StepString siaCityType = new StepString("CityType");
		public static readonly StepString siaZIPCode = new StepString("ZIPCode");
		public static readonly StepString siaStatus = new StepString("Status");
		public static readonly StepString sichActualStatus = new StepString("ActualStatus");
		public static readonly StepString sipCountry = new StepString("Country");
		public static readonly StepString sipRegion = new StepString("Region");
		public static readonly StepString sipRajon = new StepString("Rajon");
		public static readonly StepString sicStreets = new StepString("Streets");
		public static readonly StepString sicDistricts = new StepString("Districts");

		/// <summary>
		/// Named integer codes for the ActualStatus choice; each constant's name repeats its value,
		/// 0 to 3.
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
