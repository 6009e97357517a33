/*
 * Wraps one record of the OKVED classifier entity "IES.O003_OKVED", whose ParentID points to
 * another record of this same class and whose Children exposes a child list field. Scalar data is
 * read through typed field objects looked up by name in Fields, while ParentID returns the
 * referenced object itself. The GetInstance overloads route to the global factory or to an
 * apartment, and the KernelGetObject overrides build instances of this class.
 */
using System;
using GEst.Common;
using GEst.Expression;
using GEst.Common.Fields;
using GEst.Common.Collections;

namespace IXRARIX.Entities
{
	#region Object
	/// <summary>
	///  сущность Общероссийский классификатор видов экономической деятельности
	/// </summary>
	[Serializable]
	public class O003_OKVED : IESDataObject, IFederalDictionary
	{
		/// <summary>
		/// In this class the prefix of each name constant matches its accessor kind: a for plain
		/// typed fields, ch for the choice field, p for the parent reference and c for the child
		/// list.
		/// </summary>
		public const string aKOD = "KOD" ;
		public const string aLeftIndex = "LeftIndex" ;
		public const string aRightIndex = "RightIndex" ;
		public const string aTreeLevel = "TreeLevel" ;
		public const string aNAME1 = "NAME1" ;
		public const string aNOMDESCR = "NOMDESCR" ;
		public const string aNOMAKT = "NOMAKT" ;
		public const string aDATA_UPD = "DATA_UPD" ;
		public const string chSTATUS = "STATUS" ;
		public const string pParentID = "ParentID" ;
		public const string cChildren = "Children" ;

		public const string ObjectDescription = "Общероссийский классификатор видов экономической деятельности";
		public const string _Entity = "IES.O003_OKVED";
		#region Constructor
		public  O003_OKVED ():base(_Entity){}

		protected O003_OKVED (string DataName):base(DataName){}

		protected O003_OKVED(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue):
			base(od, apartment, pkValue)
		{
		}

		protected O003_OKVED(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context):base(info, context){}

        protected override GEst.Common.BaseObject KernelGetObject(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue) 
		{ 
            return new O003_OKVED(od, apartment, pkValue) ;
        }
 
        protected override GEst.Common.BaseObject KernelGetObject() 
		{ 
            return new O003_OKVED(this.DataName) ;
        }
		#endregion Constructor

		#region Properties
		public GEst.Common.Fields.StringField KOD
		{
			get
			{
				return (GEst.Common.Fields.StringField)this.Fields[aKOD];
			}
		}
		
		/// <summary>
		/// LeftIndex, RightIndex and TreeLevel are plain IntFields. Nothing in this class computes
		/// or updates them, including when ParentID is set.
		/// </summary>
		public GEst.Common.Fields.IntField LeftIndex
		{
			get
			{
				return (GEst.Common.Fields.IntField)this.Fields[aLeftIndex];
			}
		}
		
		public GEst.Common.Fields.IntField RightIndex
		{
			get
			{
				return (GEst.Common.Fields.IntField)this.Fields[aRightIndex];
			}
		}
		
		public GEst.Common.Fields.IntField TreeLevel
		{
			get
			{
				return (GEst.Common.Fields.IntField)this.Fields[aTreeLevel];
			}
		}

		/// <summary>
		/// Constants for the values 0 to 3, grouped under the name of the STATUS choice field; _0
		/// is declared last but still equals 0.
		/// </summary>
		public static class _STATUS
		{
			public const int _1 = 1 ;
			public const int _2 = 2 ;
			public const int _3 = 3 ;
			public const int _0 = 0 ;
		}
		
		public GEst.Common.Fields.StringField NAME1
		{
			get
			{
				return (GEst.Common.Fields.StringField)this.Fields[aNAME1];
			}
		}
		
		public GEst.Common.Fields.StringField NOMDESCR
		{
			get
			{
				return (GEst.Common.Fields.StringField)this.Fields[aNOMDESCR];
			}
		}
		
		public GEst.Common.Fields.StringField NOMAKT
		{
			get
			{
				return (GEst.Common.Fields.StringField)this.Fields[aNOMAKT];
			}
		}
		
		/// <summary>
		/// Here DATA_UPD is read as a StringField, so callers get text, whereas the OKATO entity
		/// reads its DATA_UPD as a DateTimeField.
		/// </summary>
		public GEst.Common.Fields.StringField DATA_UPD
		{
			get
			{
				return (GEst.Common.Fields.StringField)this.Fields[aDATA_UPD];
			}
		}
		
