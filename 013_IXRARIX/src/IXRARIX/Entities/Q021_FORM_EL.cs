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
	/// Классификатор форматов элементов файлов информационного обмена
	/// </summary>
	[Serializable]
	public class Q021_FORM_EL : IESDataObject, IFederalDictionary
	{
		#region Constants

		/// <summary>
		/// Each attribute name constant is the key into Fields, so renaming one without renaming
		/// the stored attribute makes the matching property getter fail at runtime.
		/// </summary>
		public const string aQ021FormElID = "Q021FormElID";
		public const string aIDFORM = "IDFORM";
		public const string aNAMFORM = "NAMFORM";
		public const string aCOMMENT = "COMMENT";
		public const string aDATEBEG = "DATEBEG";
		public const string aDATEEND = "DATEEND";
		public const string ObjectDescription = "Классификатор форматов элементов файлов информационного обмена";
		/// <summary>
		/// Must match the name passed to the public constructor, because GetInstance casts whatever
		/// the factory returns for this name to Q021_FORM_EL.
		/// </summary>
		public const string _Entity = "IES.Q021_FORM_EL";

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="Q021_FORM_EL"/> class.
		/// </summary>
		public Q021_FORM_EL() : base("IES.Q021_FORM_EL")
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Q021_FORM_EL"/> class.
		/// </summary>
		/// <param name="DataName">Description of the object.</param>
		protected Q021_FORM_EL(String DataName) : base(DataName)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Q021_FORM_EL"/> class.
		/// </summary>
		/// <param name="od">The <see cref="IObjectDescription"/> of the object.</param>
		/// <param name="apartment">The <see cref="Apartment"/> the object is in.</param>
		/// <param name="pkValue">Primary key value.</param>
		protected Q021_FORM_EL(IObjectDescription od, Apartment apartment, object pkValue)
			: base(od, apartment, pkValue)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Q021_FORM_EL"/> class.
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		protected Q021_FORM_EL(SerializationInfo info, StreamingContext context) : base(info, context)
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
			// The framework calls this to make instances, so it must return this exact type or the
			// casts in GetInstance fail.
			return new Q021_FORM_EL(od, apartment, pkValue);
		}

		/// <summary>
		/// Creates a new non-initialized instance of the object.
		/// </summary>
		protected override BaseObject KernelGetObject()
		{
			// Reuses this instance's DataName so the copy is bound to the same description as the
			// prototype.
			return new Q021_FORM_EL(DataName);
		}

		#region Fields

		/// <summary>
		/// Represent the Q021_FORM_EL GuidField attribute
		/// </summary>
		public GuidField Q021FormElID
		{ 
			// The cast assumes the description declares this attribute as a GUID; a different
			// field type throws InvalidCastException here.
			get { return (GuidField)Fields[aQ021FormElID]; }
		}
		/// <summary>
		/// Represent the Q021_FORM_EL StringField attribute
		/// </summary>
		public StringField IDFORM
		{ 
			get { return (StringField)Fields[aIDFORM]; }
		}
		/// <summary>
		/// Represent the Q021_FORM_EL StringField attribute
		/// </summary>
		public StringField NAMFORM
		{ 
			get { return (StringField)Fields[aNAMFORM]; }
		}
		/// <summary>
		/// Represent the Q021_FORM_EL StringField attribute
		/// </summary>
		public StringField COMMENT
		{ 
			get { return (StringField)Fields[aCOMMENT]; }
		}
		/// <summary>
		/// Represent the Q021_FORM_EL DateTimeField attribute
		/// </summary>
		public DateTimeField DATEBEG
		{ 
			// DATEBEG and DATEEND are kept as separate fields; nothing in this class checks that
			// the start date is not after the end date.
			get { return (DateTimeField)Fields[aDATEBEG]; }
		}
		/// <summary>
		/// Represent the Q021_FORM_EL DateTimeField attribute
		/// </summary>
		public DateTimeField DATEEND
		{ 
			get { return (DateTimeField)Fields[aDATEEND]; }
		}

		#endregion

		#region Methods

		/// <summary>
		/// Create <see cref="Q021_FORM_EL" />
		/// </summary>
		public static Q021_FORM_EL GetInstance(bool isNew = true, Apartment apartment = null)
		{
			// With no apartment the shared BaseObject factory is used, otherwise the instance is
			// created inside the given apartment.
			return apartment == null
				? (Q021_FORM_EL)BaseObject.GetInstance(_Entity, isNew)
				: (Q021_FORM_EL)apartment.GetInstance(_Entity, isNew);
		}

		/// <summary>
		/// Create <see cref="Q021_FORM_EL" />
		/// </summary>
		public static Q021_FORM_EL GetInstance(object primaryKey, Apartment apartment = null)
		{
			// The primary key is passed through unchecked; which key types are accepted and what
			// happens when no record matches is decided by the factory.
			return apartment == null
				? (Q021_FORM_EL)BaseObject.GetInstance(_Entity, primaryKey)
				: (Q021_FORM_EL)apartment.GetInstance(_Entity, primaryKey);
		}

		#endregion

		#region SQLInterpretableAttributes

		/// <summary>
		/// Query terms use the same attribute names as the constants above, so the two sets must be
		/// renamed together.
		/// </summary>
		public static readonly StepString siaQ021FormElID = new StepString("Q021FormElID");

		public static readonly StepString siaIDFORM = new StepString("IDFORM");

		public static readonly StepString siaNAMFORM = new StepString("NAMFORM");

		public static readonly StepString siaCOMMENT = new StepString("COMMENT");

		public static readonly StepString siaDATEBEG = new StepString("DATEBEG");

		public static readonly StepString siaDATEEND = new StepString("DATEEND");
		#endregion
	}
}
