/*
 * Wraps one record of entity "IES.COUNTRY" in typed accessors over the inherited field collection,
 * each casting the field stored under its name constant. It has scalar fields only, with no
 * references to other entities. CITY and REGION point to it through their Country properties.
 * Instances come from the GetInstance overloads or from KernelGetObject.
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
	public class COUNTRY : IESDataObject
	{
		/// <summary>
		/// new hides the base constant, so reading ObjectDescription through a base-typed reference
		/// gives the base value, not this one.
		/// </summary>
		public new const string ObjectDescription = "Страна";
		public new const string _Entity = "IES.COUNTRY";

		public COUNTRY() : base("IES.COUNTRY")
		{
		}

		protected COUNTRY(string DataName) : base(DataName)
		{
		}

		protected COUNTRY(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue)
		{
		}

		#region "Serialization support"
		protected COUNTRY(SerializationInfo info, StreamingContext context) : base (info, context)
		{
		}
		#endregion //"Serialization support"

		/// <summary>
		/// Override that lets base-class code creating objects through this method get a COUNTRY,
		/// with description, apartment and key forwarded unchanged.
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			return new COUNTRY(od, apartment, pkValue);
		}

		protected override BaseObject KernelGetObject()
		{
			return new COUNTRY(DataName);
		}

		public GuidField CountryID => (GuidField)Fields[aCountryID];
		public const string aCountryID = "CountryID";

		public StringField Name => (StringField)Fields[aName];
		public const string aName = "Name";

		public StringField Code => (StringField)Fields[aCode];
		public const string aCode = "Code";

		public StringField Okato => (StringField)Fields[aOkato];
		public const string aOkato = "Okato";

		public StringField FullName => (StringField)Fields[aFullName];
		public const string aFullName = "FullName";

		public StringField Alpha2 => (StringField)Fields[aAlpha2];
		public const string aAlpha2 = "Alpha2";

		public StringField Alpha3 => (StringField)Fields[aAlpha3];
		public const string aAlpha3 = "Alpha3";
		/// <summary>
		/// When apartment is null, the static BaseObject.GetInstance is used. Otherwise the
		/// apartment creates or supplies the object. Either result is cast to COUNTRY.
		/// </summary>
		public static COUNTRY GetInstance(bool isNew = true, Apartment apartment = null)
		{
			if (apartment == null)
				return (COUNTRY)BaseObject.GetInstance(_Entity, isNew);
			else
				return (COUNTRY)apartment.GetInstance(_Entity, isNew);
		}

		public static COUNTRY GetInstance(object primaryKey, Apartment apartment = null)
		{
			if (apartment == null)
				return (COUNTRY)BaseObject.GetInstance(_Entity, primaryKey);
			else
				return (COUNTRY)apartment.GetInstance(_Entity, primaryKey);
		}


		/// <summary>
		/// These mirror the name constants above one for one; keep each text equal to its const.
		/// </summary>
		public static readonly StepString siaCountryID = new StepString("CountryID");
		public static readonly StepString siaName = new StepString("Name");
		public static readonly StepString siaCode = new StepString("Code");
		public static readonly StepString siaOkato = new StepString("Okato");
		public static readonly StepString siaFullName = new StepString("FullName");
		public static readonly StepString siaAlpha2 = new StepString("Alpha2");
		public static readonly StepString siaAlpha3 = new StepString("Alpha3");


	}
}
