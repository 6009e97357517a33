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
	/// Классификатор форм изготовления полиса
	/// </summary>
	[Serializable]
	public class R002_POLICY_FORM : IESDataObject, IFederalDictionary
	{
		#region Constants

		/// <summary>
		/// Attribute names are used both as Fields keys and as query term names.
		/// </summary>
		public const string aKod = "Kod";
		public const string aOpis = "Opis";
		public const string aDATEBEG = "DATEBEG";
		public const string aDATEEND = "DATEEND";
		public const string ObjectDescription = "Классификатор форм изготовления полиса";
		/// <summary>
		/// Must match the name given to the public constructor; GetInstance casts the factory
		/// result to R002_POLICY_FORM.
		/// </summary>
		public const string _Entity = "IES.R002_POLICY_FORM";
		/// <summary>The dictionary is keyed by its code Kod.</summary>
		public const string _PrimaryKey = aKod;

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="R002_POLICY_FORM"/> class.
		/// </summary>
		public R002_POLICY_FORM() : base("IES.R002_POLICY_FORM")
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="R002_POLICY_FORM"/> class.
		/// </summary>
		/// <param name="DataName">Description of the object.</param>
		protected R002_POLICY_FORM(String DataName) : base(DataName)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="R002_POLICY_FORM"/> class.
		/// </summary>
		/// <param name="od">The <see cref="IObjectDescription"/> of the object.</param>
		/// <param name="apartment">The <see cref="Apartment"/> the object is in.</param>
		/// <param name="pkValue">Primary key value.</param>
		protected R002_POLICY_FORM(IObjectDescription od, Apartment apartment, object pkValue)
			: base(od, apartment, pkValue)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="R002_POLICY_FORM"/> class.
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		protected R002_POLICY_FORM(SerializationInfo info, StreamingContext context) : base(info, context)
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
			// Must build R002_POLICY_FORM so that the downcasts in GetInstance succeed.
			return new R002_POLICY_FORM(od, apartment, pkValue);
		}

		/// <summary>
		/// Creates a new non-initialized instance of the object.
		/// </summary>
		protected override BaseObject KernelGetObject()
		{
			// The uninitialized copy keeps this instance's DataName.
			return new R002_POLICY_FORM(DataName);
		}

		#region Fields

		/// <summary>
		/// Represent the R002_POLICY_FORM IntField attribute
		/// </summary>
		public IntField Kod
		{ 
			// Kod is an integer in this record type, unlike the string Kod in R001_CHANGE_REASON,
			// so comparisons against it must use numbers.
			get { return (IntField)Fields[aKod]; }
		}
		/// <summary>
		/// Represent the R002_POLICY_FORM StringField attribute
		/// </summary>
		public StringField Opis
		{ 
			get { return (StringField)Fields[aOpis]; }
		}
		/// <summary>
		/// Represent the R002_POLICY_FORM DateTimeField attribute
		/// </summary>
		public DateTimeField DATEBEG
		{ 
			get { return (DateTimeField)Fields[aDATEBEG]; }
		}
		/// <summary>
		/// Represent the R002_POLICY_FORM DateTimeField attribute
		/// </summary>
		public DateTimeField DATEEND
		{ 
			get { return (DateTimeField)Fields[aDATEEND]; }
		}

		#endregion

		#region Methods

		/// <summary>
		/// Create <see cref="R002_POLICY_FORM" />
		/// </summary>
		public static R002_POLICY_FORM GetInstance(bool isNew = true, Apartment apartment = null)
		{
			// A null apartment uses the global factory; otherwise the object is created within the
			// apartment.
			return apartment == null
				? (R002_POLICY_FORM)BaseObject.GetInstance(_Entity, isNew)
				: (R002_POLICY_FORM)apartment.GetInstance(_Entity, isNew);
		}

		/// <summary>
		/// Create <see cref="R002_POLICY_FORM" />
		/// </summary>
		public static R002_POLICY_FORM GetInstance(object primaryKey, Apartment apartment = null)
		{
			// The factory decides what happens on a missing key.
			return apartment == null
				? (R002_POLICY_FORM)BaseObject.GetInstance(_Entity, primaryKey)
				: (R002_POLICY_FORM)apartment.GetInstance(_Entity, primaryKey);
		}

		#endregion

		#region SQLInterpretableAttributes

		/// <summary>
		/// Query terms must use the same names as the attribute constants.
		/// </summary>
		public static readonly StepString siaKod = new StepString("Kod");

		public static readonly StepString siaOpis = new StepString("Opis");

		public static readonly StepString siaDATEBEG = new StepString("DATEBEG");

		public static readonly StepString siaDATEEND = new StepString("DATEEND");
		#endregion
	}
}
