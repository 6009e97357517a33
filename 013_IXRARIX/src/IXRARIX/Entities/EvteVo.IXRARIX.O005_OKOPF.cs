using System;
using GEst.Common;
using GEst.Expression;
using GEst.Common.Fields;
using GEst.Common.Collections;

namespace IXRARIX.Entities
{
	#region Object
	/// <summary>
	///  сущность Общероссийский классификатор организационно-правовых форм
	/// </summary>
	[Serializable]
	public class O005_OKOPF : IESDataObject, IFederalDictionary
	{
		/// <summary>
		/// Each constant is the key its property looks up in Fields. A mismatch makes the getter
		/// read another field, or none.
		/// </summary>
		public const string aOkopfID = "OkopfID" ;
		public const string aKOD = "KOD" ;
		public const string aNAME1 = "NAME1" ;
		public const string aALG = "ALG" ;
		public const string aNOMAKT = "NOMAKT" ;
		public const string aSTATUS = "STATUS" ;
		public const string aDATA_UPD = "DATA_UPD" ;

		public const string ObjectDescription = "Общероссийский классификатор организационно-правовых форм";
		public const string _Entity = "IES.O005_OKOPF";
		#region Constructor
		public  O005_OKOPF ():base(_Entity){}

		protected O005_OKOPF (string DataName):base(DataName){}

		protected O005_OKOPF(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue):
			base(od, apartment, pkValue)
		{
		}

		/// <summary>
		/// Matches the base serialization constructor, so deserialization yields O005_OKOPF rather
		/// than the base type.
		/// </summary>
		protected O005_OKOPF(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context):base(info, context){}

        /// <summary>
        /// Creates O005_OKOPF for a description, apartment and key; any other type would break the
        /// GetInstance casts.
        /// </summary>
        protected override GEst.Common.BaseObject KernelGetObject(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue) 
		{ 
            return new O005_OKOPF(od, apartment, pkValue) ;
        }
 
        protected override GEst.Common.BaseObject KernelGetObject() 
		{ 
            return new O005_OKOPF(this.DataName) ;
        }
		#endregion Constructor

		#region Properties
		/// <summary>
		/// The getters cast to fixed field types. A description that declares another type under a
		/// name makes the cast throw InvalidCastException.
		/// </summary>
		public GEst.Common.Fields.GuidField OkopfID
		{
			get
			{
				return (GEst.Common.Fields.GuidField)this.Fields[aOkopfID];
			}
		}
		
		public GEst.Common.Fields.StringField KOD
		{
			get
			{
				return (GEst.Common.Fields.StringField)this.Fields[aKOD];
			}
		}
		
		public GEst.Common.Fields.StringField NAME1
		{
			get
			{
				return (GEst.Common.Fields.StringField)this.Fields[aNAME1];
			}
		}
		
		public GEst.Common.Fields.StringField ALG
		{
			get
			{
				return (GEst.Common.Fields.StringField)this.Fields[aALG];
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
		/// STATUS is a DecimalField here, while OKFS uses an IntField and OKATO a StringField under
		/// the same name. Code that handles several classifiers must convert values itself.
		/// </summary>
		public GEst.Common.Fields.DecimalField STATUS
		{
			get
			{
				return (GEst.Common.Fields.DecimalField)this.Fields[aSTATUS];
			}
		}
		
		public GEst.Common.Fields.DateTimeField DATA_UPD
		{
			get
			{
				return (GEst.Common.Fields.DateTimeField)this.Fields[aDATA_UPD];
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
		public static O005_OKOPF GetInstance(bool isNew = true, GEst.Common.Apartment apartment = null) 
		{ 
		
			if (apartment == null) 
			{
				// With no apartment, the static BaseObject factory is used; otherwise the given
				// apartment handles the call. A call with no arguments lands here.
				return (O005_OKOPF)GEst.Common.BaseObject.GetInstance(_Entity, isNew);
			}
			else 
				return (O005_OKOPF)apartment.GetInstance(_Entity, isNew);
		}

        /// <summary>
        /// Creates (new) or returns (create=false) instance if specified Primary Key.
        /// </summary>
        /// <param name="primaryKey"> The value of Primary Key object. if pk=null then create new instance. It's shortcut for GetInstance(true);</param>
        /// <param name="apartment">An apartment where to persist an object.</param>
        /// <returns>Returns new instance of object if primaryKey==null or returns instance by primaryKey.</returns>
		public static O005_OKOPF GetInstance(object primaryKey, GEst.Common.Apartment apartment = null)
		{ 
		
			if (apartment == null) 
			{
				// A bool argument resolves to the overload above, so a bool key must be passed as
				// object.
				return (O005_OKOPF)GEst.Common.BaseObject.GetInstance(_Entity, primaryKey);
			}
			else 
				return (O005_OKOPF)apartment.GetInstance(_Entity, primaryKey);
		}

        
        #endregion Methods

		#region Compile Expression

#pragma warning disable
		// Static Fields
		public static readonly GEst.Expression.StepString siaOkopfID = new GEst.Expression.StepString("OkopfID");
		/// <summary>
		/// Each key spells the same name as its a-constant; both must change together.
		/// </summary>
		public static readonly GEst.Expression.StepString siaKOD = new GEst.Expression.StepString("KOD");
		public static readonly GEst.Expression.StepString siaNAME1 = new GEst.Expression.StepString("NAME1");
		public static readonly GEst.Expression.StepString siaALG = new GEst.Expression.StepString("ALG");
		public static readonly GEst.Expression.StepString siaNOMAKT = new GEst.Expression.StepString("NOMAKT");
		public static readonly GEst.Expression.StepString siaSTATUS = new GEst.Expression.StepString("STATUS");
		public static readonly GEst.Expression.StepString siaDATA_UPD = new GEst.Expression.StepString("DATA_UPD");
#pragma warning restore
		#endregion Compile Expression

	}
	#endregion Object
}
