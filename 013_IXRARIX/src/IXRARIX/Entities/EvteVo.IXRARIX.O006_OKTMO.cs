/*
 * Wraps one record of the OKTMO classifier entity "IES.O006_OKTMO" as typed field accessors over
 * the base object's Fields collection. Each property casts the field found under its name
 * constant, so a constant, its cast type and its StepString text belong together. KC, NomAkt and
 * Status are decimals, DateUtv and DateVved are date-times, OktmoID is a Guid, and the rest are
 * strings. Objects come from the two GetInstance overloads, which choose between the global
 * factory and a given apartment, and from the KernelGetObject overrides. Unlike the OKATO entity,
 * there is no Initialize override that sets defaults.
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
	///  сущность Классификатор ОКТМО
	/// </summary>
	[Serializable]
	public class O006_OKTMO : IESDataObject, IFederalDictionary
	{
		/// <summary>
		/// Field names are in mixed case, and the StepString texts below use identical spelling.
		/// </summary>
		public const string aOktmoID = "OktmoID" ;
		public const string aTer = "Ter" ;
		public const string aKod1 = "Kod1" ;
		public const string aKod2 = "Kod2" ;
		public const string aKod3 = "Kod3" ;
		public const string aKC = "KC" ;
		public const string aRazdel = "Razdel" ;
		public const string aName11 = "Name11" ;
		public const string aName12 = "Name12" ;
		public const string aCentrum = "Centrum" ;
		public const string aNomDescr = "NomDescr" ;
		public const string aNomAkt = "NomAkt" ;
		public const string aStatus = "Status" ;
		public const string aDateUtv = "DateUtv" ;
		public const string aDateVved = "DateVved" ;

		public const string ObjectDescription = "Классификатор ОКТМО";
		/// <summary>
		/// This entity key is used by the parameterless constructor and by both GetInstance
		/// overloads, so all three address the same entity.
		/// </summary>
		public const string _Entity = "IES.O006_OKTMO";
		#region Constructor
		public  O006_OKTMO ():base(_Entity){}

		/// <summary>
		/// Lets the KernelGetObject() override or a subclass build the object under a data name
		/// other than _Entity.
		/// </summary>
		protected O006_OKTMO (string DataName):base(DataName){}

		protected O006_OKTMO(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue):
			base(od, apartment, pkValue)
		{
		}

		/// <summary>
		/// Deserialization constructor for the [Serializable] type; it passes the serialization
		/// data straight to the base.
		/// </summary>
		protected O006_OKTMO(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context):base(info, context){}

        protected override GEst.Common.BaseObject KernelGetObject(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue) 
		{ 
            // Builds this class from a description, apartment and key, so an object produced
            // through this override carries the OKTMO typed properties.
            return new O006_OKTMO(od, apartment, pkValue) ;
        }
 
        protected override GEst.Common.BaseObject KernelGetObject() 
		{ 
            // Passes this.DataName on, so a new object made through this override keeps the
            // current object's data name even when it differs from _Entity.
            return new O006_OKTMO(this.DataName) ;
        }
		#endregion Constructor

		#region Properties
		public GEst.Common.Fields.GuidField OktmoID
		{
			get
			{
				// Every property returns the field object rather than its value. The cast throws
				// InvalidCastException if the field stored under the name has another runtime
				// type.
				return (GEst.Common.Fields.GuidField)this.Fields[aOktmoID];
			}
		}
		
		public GEst.Common.Fields.StringField Ter
		{
			get
			{
				return (GEst.Common.Fields.StringField)this.Fields[aTer];
			}
		}
		
		public GEst.Common.Fields.StringField Kod1
		{
			get
			{
				return (GEst.Common.Fields.StringField)this.Fields[aKod1];
			}
		}
		
		public GEst.Common.Fields.StringField Kod2
		{
			get
			{
				return (GEst.Common.Fields.StringField)this.Fields[aKod2];
			}
		}
		
		public GEst.Common.Fields.StringField Kod3
		{
			get
			{
				return (GEst.Common.Fields.StringField)this.Fields[aKod3];
			}
		}
		
		/// <summary>
		/// KC is the one code field read as a DecimalField; Ter and Kod1 to Kod3 are StringFields.
		/// </summary>
		public GEst.Common.Fields.DecimalField KC
		{
			get
			{
				return (GEst.Common.Fields.DecimalField)this.Fields[aKC];
			}
		}
		
		public GEst.Common.Fields.StringField Razdel
		{
			get
			{
				return (GEst.Common.Fields.StringField)this.Fields[aRazdel];
			}
		}
		
		/// <summary>
		/// Name11 and Name12 are two separate StringFields, and nothing in this class combines
		/// them.
		/// </summary>
		public GEst.Common.Fields.StringField Name11
		{
			get
			{
				return (GEst.Common.Fields.StringField)this.Fields[aName11];
			}
		}
		
		public GEst.Common.Fields.StringField Name12
		{
			get
			{
				return (GEst.Common.Fields.StringField)this.Fields[aName12];
			}
		}
		
		public GEst.Common.Fields.StringField Centrum
		{
			get
			{
				return (GEst.Common.Fields.StringField)this.Fields[aCentrum];
			}
		}
		
		public GEst.Common.Fields.StringField NomDescr
		{
			get
			{
				return (GEst.Common.Fields.StringField)this.Fields[aNomDescr];
			}
		}
		
		public GEst.Common.Fields.DecimalField NomAkt
		{
			get
			{
				return (GEst.Common.Fields.DecimalField)this.Fields[aNomAkt];
			}
		}
		
		/// <summary>
		/// Status is a DecimalField here, whereas the OKVED entity uses a ChoiceField and OKATO a
		/// StringField.
		/// </summary>
		public GEst.Common.Fields.DecimalField Status
		{
			get
			{
				return (GEst.Common.Fields.DecimalField)this.Fields[aStatus];
			}
		}
		
		public GEst.Common.Fields.DateTimeField DateUtv
		{
			get
			{
				return (GEst.Common.Fields.DateTimeField)this.Fields[aDateUtv];
			}
		}
		
		public GEst.Common.Fields.DateTimeField DateVved
		{
			get
			{
				return (GEst.Common.Fields.DateTimeField)this.Fields[aDateVved];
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
		public static O006_OKTMO GetInstance(bool isNew = true, GEst.Common.Apartment apartment = null) 
		{ 
		
			// With no apartment, the static BaseObject factory creates or returns the object;
			// otherwise the apartment does. The result is cast to O006_OKTMO. GetInstance() with
			// no arguments binds here with isNew true.
			if (apartment == null) 
			{
				return (O006_OKTMO)GEst.Common.BaseObject.GetInstance(_Entity, isNew);
			}
			else 
				return (O006_OKTMO)apartment.GetInstance(_Entity, isNew);
		}

        /// <summary>
        /// Creates (new) or returns (create=false) instance if specified Primary Key.
        /// </summary>
        /// <param name="primaryKey"> The value of Primary Key object. if pk=null then create new instance. It's shortcut for GetInstance(true);</param>
        /// <param name="apartment">An apartment where to persist an object.</param>
        /// <returns>Returns new instance of object if primaryKey==null or returns instance by primaryKey.</returns>
		public static O006_OKTMO GetInstance(object primaryKey, GEst.Common.Apartment apartment = null)
		{ 
		
			// A null primaryKey reaches this overload, since null cannot convert to bool; for
			// example, GetInstance(null) goes to the factory with a null key.
			if (apartment == null) 
			{
				return (O006_OKTMO)GEst.Common.BaseObject.GetInstance(_Entity, primaryKey);
			}
			else 
				return (O006_OKTMO)apartment.GetInstance(_Entity, primaryKey);
		}

        
        #endregion Methods

		#region Compile Expression

#pragma warning disable
		// Static Fields
		public static readonly GEst.Expression.StepString siaOktmoID = new GEst.Expression.StepString("OktmoID");
		/// <summary>
		/// Each step's text equals its field name constant (siaKod1 holds "Kod1" like aKod1), so
		/// renaming a field means changing both.
		/// </summary>
		public static readonly GEst.Expression.StepString siaTer = new GEst.Expression.StepString("Ter");
		public static readonly GEst.Expression.StepString siaKod1 = new GEst.Expression.StepString("Kod1");
		public static readonly GEst.Expression.StepString siaKod2 = new GEst.Expression.StepString("Kod2");
		public static readonly GEst.Expression.StepString siaKod3 = new GEst.Expression.StepString("Kod3");
		public static readonly GEst.Expression.StepString siaKC = new GEst.Expression.StepString("KC");
		public static readonly GEst.Expression.StepString siaRazdel = new GEst.Expression.StepString("Razdel");
		public static readonly GEst.Expression.StepString siaName11 = new GEst.Expression.StepString("Name11");
		public static readonly GEst.Expression.StepString siaName12 = new GEst.Expression.StepString("Name12");
		public static readonly GEst.Expression.StepString siaCentrum = new GEst.Expression.StepString("Centrum");
		public static readonly GEst.Expression.StepString siaNomDescr = new GEst.Expression.StepString("NomDescr");
		public static readonly GEst.Expression.StepString siaNomAkt = new GEst.Expression.StepString("NomAkt");
		public static readonly GEst.Expression.StepString siaStatus = new GEst.Expression.StepString("Status");
		public static readonly GEst.Expression.StepString siaDateUtv = new GEst.Expression.StepString("DateUtv");
		public static readonly GEst.Expression.StepString siaDateVved = new GEst.Expression.StepString("DateVved");
#pragma warning restore
		#endregion Compile Expression

	}
	#endregion Object
}
