using System;
using GEst.Description;
using GEst.Expression;
using GEst.Common;
using GEst.Common.Fields;

namespace IXRARIX.Entities
{
    /// <summary>
    /// Классификатор медицинских специальностей
    /// </summary>
    [Serializable]
    public class V021_MED_SPEC : IESDataObject, IFederalDictionary
    {

        #region Names of Fields

        /// <summary>
        /// Field-name constants act as keys into Fields. The typed getters and the StepString keys
        /// both depend on these exact values.
        /// </summary>
        public const string aIDSPEC     = "IDSPEC"    ;  // Типизированное свойство IDSPEC    
        public const string aSPECNAME   = "SPECNAME"  ;  // Типизированное свойство SPECNAME  
        public const string aDATEBEG    = "DATEBEG"   ;  // Типизированное свойство DATEBEG   
        public const string aDATEEND    = "DATEEND"   ;  // Типизированное свойство DATEEND   
        public const string aCODE_SPEC  = "CODE_SPEC" ;  // Типизированное свойство CODE_SPEC 
        public const string aNamePost   = "NamePost"  ;  // Типизированное свойство NamePost  
        public const string aCodePost   = "CodePost"  ;  // Типизированное свойство CodePost  

        #endregion

        #region Names of Properties

        #endregion

        #region Names of Methods

        #endregion

        #region Metadata

        public const string ObjectDescription = "Классификатор медицинских специальностей";
        /// <summary>
        /// Registration name used by the base constructor and by GetInstance. A mismatch makes the
        /// casts in GetInstance throw.
        /// </summary>
        public const string _Entity = "IXRARIX.V021_MED_SPEC";
        #endregion

        #region Constructors

        public V021_MED_SPEC() : base(_Entity)
        { }

        	/// <summary>
		/// Создает новый экземпляр объекта.
        /// Не использовать! Только для использования в производных классах!
		/// </summary>
		/// <param name="DataName">имя объекта</param>
		protected V021_MED_SPEC(string DataName): base(DataName)
		{ }

		/// <summary>
		/// Создает копию объекта
		/// </summary>
		/// <param name="od">описатель объекта</param>
		/// <param name="apartment">коллекция объектов</param>
		/// <param name="pkValue">значение первичного ключа объекта</param>
		protected V021_MED_SPEC(IObjectDescription od, Apartment apartment, object pkValue): base(od, apartment, pkValue)
		{
		}

		/// <summary>
		/// Конструктор для сериализации
		/// </summary>
		protected V021_MED_SPEC(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context): base(info, context)
		{
		}

        /// <summary>
        /// Overridden so that instances the base creates from a description and a primary key have
        /// the concrete type V021_MED_SPEC.
        /// </summary>
        protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		 {
			return new V021_MED_SPEC(od, apartment, pkValue);
		 }

		/// <summary>
		/// Copies this object's DataName into the new empty instance, so a derived entity name is
		/// kept.
		/// </summary>
		protected override BaseObject KernelGetObject()
		{
			return new V021_MED_SPEC(this.DataName);
		}
        #endregion

        #region Properties

        /// <summary>
        /// Casts the field under aIDSPEC. A field of another type under that key throws
        /// InvalidCastException here.
        /// </summary>
        public IntField IDSPEC      // Типизированное свойство IDSPEC   
		{
		    get
            {
			    return (IntField)this.Fields[aIDSPEC];
  		    }
        }
			
        public StringField SPECNAME    // Типизированное свойство SPECNAME 
		{
		    get
            {
			    return (StringField)this.Fields[aSPECNAME];
  		    }
        }
			
        public DateTimeField DATEBEG     // Типизированное свойство DATEBEG  
		{
		    get
            {
			    return (DateTimeField)this.Fields[aDATEBEG];
  		    }
        }
			
        public DateTimeField DATEEND     // Типизированное свойство DATEEND  
		{
		    get
            {
			    return (DateTimeField)this.Fields[aDATEEND];
  		    }
        }
			
        /// <summary>
        /// CODE_SPEC and CodePost are integers, unlike the string-typed SPECNAME and NamePost.
        /// </summary>
        public IntField CODE_SPEC   // Типизированное свойство CODE_SPEC
		{
		    get
            {
			    return (IntField)this.Fields[aCODE_SPEC];
  		    }
        }
			
        public StringField NamePost    // Типизированное свойство NamePost 
		{
		    get
            {
			    return (StringField)this.Fields[aNamePost];
  		    }
        }
			
        public IntField CodePost    // Типизированное свойство CodePost 
		{
		    get
            {
			    return (IntField)this.Fields[aCodePost];
  		    }
        }
        #endregion Properties

        #region Class methods

		/// <summary>
		/// Hides the base factory and returns a typed object. A null apartment falls back to
		/// BaseObject. Otherwise the object is created inside the apartment passed in.
		/// </summary>
		public static new V021_MED_SPEC GetInstance(
			bool isNew = true,
			Apartment apartment = null)
		{
			if (apartment == null)
				return (V021_MED_SPEC)BaseObject.GetInstance(
					_Entity,
					isNew);
			else
				return (V021_MED_SPEC)apartment.GetInstance(
					_Entity,
					isNew);
		}

		/// <summary>
		/// Loads by primary key through BaseObject or the given apartment. The cast fails if the
		/// registered entity under _Entity is a different class.
		/// </summary>
		public static new V021_MED_SPEC GetInstance(
			object primaryKey,
			Apartment apartment = null)
		{
			if (apartment == null)
				return (V021_MED_SPEC)BaseObject.GetInstance(
					_Entity,
					primaryKey);
			else
				return (V021_MED_SPEC)apartment.GetInstance(
					_Entity,
					primaryKey);
		}
		#endregion Class methods

        #region Static fields SFKey

        /// <summary>
        /// Expression keys built from the field-name constants above, so both stay in step when a
        /// name changes.
        /// </summary>
        public static readonly StepString siaIDSPEC    = new StepString(aIDSPEC);    	// Предопределенное значение SFKey для свойства IDSPEC    	
        public static readonly StepString siaSPECNAME  = new StepString(aSPECNAME);    	// Предопределенное значение SFKey для свойства SPECNAME  	
        public static readonly StepString siaDATEBEG   = new StepString(aDATEBEG);    	// Предопределенное значение SFKey для свойства DATEBEG   	
        public static readonly StepString siaDATEEND   = new StepString(aDATEEND);    	// Предопределенное значение SFKey для свойства DATEEND   	
        public static readonly StepString siaCODE_SPEC = new StepString(aCODE_SPEC);    	// Предопределенное значение SFKey для свойства CODE_SPEC 	
        public static readonly StepString siaNamePost  = new StepString(aNamePost);    	// Предопределенное значение SFKey для свойства NamePost  	
        public static readonly StepString siaCodePost  = new StepString(aCodePost);    	// Предопределенное значение SFKey для свойства CodePost  	
	    #endregion Static fields SFKey
    }
}
