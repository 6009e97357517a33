/*
 * Represents one federal-district dictionary entry with a code, a name and validity dates, exposed
 * through typed field accessors and static path steps. Instances come from GetInstance overloads
 * that go through an Apartment when one is given and through BaseObject otherwise, with the
 * KernelGetObject overrides building the concrete type.
 */
using System;
using System.Runtime.Serialization;

using GEst.Common;
using GEst.Common.Fields;
using GEst.Description;
using GEst.Expression;

using RaldaVia.Common;

namespace IXRARIX.Entities
{
	/// <summary>
	/// Федеральные округа
	/// </summary>
	[Serializable]
	public class F015_FEDERAL_DISTRICT : IESDataObject, IFederalDictionary
	{
		public F015_FEDERAL_DISTRICT() : this(_Entity)
		{ }

		protected F015_FEDERAL_DISTRICT(string DataName) : base(DataName)
		{ }

		protected F015_FEDERAL_DISTRICT(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue)
		{ }

		protected F015_FEDERAL_DISTRICT(SerializationInfo info, StreamingContext context) : base(info, context)
		{ }

		/// <summary>
		/// The base class calls these overrides to create instances of this concrete type; the
		/// parameterless one reuses this object's DataName.
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			return new F015_FEDERAL_DISTRICT(od, apartment, pkValue);
		}

		protected override BaseObject KernelGetObject()
		{
			return new F015_FEDERAL_DISTRICT(this.DataName);
		}

		/// <summary>
		/// Each accessor looks up its field by name and casts it to the declared field type,
		/// throwing InvalidCastException on a mismatch.
		/// </summary>
		public IntField KOD_OK => (IntField)this.Fields[aKOD_OK];
		public StringField OKRNAME => (StringField)this.Fields[aOKRNAME];
		public DateTimeField DATEBEG => (DateTimeField)this.Fields[aDATEBEG];
		public DateTimeField DATEEND => (DateTimeField)this.Fields[aDATEEND];
		#region Fields' names
		public const string aKOD_OK = "KOD_OK";
		public const string aOKRNAME = "OKRNAME";
		public const string aDATEBEG = "DATEBEG";
		public const string aDATEEND = "DATEEND";
		#endregion

		/// <summary>
		/// These steps wrap the same names for building query and attribute paths.
		/// </summary>
		public static readonly StepString siaKOD_OK = new StepString(aKOD_OK);
		public static readonly StepString siaOKRNAME = new StepString(aOKRNAME);
		public static readonly StepString siaDATEBEG = new StepString(aDATEBEG);
		public static readonly StepString siaDATEEND = new StepString(aDATEEND);

		public const string ObjectDescription = "Классификатор федеральных округов";
		public const string _Entity = "IES.F015_FEDERAL_DISTRICT";

		/// <summary>
		/// A bool literal argument binds to this overload rather than the primary-key one, so a
		/// bool key must be passed typed as object.
		/// </summary>
		public static F015_FEDERAL_DISTRICT GetInstance(bool isNew = true, Apartment apartment = null)
		{
			if (apartment == null)
				return (F015_FEDERAL_DISTRICT)BaseObject.GetInstance(_Entity, isNew);
			else
				return (F015_FEDERAL_DISTRICT)apartment.GetInstance(_Entity, isNew);
		}

		public static F015_FEDERAL_DISTRICT GetInstance(object primaryKey, Apartment apartment = null)
		{
			if (apartment == null)
				return (F015_FEDERAL_DISTRICT)BaseObject.GetInstance(_Entity, primaryKey);
			else
				return (F015_FEDERAL_DISTRICT)apartment.GetInstance(_Entity, primaryKey);
		}
	}
}
