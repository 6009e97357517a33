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
	/// Классификатор способов подачи заявления
	/// </summary>
	[Serializable]
	public class R003_CLAIM_METHOD : IESDataObject, IFederalDictionary
	{
		#region Constants

		/// <summary>
		/// Attribute names are used both as Fields keys and as query term names.
		/// </summary>
		public const string aKod = "Kod";
		public const string aOpis = "Opis";
		public const string aDATEBEG = "DATEBEG";
		public const string aDATEEND = "DATEEND";
		public const string ObjectDescription = "Классификатор способов подачи заявления";
		/// <summary>
		/// Must match the name given to the public constructor, because GetInstance casts the
		/// factory result to R003_CLAIM_METHOD.
		/// </summary>
		public const string _Entity = "IES.R003_CLAIM_METHOD";
		/// <summary>The dictionary is keyed by its code Kod.</summary>
		public const string _PrimaryKey = aKod;

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="R003_CLAIM_METHOD"/> class.
		/// </summary>
		public R003_CLAIM_METHOD() : base("IES.R003_CLAIM_METHOD")
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="R003_CLAIM_METHOD"/> class.
		/// </summary>
		/// <param name="DataName">Description of the object.</param>
		protected R003_CLAIM_METHOD(String DataName) : base(DataName)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="R003_CLAIM_METHOD"/> class.
		/// </summary>
		/// <param name="od">The <see cref="IObjectDescription"/> of the object.</param>
		/// <param name="apartment">The <see cref="Apartment"/> the object is in.</param>
		/// <param name="pkValue">Primary key value.</param>
		protected R003_CLAIM_METHOD(IObjectDescription od, Apartment apartment, object pkValue)
			: base(od, apartment, pkValue)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="R003_CLAIM_METHOD"/> class.
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		protected R003_CLAIM_METHOD(SerializationInfo info, StreamingContext context) : base(info, context)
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
			// Must return R003_CLAIM_METHOD for the casts in GetInstance to hold.
			return new R003_CLAIM_METHOD(od, apartment, pkValue);
		}

		/// <summary>
		/// Creates a new non-initialized instance of the object.
		/// </summary>
		protected override BaseObject KernelGetObject()
		{
			// The new uninitialized instance shares this instance's DataName.
			return new R003_CLAIM_METHOD(DataName);
		}

		#region Fields

		/// <summary>
		/// Represent the R003_CLAIM_METHOD IntField attribute
		/// </summary>
		public IntField Kod
		{ 
			// Kod is an IntField here, whereas in R001_CHANGE_REASON it is a string.
			get { return (IntField)Fields[aKod]; }
		}
		/// <summary>
		/// Represent the R003_CLAIM_METHOD StringField attribute
		/// </summary>
		public StringField Opis
		{ 
			get { return (StringField)Fields[aOpis]; }
		}
		/// <summary>
		/// Represent the R003_CLAIM_METHOD DateTimeField attribute
		/// </summary>
		public DateTimeField DATEBEG
		{ 
			get { return (DateTimeField)Fields[aDATEBEG]; }
		}
		/// <summary>
		/// Represent the R003_CLAIM_METHOD DateTimeField attribute
		/// </summary>
		public DateTimeField DATEEND
		{ 
			get { return (DateTimeField)Fields[aDATEEND]; }
		}

		#endregion

		#region Methods

		/// <summary>
		/// Create <see cref="R003_CLAIM_METHOD" />
		/// </summary>
		public static R003_CLAIM_METHOD GetInstance(bool isNew = true, Apartment apartment = null)
		{
			// A null apartment routes the request to the global factory.
			return apartment == null
				? (R003_CLAIM_METHOD)BaseObject.GetInstance(_Entity, isNew)
				: (R003_CLAIM_METHOD)apartment.GetInstance(_Entity, isNew);
		}

		/// <summary>
		/// Create <see cref="R003_CLAIM_METHOD" />
		/// </summary>
		public static R003_CLAIM_METHOD GetInstance(object primaryKey, Apartment apartment = null)
		{
			// The key is forwarded unchanged to the chosen factory.
			return apartment == null
				? (R003_CLAIM_METHOD)BaseObject.GetInstance(_Entity, primaryKey)
				: (R003_CLAIM_METHOD)apartment.GetInstance(_Entity, primaryKey);
		}

		#endregion

		#region SQLInterpretableAttributes

		/// <summary>
		/// Query term names have to stay equal to the attribute constants.
		/// </summary>
		public static readonly StepString siaKod = new StepString("Kod");

		public static readonly StepString siaOpis = new StepString("Opis");

		public static readonly StepString siaDATEBEG = new StepString("DATEBEG");

		public static readonly StepString siaDATEEND = new StepString("DATEEND");
		#endregion
	}
}
