/*
 * Typed wrapper over the entity "IES.Q020_TYPE_EL" with one Guid field, three string fields and
 * two date fields. The string constants key the inherited Fields collection, and each typed
 * property casts the entry it finds. The GetInstance overloads obtain instances through BaseObject
 * or a given Apartment. The KernelGetObject overrides let the base class create this subclass. The
 * StepString fields hold the same field names for use in expressions.
 */
using System;
using GEst.Common;
using GEst.Description;
using GEst.Common.Fields;
using GEst.Expression;

namespace IXRARIX.Entities 
{
	[Serializable()]
	public class Q020_TYPE_EL : IESDataObject, IFederalDictionary
	{
		#region CONSTANTS
		/// <summary>
		/// Each property in the Fields region looks up its entry by one of these keys, so a key and
		/// its property must stay in step.
		/// </summary>
		public const string aQ020TypeElID = "Q020TypeElID";
		public const string aIDTYPE = "IDTYPE";
		public const string aNAMTYPE = "NAMTYPE";
		public const string aCOMMENT = "COMMENT";
		public const string aDATEBEG = "DATEBEG";
		public const string aDATEEND = "DATEEND";

		public const string ObjectDescription = "Классификатор типов элементов файлов информационного обмена";
		public const string _Entity = "IES.Q020_TYPE_EL";
		#endregion

		#region Constructors
		public Q020_TYPE_EL() : base("IES.Q020_TYPE_EL") { }
		protected Q020_TYPE_EL(string DataName) : base(DataName) { }
		protected Q020_TYPE_EL(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }
		protected Q020_TYPE_EL(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }		
		#endregion

		/// <summary>
		/// Builds this subclass from a description, apartment and key, so base-class creation
		/// yields Q020_TYPE_EL rather than a plain BaseObject.
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			return new Q020_TYPE_EL(od, apartment, pkValue);
		}

		protected override BaseObject KernelGetObject()
		{
			return new Q020_TYPE_EL(DataName);
		}

		#region Fields

		/// <summary>
		/// A direct cast, so a field stored under this key with another field type throws
		/// InvalidCastException.
		/// </summary>
		public GuidField Q020TypeElID => (GuidField)Fields[aQ020TypeElID];
		public StringField IDTYPE => (StringField)Fields[aIDTYPE];
		public StringField NAMTYPE => (StringField)Fields[aNAMTYPE];
		public StringField COMMENT => (StringField)Fields[aCOMMENT];
		public DateTimeField DATEBEG => (DateTimeField)Fields[aDATEBEG];
		public DateTimeField DATEEND => (DateTimeField)Fields[aDATEEND];
		
		#endregion

		#region Get methods

		/// <summary>
		/// Hides the inherited GetInstance; with no apartment it falls back to the static
		/// BaseObject factory, passing isNew through.
		/// </summary>
		public new static Q020_TYPE_EL GetInstance(bool isNew = true, Apartment apartment = null)
		{
			if (apartment == null)
				return (Q020_TYPE_EL)BaseObject.GetInstance(_Entity, isNew);
			else
				return (Q020_TYPE_EL)apartment.GetInstance(_Entity, isNew);
		}

		/// <summary>
		/// Same routing as above, but fetches the instance for primaryKey.
		/// </summary>
		public static Q020_TYPE_EL GetInstance(object primaryKey, Apartment apartment = null)
		{
			if (apartment == null)
				return (Q020_TYPE_EL)BaseObject.GetInstance(_Entity, primaryKey);
			else
				return (Q020_TYPE_EL)apartment.GetInstance(_Entity, primaryKey);
		}

		#endregion

		#region SAMPLES

		public static readonly StepString siaQ020TypeElID = new("Q020TypeElID");
		public static readonly StepString siaIDTYPE = new("IDTYPE");
		public static readonly StepString siaNAMTYPE = new("NAMTYPE");
		public static readonly StepString siaCOMMENT = new("COMMENT");
		public static readonly StepString siaDATEBEG = new("DATEBEG");
		public static readonly StepString siaDATEEND = new("DATEEND");

		#endregion

	}
}
