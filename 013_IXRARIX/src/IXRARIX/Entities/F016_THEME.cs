/*
 * Represents one dictionary entry with a Guid key, a code, a name and validity dates, exposed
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
	/// The class declares no fields of its own, and its SerializationInfo constructor hands all
	/// serialized state to the base.
	/// </summary>
	[Serializable]
	public class F016_THEME : IESDataObject, IFederalDictionary
	{
		public F016_THEME() : this(_Entity)
		{ }

		protected F016_THEME(string DataName) : base(DataName)
		{ }

		protected F016_THEME(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue)
		{ }

		protected F016_THEME(SerializationInfo info, StreamingContext context) : base(info, context)
		{ }

		/// <summary>
		/// The base class calls these factory hooks; the parameterless one keeps this object's
		/// DataName for the blank copy.
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			return new F016_THEME(od, apartment, pkValue);
		}

		protected override BaseObject KernelGetObject()
		{
			return new F016_THEME(this.DataName);
		}

		/// <summary>
		/// Each accessor casts the field found under its name constant, so a field of another type
		/// throws on access.
		/// </summary>
		public GuidField F016ThemeID => (GuidField)this.Fields[aF016ThemeID];
		public StringField Code => (StringField)this.Fields[aCode];
		public StringField Name => (StringField)this.Fields[aName];
		public DateTimeField DateBegin => (DateTimeField)this.Fields[aDateBegin];
		public DateTimeField DateEnd => (DateTimeField)this.Fields[aDateEnd];
		#region Fields' names
		public const string aF016ThemeID = "F016ThemeID";
		public const string aCode = "Code";
		public const string aName = "Name";
		public const string aDateBegin = "DateBegin";
		public const string aDateEnd = "DateEnd";
		#endregion

		/// <summary>
		/// These path steps wrap the field-name constants for use in Path expressions.
		/// </summary>
		public static readonly StepString siaF016ThemeID = new StepString(aF016ThemeID);
		public static readonly StepString siaCode = new StepString(aCode);
		public static readonly StepString siaName = new StepString(aName);
		public static readonly StepString siaDateBegin = new StepString(aDateBegin);
		public static readonly StepString siaDateEnd = new StepString(aDateEnd);

		public const string ObjectDescription = "Классификатор тем обращений граждан";
		public const string _Entity = "IES.F016_THEME";

		/// <summary>
		/// Uses the apartment when given and BaseObject otherwise; a bool literal argument binds
		/// here, not to the primary-key overload below.
		/// </summary>
		public static F016_THEME GetInstance(bool isNew = true, Apartment apartment = null)
		{
			if (apartment == null)
				return (F016_THEME)BaseObject.GetInstance(_Entity, isNew);
			else
				return (F016_THEME)apartment.GetInstance(_Entity, isNew);
		}

		public static F016_THEME GetInstance(object primaryKey, Apartment apartment = null)
		{
			if (apartment == null)
				return (F016_THEME)BaseObject.GetInstance(_Entity, primaryKey);
			else
				return (F016_THEME)apartment.GetInstance(_Entity, primaryKey);
		}
	}
}
