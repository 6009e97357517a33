using System;
using GEst.Description;
using GEst.Expression;
using GEst.Common;
using GEst.Common.Fields;

namespace IXRARIX.Entities
{
    /// <summary>
    /// История классификатора методов ВМП
    /// </summary>
    [Serializable]
    public class V019_VMP_METHOD_PREV : IESDataObject, IFederalDictionary
    {

        #region Names of Fields

        /// <summary>
        /// Each "a" constant is the key used to look up a field in Fields. Renaming a value breaks
        /// the typed getters below and every StepString built from it.
        /// </summary>
        public const string aV019VmpMethodHistoryID = "V019VmpMethodHistoryID";	// Типизированное свойство V019VmpMethodHistoryID 
        public const string aHMNAME          = "HMNAME"         ;	// Типизированное свойство HMNAME         
        public const string aDIAG            = "DIAG"           ;	// Типизированное свойство DIAG           
        public const string aDATEBEG         = "DATEBEG"        ;	// Типизированное свойство DATEBEG        
        public const string aDATEEND         = "DATEEND"        ;	// Типизированное свойство DATEEND        
        public const string aHGR             = "HGR"            ;	// Типизированное свойство HGR            
        public const string aHMODP           = "HMODP"          ;	// Типизированное свойство HMODP          

        #endregion

        #region Names of Properties

        /// <summary>
        /// The "p" constants name fields whose Value holds a linked reference-book object rather
        /// than a scalar.
        /// </summary>
        public const string pV019VmpMethod = "V019VmpMethod";// Типизированное свойство V019VmpMethod
        public const string pHVID          = "HVID";         // Типизированное свойство HVID         
        public const string pV022Modpac    = "V022Modpac";   // Типизированное свойство V022Modpac   
        #endregion

        #region Names of Methods

        #endregion

        #region Metadata

        public const string ObjectDescription = "История классификатора методов ВМП";
        /// <summary>
        /// Entity name passed to the base constructor and to both GetInstance lookups. It must
        /// match the name this class is registered under, or the casts in GetInstance fail.
        /// </summary>
        public const string _Entity = "IXRARIX.V019_VMP_METHOD_PREV";
        #endregion

        #region Constructors

        public V019_VMP_METHOD_PREV() : base(_Entity)
        { }

        	/// <summary>
		/// Создает новый экземпляр объекта.
        /// Не использовать! Только для использования в производных классах!
		/// </summary>
		/// <param name="DataName">имя объекта</param>
		protected V019_VMP_METHOD_PREV(string DataName): base(DataName)
		{ }

		/// <summary>
		/// Создает копию объекта
		/// </summary>
		/// <param name="od">описатель объекта</param>
		/// <param name="apartment">коллекция объектов</param>
		/// <param name="pkValue">значение первичного ключа объекта</param>
		protected V019_VMP_METHOD_PREV(IObjectDescription od, Apartment apartment, object pkValue): base(od, apartment, pkValue)
		{
		}

		/// <summary>
		/// Конструктор для сериализации
		/// </summary>
		protected V019_VMP_METHOD_PREV(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context): base(info, context)
		{
		}

        /// <summary>
        /// Returns this concrete type so that objects the base creates from a description, an
        /// apartment and a key are V019_VMP_METHOD_PREV, not the base type.
        /// </summary>
        protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		 {
			return new V019_VMP_METHOD_PREV(od, apartment, pkValue);
		 }

		/// <summary>
		/// Creates an empty instance with this object's DataName, so derived entity names carry
		/// over to new objects.
		/// </summary>
		protected override BaseObject KernelGetObject()
		{
			return new V019_VMP_METHOD_PREV(this.DataName);
		}
        #endregion

        #region Properties

        /// <summary>
        /// Each typed getter casts the field found under its key. If the field under that key is of
        /// another type, the cast throws InvalidCastException on access.
        /// </summary>
        public GuidField V019VmpMethodHistoryID   // Типизированное свойство V019VmpMethodHistoryID
        {
		    get
            {
			    return (GuidField)this.Fields[aV019VmpMethodHistoryID];
  		    }
        }
			
        public StringField HMNAME            // Типизированное свойство HMNAME           
		{
		    get
            {
			    return (StringField)this.Fields[aHMNAME];
  		    }
        }
			
        public StringField DIAG              // Типизированное свойство DIAG             
		{
		    get
            {
			    return (StringField)this.Fields[aDIAG];
  		    }
        }
			
        public DateTimeField DATEBEG           // Типизированное свойство DATEBEG          
		{
		    get
            {
			    return (DateTimeField)this.Fields[aDATEBEG];
  		    }
        }
			
