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
	/// Перечень проверок автоматизированной поддержки МЭК
	/// </summary>
	[Serializable]
	public class Q023_MEK_MPR : IESDataObject, IFederalDictionary
	{
		#region Constants

		/// <summary>
		/// Each attribute name is a Fields key as well as a query term name, so a rename has to be
		/// made in both places.
		/// </summary>
		public const string aQ023MekMprID = "Q023MekMprID";
		public const string aID_TEST = "ID_TEST";
		public const string aDESC_TEST = "DESC_TEST";
		public const string aNSI_OBJ = "NSI_OBJ";
		public const string aNSI_EL = "NSI_EL";
		public const string aUSL_TEST = "USL_TEST";
		public const string aVAL_EL = "VAL_EL";
		public const string aCOMMENT = "COMMENT";
		public const string aDATEBEG = "DATEBEG";
		public const string aDATEEND = "DATEEND";
		/// <summary>
		/// A parent link, accessed through Value, unlike the plain typed fields.
		/// </summary>
		public const string pQ018DescrR = "Q018DescrR";
		/// <summary>
		/// The name of the child collection, which is exposed as a ChildList.
		/// </summary>
		public const string cQ023MekMprTypeMds = "Q023MekMprTypeMds";
		public const string ObjectDescription = "Перечень проверок автоматизированной поддержки МЭК";
		/// <summary>
		/// Must match the name passed to the public constructor, because GetInstance casts the
		/// factory result to Q023_MEK_MPR.
		/// </summary>
		public const string _Entity = "IES.Q023_MEK_MPR";

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="Q023_MEK_MPR"/> class.
		/// </summary>
		public Q023_MEK_MPR() : base("IES.Q023_MEK_MPR")
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Q023_MEK_MPR"/> class.
		/// </summary>
		/// <param name="DataName">Description of the object.</param>
		protected Q023_MEK_MPR(String DataName) : base(DataName)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Q023_MEK_MPR"/> class.
		/// </summary>
		/// <param name="od">The <see cref="IObjectDescription"/> of the object.</param>
		/// <param name="apartment">The <see cref="Apartment"/> the object is in.</param>
		/// <param name="pkValue">Primary key value.</param>
		protected Q023_MEK_MPR(IObjectDescription od, Apartment apartment, object pkValue)
			: base(od, apartment, pkValue)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Q023_MEK_MPR"/> class.
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		protected Q023_MEK_MPR(SerializationInfo info, StreamingContext context) : base(info, context)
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
			// The factory depends on this returning Q023_MEK_MPR so that the downcasts in
			// GetInstance succeed.
			return new Q023_MEK_MPR(od, apartment, pkValue);
		}

		/// <summary>
		/// Creates a new non-initialized instance of the object.
		/// </summary>
		protected override BaseObject KernelGetObject()
		{
			// The uninitialized copy reuses this instance's DataName.
			return new Q023_MEK_MPR(DataName);
		}

		#region Fields

		/// <summary>
		/// Represent the Q023_MEK_MPR GuidField attribute
		/// </summary>
		public GuidField Q023MekMprID
		{ 
			get { return (GuidField)Fields[aQ023MekMprID]; }
		}
		/// <summary>
		/// Represent the Q023_MEK_MPR StringField attribute
		/// </summary>
		public StringField ID_TEST
		{ 
			get { return (StringField)Fields[aID_TEST]; }
		}
		/// <summary>
		/// Represent the Q023_MEK_MPR StringField attribute
		/// </summary>
		public StringField DESC_TEST
		{ 
			get { return (StringField)Fields[aDESC_TEST]; }
		}
		/// <summary>
		/// Represent the Q023_MEK_MPR StringField attribute
		/// </summary>
		public StringField NSI_OBJ
		{ 
			get { return (StringField)Fields[aNSI_OBJ]; }
		}
		/// <summary>
		/// Represent the Q023_MEK_MPR StringField attribute
		/// </summary>
		public StringField NSI_EL
		{ 
			get { return (StringField)Fields[aNSI_EL]; }
		}
		/// <summary>
		/// Represent the Q023_MEK_MPR StringField attribute
		/// </summary>
		public StringField USL_TEST
		{ 
			get { return (StringField)Fields[aUSL_TEST]; }
		}
		/// <summary>
		/// Represent the Q023_MEK_MPR StringField attribute
		/// </summary>
		public StringField VAL_EL
		{ 
			get { return (StringField)Fields[aVAL_EL]; }
		}
		/// <summary>
		/// Represent the Q023_MEK_MPR StringField attribute
		/// </summary>
		public StringField COMMENT
		{ 
			get { return (StringField)Fields[aCOMMENT]; }
		}
		/// <summary>
		/// Represent the Q023_MEK_MPR DateTimeField attribute
		/// </summary>
		public DateTimeField DATEBEG
		{ 
			get { return (DateTimeField)Fields[aDATEBEG]; }
		}
		/// <summary>
		/// Represent the Q023_MEK_MPR DateTimeField attribute
		/// </summary>
		public DateTimeField DATEEND
		{ 
			get { return (DateTimeField)Fields[aDATEEND]; }
		}
		/// <summary>
		/// Represent the Q023_MEK_MPR <see cref="Q018_DESCR_R" /> link
		/// </summary>
		public Q018_DESCR_R Q018DescrR
		{
			// The cast fails if the link field holds anything other than a Q018_DESCR_R.
			get { return (Q018_DESCR_R)Fields[pQ018DescrR].Value; }
			set { Fields[pQ018DescrR].Value = value; }
		}
		/// <summary>
		/// Get a <see cref="Q023_MEK_MPR" /> <see cref="Q023_MEK_MPR_TYPE_MD" /> link <see cref="ChildList"/>
		/// </summary>
		public ChildList Q023MekMprTypeMds
		{ 
			// Returns the live child collection held in Fields.
			get { return (ChildList)Fields[cQ023MekMprTypeMds]; }
		}
		#endregion

		#region Methods

		/// <summary>
		/// Create <see cref="Q023_MEK_MPR" />
		/// </summary>
		public static Q023_MEK_MPR GetInstance(bool isNew = true, Apartment apartment = null)
		{
			// Selects the global factory when apartment is null, otherwise the apartment's own
			// factory.
			return apartment == null
				? (Q023_MEK_MPR)BaseObject.GetInstance(_Entity, isNew)
				: (Q023_MEK_MPR)apartment.GetInstance(_Entity, isNew);
		}

		/// <summary>
		/// Create <see cref="Q023_MEK_MPR" />
		/// </summary>
		public static Q023_MEK_MPR GetInstance(object primaryKey, Apartment apartment = null)
		{
			// The key is passed to the factory unchanged; a missing record is handled there.
			return apartment == null
				? (Q023_MEK_MPR)BaseObject.GetInstance(_Entity, primaryKey)
				: (Q023_MEK_MPR)apartment.GetInstance(_Entity, primaryKey);
		}

		#endregion

		#region SQLInterpretableAttributes

		public static readonly StepString siaQ023MekMprID = new StepString("Q023MekMprID");

		public static readonly StepString siaID_TEST = new StepString("ID_TEST");

		public static readonly StepString siaDESC_TEST = new StepString("DESC_TEST");

		public static readonly StepString siaNSI_OBJ = new StepString("NSI_OBJ");

		public static readonly StepString siaNSI_EL = new StepString("NSI_EL");

		public static readonly StepString siaUSL_TEST = new StepString("USL_TEST");

		public static readonly StepString siaVAL_EL = new StepString("VAL_EL");

		public static readonly StepString siaCOMMENT = new StepString("COMMENT");

		public static readonly StepString siaDATEBEG = new StepString("DATEBEG");

		public static readonly StepString siaDATEEND = new StepString("DATEEND");
		/// <summary>
		/// Must use the same spelling as pQ018DescrR and cQ023MekMprTypeMds so that queries resolve
		/// to the same attributes.
		/// </summary>
		public static readonly StepString sipQ018DescrR = new StepString("Q018DescrR");

		public static readonly StepString sicQ023MekMprTypeMds = new StepString("Q023MekMprTypeMds");
		#endregion
	}
}
