/*
 * Wraps one record of the OKATO classifier entity "IES.O002_OKATO" as a typed object over the base
 * object's Fields collection. Each property looks up its field by one of the name constants and
 * casts it to the field type expected for that name, so a constant, its property cast and its
 * StepString text belong together. Instances come from the static GetInstance overloads, which
 * route either to the global BaseObject factory or to a given apartment. The KernelGetObject
 * overrides also create instances of this same class. Initialize gives ACTUAL a false default
 * before the base initialization runs.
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
	///  сущность Общероссийский классификатор административно-территориального деления (ОКАТО)
	/// </summary>
	[Serializable]
	public class O002_OKATO : IESDataObject, IFederalDictionary
	{
		/// <summary>
		/// These are the keys into Fields. Because they are public const, their values are compiled
		/// into every assembly that reads them, so renaming one means rebuilding those callers too.
		/// </summary>
		public const string aOkatoID = "OkatoID" ;
		public const string aCODE = "CODE" ;
		public const string aTER = "TER" ;
		public const string aKOD1 = "KOD1" ;
		public const string aKOD2 = "KOD2" ;
		public const string aKOD3 = "KOD3" ;
		public const string aRAZDEL = "RAZDEL" ;
		public const string aNAME1 = "NAME1" ;
		public const string aCENTRUM = "CENTRUM" ;
		public const string aNOMDESCR = "NOMDESCR" ;
		public const string aNOMAKT = "NOMAKT" ;
		public const string aSTATUS = "STATUS" ;
		public const string aDATA_UPD = "DATA_UPD" ;
		public const string aACTUAL = "ACTUAL" ;

		public const string ObjectDescription = "Общероссийский классификатор административно-территориального деления (ОКАТО)";
		/// <summary>
		/// This entity key is passed to the base by the parameterless constructor and to the
		/// factories by both GetInstance overloads, so changing it changes which entity all three
		/// address.
		/// </summary>
		public const string _Entity = "IES.O002_OKATO";
		#region Constructor
		public  O002_OKATO ():base(_Entity){}

		/// <summary>
		/// Lets the KernelGetObject() override or a subclass build the object under a data name
		/// other than _Entity.
		/// </summary>
		protected O002_OKATO (string DataName):base(DataName){}

		protected O002_OKATO(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue):
			base(od, apartment, pkValue)
		{
		}

		protected O002_OKATO(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context):base(info, context){}

        protected override GEst.Common.BaseObject KernelGetObject(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue) 
		{ 
            // Builds this class from a description, apartment and primary key, so an object
            // produced through this override has the OKATO typed properties.
            return new O002_OKATO(od, apartment, pkValue) ;
        }
 
        protected override GEst.Common.BaseObject KernelGetObject() 
		{ 
            // Reuses this object's DataName rather than _Entity, so an instance created under a
            // custom data name yields new objects under that same name.
            return new O002_OKATO(this.DataName) ;
        }
		#endregion Constructor

		#region Properties
		public GEst.Common.Fields.GuidField OkatoID
		{
			get
			{
				// Each property returns the field object itself, not its value, so callers read
				// and write through its Value. If the field stored under this name has another
				// runtime type, the cast throws InvalidCastException.
				return (GEst.Common.Fields.GuidField)this.Fields[aOkatoID];
			}
		}
		
		public GEst.Common.Fields.StringField CODE
		{
			get
			{
				return (GEst.Common.Fields.StringField)this.Fields[aCODE];
			}
		}
		
		public GEst.Common.Fields.StringField TER
		{
			get
			{
				return (GEst.Common.Fields.StringField)this.Fields[aTER];
			}
		}
		
		public GEst.Common.Fields.StringField KOD1
		{
			get
			{
				return (GEst.Common.Fields.StringField)this.Fields[aKOD1];
			}
		}
		
		public GEst.Common.Fields.StringField KOD2
		{
			get
			{
				return (GEst.Common.Fields.StringField)this.Fields[aKOD2];
			}
		}
		
		public GEst.Common.Fields.StringField KOD3
		{
			get
			{
				return (GEst.Common.Fields.StringField)this.Fields[aKOD3];
			}
		}
		
		public GEst.Common.Fields.StringField RAZDEL
		{
			get
			{
				return (GEst.Common.Fields.StringField)this.Fields[aRAZDEL];
			}
		}
		
		public GEst.Common.Fields.StringField NAME1
		{
			get
			{
				return (GEst.Common.Fields.StringField)this.Fields[aNAME1];
			}
		}
		
		public GEst.Common.Fields.StringField CENTRUM
		{
			get
			{
				return (GEst.Common.Fields.StringField)this.Fields[aCENTRUM];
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
		
		public GEst.Common.Fields.StringField STATUS
		{
			get
			{
				return (GEst.Common.Fields.StringField)this.Fields[aSTATUS];
			}
		}
		
		public GEst.Common.Fields.DateTimeField DATA_UPD
		{
			get
			{
				return (GEst.Common.Fields.DateTimeField)this.Fields[aDATA_UPD];
			}
		}
		
		public GEst.Common.Fields.BoolField ACTUAL
		{
			get
			{
				return (GEst.Common.Fields.BoolField)this.Fields[aACTUAL];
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
		public static O002_OKATO GetInstance(bool isNew = true, GEst.Common.Apartment apartment = null) 
		{ 
		
			// A null apartment goes to the static BaseObject factory; otherwise the given
			// apartment creates or returns the object. In both branches the result is cast to
			// O002_OKATO. GetInstance() with no arguments binds to this overload with isNew true,
			// because the primaryKey overload has no default for its first parameter.
			if (apartment == null) 
			{
				return (O002_OKATO)GEst.Common.BaseObject.GetInstance(_Entity, isNew);
			}
			else 
				return (O002_OKATO)apartment.GetInstance(_Entity, isNew);
		}

        /// <summary>
        /// Creates (new) or returns (create=false) instance if specified Primary Key.
        /// </summary>
        /// <param name="primaryKey"> The value of Primary Key object. if pk=null then create new instance. It's shortcut for GetInstance(true);</param>
        /// <param name="apartment">An apartment where to persist an object.</param>
        /// <returns>Returns new instance of object if primaryKey==null or returns instance by primaryKey.</returns>
		public static O002_OKATO GetInstance(object primaryKey, GEst.Common.Apartment apartment = null)
		{ 
		
			// A null primaryKey can only reach this overload, since null does not convert to bool;
			// for example, GetInstance(null) lands here rather than in GetInstance(bool).
			if (apartment == null) 
			{
				return (O002_OKATO)GEst.Common.BaseObject.GetInstance(_Entity, primaryKey);
			}
			else 
				return (O002_OKATO)apartment.GetInstance(_Entity, primaryKey);
		}

        
        #endregion Methods

        #region Initialize
		protected override void Initialize()
		{
			// New OKATO objects start with ACTUAL false. The assignment goes through the ACTUAL
			// property, so Fields must already hold a BoolField named ACTUAL when Initialize is
			// called.
			this.ACTUAL.Value = false ;
			base.Initialize();
		}
		#endregion Initialize

		#region Compile Expression

#pragma warning disable
		// Static Fields
		public static readonly GEst.Expression.StepString siaOkatoID = new GEst.Expression.StepString("OkatoID");
		/// <summary>
		/// There is one expression step per field name constant, with identical text (siaCODE holds
		/// "CODE" like aCODE), so renaming a field means changing both.
		/// </summary>
		public static readonly GEst.Expression.StepString siaCODE = new GEst.Expression.StepString("CODE");
		public static readonly GEst.Expression.StepString siaTER = new GEst.Expression.StepString("TER");
		public static readonly GEst.Expression.StepString siaKOD1 = new GEst.Expression.StepString("KOD1");
		public static readonly GEst.Expression.StepString siaKOD2 = new GEst.Expression.StepString("KOD2");
		public static readonly GEst.Expression.StepString siaKOD3 = new GEst.Expression.StepString("KOD3");
		public static readonly GEst.Expression.StepString siaRAZDEL = new GEst.Expression.StepString("RAZDEL");
		public static readonly GEst.Expression.StepString siaNAME1 = new GEst.Expression.StepString("NAME1");
		public static readonly GEst.Expression.StepString siaCENTRUM = new GEst.Expression.StepString("CENTRUM");
		public static readonly GEst.Expression.StepString siaNOMDESCR = new GEst.Expression.StepString("NOMDESCR");
		public static readonly GEst.Expression.StepString siaNOMAKT = new GEst.Expression.StepString("NOMAKT");
		public static readonly GEst.Expression.StepString siaSTATUS = new GEst.Expression.StepString("STATUS");
		public static readonly GEst.Expression.StepString siaDATA_UPD = new GEst.Expression.StepString("DATA_UPD");
		public static readonly GEst.Expression.StepString siaACTUAL = new GEst.Expression.StepString("ACTUAL");
#pragma warning restore
		#endregion Compile Expression

	}
	#endregion Object
}
