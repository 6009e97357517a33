using System;
using GEst.Common;
using GEst.Expression;
using GEst.Common.Fields;
using GEst.Common.Collections;

namespace IXRARIX.Entities
{
	#region Object
	/// <summary>
	///  сущность Общероссийский классификатор форм собственности
	/// </summary>
	[Serializable]
	public class O004_OKFS : IESDataObject, IFederalDictionary
	{
		/// <summary>
		/// Each constant is the key its property looks up in Fields. Changing one side alone makes
		/// the getter read a different field, or none.
		/// </summary>
		public const string aKOD = "KOD" ;
		public const string aNAME1 = "NAME1" ;
		public const string aALG = "ALG" ;
		public const string aNOMAKT = "NOMAKT" ;
		public const string aSTATUS = "STATUS" ;
		public const string aDATA_UPD = "DATA_UPD" ;

		public const string ObjectDescription = "Общероссийский классификатор форм собственности";
		public const string _Entity = "IES.O004_OKFS";
		#region Constructor
		/// <summary>
		/// Passes _Entity to the base. KernelGetObject() uses the protected constructor below to
		/// keep an existing DataName instead.
		/// </summary>
		public  O004_OKFS ():base(_Entity){}

		protected O004_OKFS (string DataName):base(DataName){}

		protected O004_OKFS(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue):
			base(od, apartment, pkValue)
		{
		}

		protected O004_OKFS(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context):base(info, context){}

        /// <summary>
        /// Returns O004_OKFS so the casts in GetInstance succeed.
        /// </summary>
        protected override GEst.Common.BaseObject KernelGetObject(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue) 
		{ 
            return new O004_OKFS(od, apartment, pkValue) ;
        }
 
        protected override GEst.Common.BaseObject KernelGetObject() 
		{ 
            return new O004_OKFS(this.DataName) ;
        }
		#endregion Constructor

		#region Properties
		/// <summary>
		/// This class declares no Guid ID field, unlike OKATO, OKOPF and OKTMO.
		/// GetInstance(primaryKey) takes whatever key the entity description defines.
		/// </summary>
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
		/// STATUS is an IntField here, a DecimalField in OKOPF and a StringField in OKATO. Values
		/// from one classifier need conversion before use with another.
		/// </summary>
		public GEst.Common.Fields.IntField STATUS
		{
			get
			{
				return (GEst.Common.Fields.IntField)this.Fields[aSTATUS];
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
		public static O004_OKFS GetInstance(bool isNew = true, GEst.Common.Apartment apartment = null) 
		{ 
		
			if (apartment == null) 
			{
				// With no apartment, the static BaseObject factory is used; otherwise the given
				// apartment handles the call. The hard cast throws if the factory returns another
				// type.
				return (O004_OKFS)GEst.Common.BaseObject.GetInstance(_Entity, isNew);
			}
			else 
				return (O004_OKFS)apartment.GetInstance(_Entity, isNew);
		}

        /// <summary>
        /// Creates (new) or returns (create=false) instance if specified Primary Key.
        /// </summary>
        /// <param name="primaryKey"> The value of Primary Key object. if pk=null then create new instance. It's shortcut for GetInstance(true);</param>
        /// <param name="apartment">An apartment where to persist an object.</param>
        /// <returns>Returns new instance of object if primaryKey==null or returns instance by primaryKey.</returns>
		public static O004_OKFS GetInstance(object primaryKey, GEst.Common.Apartment apartment = null)
		{ 
		
			// A bool argument resolves to the overload above, so a bool key must be passed as
			// object.
			if (apartment == null) 
			{
				return (O004_OKFS)GEst.Common.BaseObject.GetInstance(_Entity, primaryKey);
			}
			else 
				return (O004_OKFS)apartment.GetInstance(_Entity, primaryKey);
		}

        
        #endregion Methods

		#region Compile Expression

#pragma warning disable
		// Static Fields
		public static readonly GEst.Expression.StepString siaKOD = new GEst.Expression.StepString("KOD");
		/// <summary>
		/// Each key spells the same name as its a-constant; renaming a field means updating both.
		/// </summary>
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