        public DateTimeField DATEEND           // Типизированное свойство DATEEND          
		{
		    get
            {
			    return (DateTimeField)this.Fields[aDATEEND];
  		    }
        }
			
        /// <summary>
        /// HGR is read as an IntField, while the related V018_VMP_TYPE link is kept separately
        /// under HVID.
        /// </summary>
        public IntField HGR               // Типизированное свойство HGR              
		{
		    get
            {
			    return (IntField)this.Fields[aHGR];
  		    }
        }
			
        public StringField HMODP             // Типизированное свойство HMODP            
		{
		    get
            {
			    return (StringField)this.Fields[aHMODP];
  		    }
        }			

        /// <summary>
        /// Reads and writes the field's Value directly. An unset link returns null, because casting
        /// null to a class type does not throw.
        /// </summary>
        public V019_VMP_METHOD V019VmpMethod
        {
            get { return (V019_VMP_METHOD)this.Fields[pV019VmpMethod].Value; }
            set { this.Fields[pV019VmpMethod].Value = value; }
        }
        
        /// <summary>
        /// HVID holds a V018_VMP_TYPE object. Assigning any other type stores it, but the next get
        /// throws on the cast.
        /// </summary>
        public V018_VMP_TYPE HVID
        {
            get { return (V018_VMP_TYPE)this.Fields[pHVID].Value; }
            set { this.Fields[pHVID].Value = value; }
        }
        
        public V022_MODPAC V022Modpac
        {
            get { return (V022_MODPAC)this.Fields[pV022Modpac].Value; }
            set { this.Fields[pV022Modpac].Value = value; }
        }
        #endregion Properties

        #region Class methods

		/// <summary>
		/// Hides the base GetInstance so callers get a typed result. With no apartment the object
		/// comes from BaseObject. Otherwise it comes from the given apartment, which keeps it in
		/// that collection.
		/// </summary>
		public static new V019_VMP_METHOD_PREV GetInstance(
			bool isNew = true,
			Apartment apartment = null)
		{
			if (apartment == null)
				return (V019_VMP_METHOD_PREV)BaseObject.GetInstance(
					_Entity,
					isNew);
			else
				return (V019_VMP_METHOD_PREV)apartment.GetInstance(
					_Entity,
					isNew);
		}

		/// <summary>
		/// Looks an object up by primary key, either through BaseObject or through the given
		/// apartment. The cast throws if the entity registered under _Entity is of another type.
		/// </summary>
		public static new V019_VMP_METHOD_PREV GetInstance(
			object primaryKey,
			Apartment apartment = null)
		{
			if (apartment == null)
				return (V019_VMP_METHOD_PREV)BaseObject.GetInstance(
					_Entity,
					primaryKey);
			else
				return (V019_VMP_METHOD_PREV)apartment.GetInstance(
					_Entity,
					primaryKey);
		}
				#endregion Class methods

        #region Static fields SFKey

        /// <summary>
        /// Predefined expression keys built from the same field-name constants, so they always
        /// match the keys the getters use.
        /// </summary>
        public static readonly StepString siaV019VmpMethodHistoryID= new StepString(aV019VmpMethodHistoryID);    	// Предопределенное значение SFKey для свойства V019VmpMethodHistoryID 	
        public static readonly StepString siaHMNAME          = new StepString(aHMNAME);    	// Предопределенное значение SFKey для свойства HMNAME          	
        public static readonly StepString siaDIAG            = new StepString(aDIAG);    	// Предопределенное значение SFKey для свойства DIAG            	
        public static readonly StepString siaDATEBEG         = new StepString(aDATEBEG);    	// Предопределенное значение SFKey для свойства DATEBEG         	
        public static readonly StepString siaDATEEND         = new StepString(aDATEEND);    	// Предопределенное значение SFKey для свойства DATEEND         	
        public static readonly StepString siaHGR             = new StepString(aHGR);    	// Предопределенное значение SFKey для свойства HGR             	
        public static readonly StepString siaHMODP           = new StepString(aHMODP);    	// Предопределенное значение SFKey для свойства HMODP           	

        /// <summary>
        /// Keys for the linked reference-book properties, built from the "p" constants.
        /// </summary>
        public static readonly StepString sipV019VmpMethod		= new StepString(pV019VmpMethod);		// Предопределенное значение SFKey для свойства V019VmpMethod
	    public static readonly StepString sipHVID  				= new StepString(pHVID);		// Предопределенное значение SFKey для свойства HVID	
	    public static readonly StepString sipV022Modpac			= new StepString(pV022Modpac);		// Предопределенное значение SFKey для свойства V022Modpac
	    #endregion Static fields SFKey
    }
}
