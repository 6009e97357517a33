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
	/// Перечень технологических правил реализации ФЛК
	/// </summary>
	[Serializable]
	public class Q022_FLK_MPR : IESDataObject, IFederalDictionary
	{
		#region Constants

		/// <summary>
		/// Attribute names double as Fields keys and as query term names further down, so they must
		/// stay in step with the stored description.
		/// </summary>
		public const string aQ022FlkMprID = "Q022FlkMprID";
		public const string aID_TEST = "ID_TEST";
		public const string aNSI_OBJ = "NSI_OBJ";
		public const string aNSI_EL = "NSI_EL";
		public const string aUSL_TEST = "USL_TEST";
		public const string aVAL_EL = "VAL_EL";
		public const string aMIN_LEN = "MIN_LEN";
		public const string aMAX_LEN = "MAX_LEN";
		public const string aMASK_VAL = "MASK_VAL";
		public const string aCOMMENT = "COMMENT";
		public const string aDATEBEG = "DATEBEG";
		public const string aDATEEND = "DATEEND";
		/// <summary>
		/// The p prefix marks a link to a single parent record, read and written through
		/// Fields[...].Value rather than as a typed field.
		/// </summary>
		public const string pQ018DescrR = "Q018DescrR";
		/// <summary>
		/// The c prefix marks a child collection, and the field itself is cast to ChildList.
		/// </summary>
		public const string cQ022FlkMprTypeMds = "Q022FlkMprTypeMds";
		public const string ObjectDescription = "Перечень технологических правил реализации ФЛК";
		/// <summary>
		/// Must equal the name given to the public constructor; GetInstance casts the factory
		/// result for this name to Q022_FLK_MPR.
		/// </summary>
		public const string _Entity = "IES.Q022_FLK_MPR";

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="Q022_FLK_MPR"/> class.
		/// </summary>
		public Q022_FLK_MPR() : base("IES.Q022_FLK_MPR")
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Q022_FLK_MPR"/> class.
		/// </summary>
		/// <param name="DataName">Description of the object.</param>
		protected Q022_FLK_MPR(String DataName) : base(DataName)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Q022_FLK_MPR"/> class.
		/// </summary>
		/// <param name="od">The <see cref="IObjectDescription"/> of the object.</param>
		/// <param name="apartment">The <see cref="Apartment"/> the object is in.</param>
		/// <param name="pkValue">Primary key value.</param>
		protected Q022_FLK_MPR(IObjectDescription od, Apartment apartment, object pkValue)
			: base(od, apartment, pkValue)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Q022_FLK_MPR"/> class.
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		protected Q022_FLK_MPR(SerializationInfo info, StreamingContext context) : base(info, context)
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
			// Must build this exact type, since the static GetInstance methods cast the result
			// down to Q022_FLK_MPR.
			return new Q022_FLK_MPR(od, apartment, pkValue);
		}

		/// <summary>
		/// Creates a new non-initialized instance of the object.
		/// </summary>
		protected override BaseObject KernelGetObject()
		{
			// Creates an uninitialized copy bound to the same DataName as this instance.
			return new Q022_FLK_MPR(DataName);
		}

		#region Fields

		/// <summary>
		/// Represent the Q022_FLK_MPR GuidField attribute
		/// </summary>
		public GuidField Q022FlkMprID
		{ 
			get { return (GuidField)Fields[aQ022FlkMprID]; }
		}
		/// <summary>
		/// Represent the Q022_FLK_MPR StringField attribute
		/// </summary>
		public StringField ID_TEST
		{ 
			get { return (StringField)Fields[aID_TEST]; }
		}
		/// <summary>
		/// Represent the Q022_FLK_MPR StringField attribute
		/// </summary>
		public StringField NSI_OBJ
		{ 
			get { return (StringField)Fields[aNSI_OBJ]; }
		}
		/// <summary>
		/// Represent the Q022_FLK_MPR StringField attribute
		/// </summary>
		public StringField NSI_EL
		{ 
			get { return (StringField)Fields[aNSI_EL]; }
		}
		/// <summary>
		/// Represent the Q022_FLK_MPR StringField attribute
		/// </summary>
		public StringField USL_TEST
		{ 
			get { return (StringField)Fields[aUSL_TEST]; }
		}
		/// <summary>
		/// Represent the Q022_FLK_MPR StringField attribute
		/// </summary>
		public StringField VAL_EL
		{ 
			get { return (StringField)Fields[aVAL_EL]; }
		}
		/// <summary>
		/// Represent the Q022_FLK_MPR IntField attribute
		/// </summary>
		public IntField MIN_LEN
		{ 
			// MIN_LEN and MAX_LEN are plain integers; this class does not check that the minimum
			// is no greater than the maximum.
			get { return (IntField)Fields[aMIN_LEN]; }
		}
		/// <summary>
		/// Represent the Q022_FLK_MPR IntField attribute
		/// </summary>
		public IntField MAX_LEN
		{ 
			get { return (IntField)Fields[aMAX_LEN]; }
		}
		/// <summary>
		/// Represent the Q022_FLK_MPR StringField attribute
		/// </summary>
		public StringField MASK_VAL
		{ 
			get { return (StringField)Fields[aMASK_VAL]; }
		}
		/// <summary>
		/// Represent the Q022_FLK_MPR StringField attribute
		/// </summary>
		public StringField COMMENT
		{ 
			get { return (StringField)Fields[aCOMMENT]; }
		}
		/// <summary>
		/// Represent the Q022_FLK_MPR DateTimeField attribute
		/// </summary>
		public DateTimeField DATEBEG
		{ 
			get { return (DateTimeField)Fields[aDATEBEG]; }
		}
		/// <summary>
		/// Represent the Q022_FLK_MPR DateTimeField attribute
		/// </summary>
		public DateTimeField DATEEND
		{ 
			get { return (DateTimeField)Fields[aDATEEND]; }
		}
		/// <summary>
		/// Represent the Q022_FLK_MPR <see cref="Q018_DESCR_R" /> link
		/// </summary>
		public Q018_DESCR_R Q018DescrR
		{
			// Reads the linked record through Value; the cast throws if the field holds an object
			// of another type.
			get { return (Q018_DESCR_R)Fields[pQ018DescrR].Value; }
			// Setting the link replaces the parent reference stored in the field; no type check is
			// done here beyond the property's declared type.
			set { Fields[pQ018DescrR].Value = value; }
		}
		/// <summary>
		/// Get a <see cref="Q022_FLK_MPR" /> <see cref="Q022_FLK_MPR_TYPE_MD" /> link <see cref="ChildList"/>
		/// </summary>
		public ChildList Q022FlkMprTypeMds
		{ 
			// The field object itself is the collection, so this returns the live child list and
			// not a copy.
			get { return (ChildList)Fields[cQ022FlkMprTypeMds]; }
		}
		#endregion

		#region Methods

		/// <summary>
		/// Create <see cref="Q022_FLK_MPR" />
		/// </summary>
		public static Q022_FLK_MPR GetInstance(bool isNew = true, Apartment apartment = null)
		{
			// With no apartment the global factory is used; otherwise the object belongs to the
			// given apartment.
			return apartment == null
				? (Q022_FLK_MPR)BaseObject.GetInstance(_Entity, isNew)
				: (Q022_FLK_MPR)apartment.GetInstance(_Entity, isNew);
		}

		/// <summary>
		/// Create <see cref="Q022_FLK_MPR" />
		/// </summary>
		public static Q022_FLK_MPR GetInstance(object primaryKey, Apartment apartment = null)
		{
			// Loads by primary key; the key's type and the behaviour for an unknown key come from
			// the factory.
			return apartment == null
				? (Q022_FLK_MPR)BaseObject.GetInstance(_Entity, primaryKey)
				: (Q022_FLK_MPR)apartment.GetInstance(_Entity, primaryKey);
		}

		#endregion

		#region SQLInterpretableAttributes

		public static readonly StepString siaQ022FlkMprID = new StepString("Q022FlkMprID");

		public static readonly StepString siaID_TEST = new StepString("ID_TEST");

		public static readonly StepString siaNSI_OBJ = new StepString("NSI_OBJ");

		public static readonly StepString siaNSI_EL = new StepString("NSI_EL");

		public static readonly StepString siaUSL_TEST = new StepString("USL_TEST");

		public static readonly StepString siaVAL_EL = new StepString("VAL_EL");

		public static readonly StepString siaMIN_LEN = new StepString("MIN_LEN");

		public static readonly StepString siaMAX_LEN = new StepString("MAX_LEN");

		public static readonly StepString siaMASK_VAL = new StepString("MASK_VAL");

		public static readonly StepString siaCOMMENT = new StepString("COMMENT");

		public static readonly StepString siaDATEBEG = new StepString("DATEBEG");

		public static readonly StepString siaDATEEND = new StepString("DATEEND");
		/// <summary>
		/// Link and child query terms use the same names as the pQ018DescrR and cQ022FlkMprTypeMds
		/// constants and must be kept in step with them.
		/// </summary>
		public static readonly StepString sipQ018DescrR = new StepString("Q018DescrR");

		public static readonly StepString sicQ022FlkMprTypeMds = new StepString("Q022FlkMprTypeMds");
		#endregion
	}
}
