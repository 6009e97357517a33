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
	/// Классификатор результатов обработки заявки на внесение изменений в РС ЕРЗ
	/// </summary>
	[Serializable]
	public class R004_CLAIM_RESULT : IESDataObject, IFederalDictionary
	{
		#region Constants

		/// <summary>
		/// Attribute names are used both as Fields keys and as query term names.
		/// </summary>
		public const string aKod = "Kod";
		public const string aOpis = "Opis";
		public const string aDATEBEG = "DATEBEG";
		public const string aDATEEND = "DATEEND";
		public const string ObjectDescription = "Классификатор результатов обработки заявки на внесение изменений в РС ЕРЗ";
		/// <summary>
		/// Must match the name given to the public constructor; GetInstance casts the factory
		/// result to R004_CLAIM_RESULT.
		/// </summary>
		public const string _Entity = "IES.R004_CLAIM_RESULT";

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="R004_CLAIM_RESULT"/> class.
		/// </summary>
		public R004_CLAIM_RESULT() : base("IES.R004_CLAIM_RESULT")
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="R004_CLAIM_RESULT"/> class.
		/// </summary>
		/// <param name="DataName">Description of the object.</param>
		protected R004_CLAIM_RESULT(String DataName) : base(DataName)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="R004_CLAIM_RESULT"/> class.
		/// </summary>
		/// <param name="od">The <see cref="IObjectDescription"/> of the object.</param>
		/// <param name="apartment">The <see cref="Apartment"/> the object is in.</param>
		/// <param name="pkValue">Primary key value.</param>
		protected R004_CLAIM_RESULT(IObjectDescription od, Apartment apartment, object pkValue)
			: base(od, apartment, pkValue)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="R004_CLAIM_RESULT"/> class.
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		protected R004_CLAIM_RESULT(SerializationInfo info, StreamingContext context) : base(info, context)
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
			// Must build R004_CLAIM_RESULT so that the downcasts in GetInstance succeed.
			return new R004_CLAIM_RESULT(od, apartment, pkValue);
		}

		/// <summary>
		/// Creates a new non-initialized instance of the object.
		/// </summary>
		protected override BaseObject KernelGetObject()
		{
			// The uninitialized copy keeps this instance's DataName.
			return new R004_CLAIM_RESULT(DataName);
		}

		#region Fields

		/// <summary>
		/// Represent the R004_CLAIM_RESULT IntField attribute
		/// </summary>
		public IntField Kod
		{ 
			// Kod is an integer in this record type, unlike the string Kod in R001_CHANGE_REASON.
			get { return (IntField)Fields[aKod]; }
		}
		/// <summary>
		/// Represent the R004_CLAIM_RESULT StringField attribute
		/// </summary>
		public StringField Opis
		{ 
			get { return (StringField)Fields[aOpis]; }
		}
		/// <summary>
		/// Represent the R004_CLAIM_RESULT DateTimeField attribute
		/// </summary>
		public DateTimeField DATEBEG
		{ 
			get { return (DateTimeField)Fields[aDATEBEG]; }
		}
		/// <summary>
		/// Represent the R004_CLAIM_RESULT DateTimeField attribute
		/// </summary>
		public DateTimeField DATEEND
		{ 
			get { return (DateTimeField)Fields[aDATEEND]; }
		}

		#endregion

		#region Methods

		/// <summary>
		/// Create <see cref="R004_CLAIM_RESULT" />
		/// </summary>
		public static R004_CLAIM_RESULT GetInstance(bool isNew = true, Apartment apartment = null)
		{
			// A null apartment uses the global factory; otherwise the apartment creates the
			// object.
			return apartment == null
				? (R004_CLAIM_RESULT)BaseObject.GetInstance(_Entity, isNew)
				: (R004_CLAIM_RESULT)apartment.GetInstance(_Entity, isNew);
		}

		/// <summary>
		/// Create <see cref="R004_CLAIM_RESULT" />
		/// </summary>
		public static R004_CLAIM_RESULT GetInstance(object primaryKey, Apartment apartment = null)
		{
			// Missing keys are handled by the factory, not here.
			return apartment == null
				? (R004_CLAIM_RESULT)BaseObject.GetInstance(_Entity, primaryKey)
				: (R004_CLAIM_RESULT)apartment.GetInstance(_Entity, primaryKey);
		}

		#endregion

		#region SQLInterpretableAttributes

		/// <summary>
		/// Query term names must match the attribute constants.
		/// </summary>
		public static readonly StepString siaKod = new StepString("Kod");

		public static readonly StepString siaOpis = new StepString("Opis");

		public static readonly StepString siaDATEBEG = new StepString("DATEBEG");

		public static readonly StepString siaDATEEND = new StepString("DATEEND");
		#endregion
	}
}
