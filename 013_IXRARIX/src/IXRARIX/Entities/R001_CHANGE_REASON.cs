using System;
using System.Runtime.Serialization;
using GEst.Common;
using GEst.Entities;
using GEst.Common.Collections;
using GEst.Common.Fields;
using GEst.Description;
using GEst.Expression;
using IXRARIX.Entities;

namespace IXRARIX.Entities
{
	/// <summary>
	/// Классификатор причин внесения изменений в РС ЕРЗ
	/// </summary>
	[Serializable]
	public class R001_CHANGE_REASON : IESDataObject, IFederalDictionary
	{
		#region Constants

		/// <summary>
		/// Kod is a string in this record type, whereas in the R002 to R004 record types it is an
		/// IntField, so code must not treat codes alike across these types.
		/// </summary>
		public const string aKod = "Kod";
		public const string aOpis = "Opis";
		public const string aDATEBEG = "DATEBEG";
		public const string aDATEEND = "DATEEND";
		/// <summary>
		/// A boolean flag attribute; this class only exposes it and does not act on it.
		/// </summary>
		public const string aIsSendToGZ = "IsSendToGZ";
		public const string ObjectDescription = "Классификатор причин внесения изменений в РС ЕРЗ";
		/// <summary>
		/// Must match the name given to the public constructor; GetInstance casts the factory
		/// result to R001_CHANGE_REASON.
		/// </summary>
		public const string _Entity = "IES.R001_CHANGE_REASON";
		/// <summary>The dictionary is keyed by its code Kod.</summary>
		public const string _PrimaryKey = aKod;

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="R001_CHANGE_REASON"/> class.
		/// </summary>
		public R001_CHANGE_REASON() : base("IES.R001_CHANGE_REASON")
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="R001_CHANGE_REASON"/> class.
		/// </summary>
		/// <param name="DataName">Description of the object.</param>
		protected R001_CHANGE_REASON(String DataName) : base(DataName)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="R001_CHANGE_REASON"/> class.
		/// </summary>
		/// <param name="od">The <see cref="IObjectDescription"/> of the object.</param>
		/// <param name="apartment">The <see cref="Apartment"/> the object is in.</param>
		/// <param name="pkValue">Primary key value.</param>
		protected R001_CHANGE_REASON(IObjectDescription od, Apartment apartment, object pkValue)
			: base(od, apartment, pkValue)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="R001_CHANGE_REASON"/> class.
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		protected R001_CHANGE_REASON(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
		#endregion

		/// <summary>
		/// Creates a new instance within a client-side apartment.
		/// </summary>
		/// <param name="od"><see cref="IObjectDescription"/> object of the instance.</param>
		/// <param name="apartment"><see cref="Apartment"/> to create the object in.</param>
		/// <param name="pkValue">Primary key value of the object.</param>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			// Must return R001_CHANGE_REASON for the casts in GetInstance to hold.
			return new R001_CHANGE_REASON(od, apartment, pkValue);
		}

		/// <summary>
		/// Creates a new non-initialized instance of the object.
		/// </summary>
		protected override BaseObject KernelGetObject()
		{
			// The new uninitialized instance shares this instance's DataName.
			return new R001_CHANGE_REASON(DataName);
		}

		#region Fields

		/// <summary>
		/// Represent the R001_CHANGE_REASON StringField attribute
		/// </summary>
		public StringField Kod
		{ 
			// The cast to StringField must agree with the stored attribute type; a numeric code
			// here would throw InvalidCastException.
			get { return (StringField)Fields[aKod]; }
		}
		/// <summary>
		/// Represent the R001_CHANGE_REASON StringField attribute
		/// </summary>
		public StringField Opis
		{ 
			get { return (StringField)Fields[aOpis]; }
		}
		/// <summary>
		/// Represent the R001_CHANGE_REASON DateTimeField attribute
		/// </summary>
		public DateTimeField DATEBEG
		{ 
			get { return (DateTimeField)Fields[aDATEBEG]; }
		}
		/// <summary>
		/// Represent the R001_CHANGE_REASON DateTimeField attribute
		/// </summary>
		public DateTimeField DATEEND
		{ 
			get { return (DateTimeField)Fields[aDATEEND]; }
		}
		/// <summary>
		/// Represent the R001_CHANGE_REASON BoolField attribute
		/// </summary>
		public BoolField IsSendToGZ
		{ 
			get { return (BoolField)Fields[aIsSendToGZ]; }
		}

		#endregion

		#region Methods

		/// <summary>
		/// Create <see cref="R001_CHANGE_REASON" />
		/// </summary>
		public static R001_CHANGE_REASON GetInstance(bool isNew = true, Apartment apartment = null)
		{
			// A null apartment sends the request to the global factory, otherwise to the given
			// apartment.
			return apartment == null
				? (R001_CHANGE_REASON)BaseObject.GetInstance(_Entity, isNew)
				: (R001_CHANGE_REASON)apartment.GetInstance(_Entity, isNew);
		}

		/// <summary>
		/// Create <see cref="R001_CHANGE_REASON" />
		/// </summary>
		public static R001_CHANGE_REASON GetInstance(object primaryKey, Apartment apartment = null)
		{
			// The key is forwarded as is; how an unknown key behaves is up to the factory.
			return apartment == null
				? (R001_CHANGE_REASON)BaseObject.GetInstance(_Entity, primaryKey)
				: (R001_CHANGE_REASON)apartment.GetInstance(_Entity, primaryKey);
		}

		#endregion

		#region SQLInterpretableAttributes

		/// <summary>
		/// Query term names must stay equal to the attribute constants above.
		/// </summary>
		public static readonly StepString siaKod = new StepString("Kod");

		public static readonly StepString siaOpis = new StepString("Opis");

		public static readonly StepString siaDATEBEG = new StepString("DATEBEG");

		public static readonly StepString siaDATEEND = new StepString("DATEEND");

		public static readonly StepString siaIsSendToGZ = new StepString("IsSendToGZ");
		#endregion
	}
}