		public GEst.Common.Fields.ChoiceField STATUS
		{
			get
			{
				return (GEst.Common.Fields.ChoiceField)this.Fields[chSTATUS];
			}
		}
		
		public O003_OKVED ParentID
		{
			get
			{
				// Returns the referenced parent object rather than its field. A null Value yields
				// null, and a stored value of another type makes the cast throw
				// InvalidCastException.
				return (O003_OKVED)this.Fields[pParentID].Value;
			}
			set
			{
				// Stores the given object, or null, directly into the field's Value; this setter
				// performs no further checks.
				this.Fields[pParentID].Value =  value;
			}
		}
		
		public GEst.Common.Collections.ChildList Children
		{
			get
			{
				// Returns the ChildList held in Fields itself, so callers work on that same list
				// object.
				return (GEst.Common.Collections.ChildList)this.Fields[cChildren];
			}
		}
		#endregion Properties

		#region Methods
        /// <summary>
        /// Creates (new) or returns (create=false) instance if specified Primary Key.
        /// </summary>
        /// <param name="isNew">Flag to create new instance or get default instance. (default = true)</param>
        /// <param name="apartment">An apartment where to persist an object.</param>
        /// <returns>Returns created new instance of object or old instance.</returns>
		public static O003_OKVED GetInstance(bool isNew = true, GEst.Common.Apartment apartment = null) 
		{ 
		
			// A null apartment uses the static BaseObject factory; otherwise the apartment's own
			// GetInstance is used. Both results are cast to O003_OKVED.
			if (apartment == null) 
			{
				return (O003_OKVED)GEst.Common.BaseObject.GetInstance(_Entity, isNew);
			}
			else 
				return (O003_OKVED)apartment.GetInstance(_Entity, isNew);
		}

        /// <summary>
        /// Creates (new) or returns (create=false) instance if specified Primary Key.
        /// </summary>
        /// <param name="primaryKey"> The value of Primary Key object. if pk=null then create new instance. It's shortcut for GetInstance(true);</param>
        /// <param name="apartment">An apartment where to persist an object.</param>
        /// <returns>Returns new instance of object if primaryKey==null or returns instance by primaryKey.</returns>
		public static O003_OKVED GetInstance(object primaryKey, GEst.Common.Apartment apartment = null)
		{ 
		
			// GetInstance(null) lands in this overload, because null cannot convert to bool. Any
			// non-bool key, as in GetInstance(someKey, apt), reaches it too.
			if (apartment == null) 
			{
				return (O003_OKVED)GEst.Common.BaseObject.GetInstance(_Entity, primaryKey);
			}
			else 
				return (O003_OKVED)apartment.GetInstance(_Entity, primaryKey);
		}

        
        #endregion Methods

		#region Compile Expression

#pragma warning disable
		// Static Fields
		public static readonly GEst.Expression.StepString siaKOD = new GEst.Expression.StepString("KOD");
		public static readonly GEst.Expression.StepString siaLeftIndex = new GEst.Expression.StepString("LeftIndex");
		public static readonly GEst.Expression.StepString siaRightIndex = new GEst.Expression.StepString("RightIndex");
		public static readonly GEst.Expression.StepString siaTreeLevel = new GEst.Expression.StepString("TreeLevel");
		public static readonly GEst.Expression.StepString siaNAME1 = new GEst.Expression.StepString("NAME1");
		public static readonly GEst.Expression.StepString siaNOMDESCR = new GEst.Expression.StepString("NOMDESCR");
		public static readonly GEst.Expression.StepString siaNOMAKT = new GEst.Expression.StepString("NOMAKT");
		public static readonly GEst.Expression.StepString siaDATA_UPD = new GEst.Expression.StepString("DATA_UPD");
		/// <summary>
		/// The step prefixes sich, sip and sic mirror the constant prefixes, and each step's text
		/// matches its constant; for example, sipParentID holds "ParentID" like pParentID.
		/// </summary>
		public static readonly GEst.Expression.StepString sichSTATUS = new GEst.Expression.StepString("STATUS");
		public static readonly GEst.Expression.StepString sipParentID = new GEst.Expression.StepString("ParentID");
		public static readonly GEst.Expression.StepString sicChildren = new GEst.Expression.StepString("Children");
#pragma warning restore
		#endregion Compile Expression

	}
	#endregion Object
}
