using System;
using GEst.Description;
using GEst.Expression;
using GEst.Common;
using GEst.Common.Fields;

namespace IXRARIX.Entities
{
    /// <summary>
    /// Классификатор клинико-статистических групп
    /// </summary>
    [Serializable]
    public class V023_KSG : IESDataObject, IFederalDictionary
    {

        #region Names of Fields

        /// <summary>
        /// Field-name constants serve as keys into Fields. Changing one breaks both its getter and
        /// its StepString key.
        /// </summary>
        public const string aV023KsgID = "V023KsgID";  // Типизированное свойство V023KsgID
        public const string aK_KSG     = "K_KSG"    ;  // Типизированное свойство K_KSG    
        public const string aN_KSG     = "N_KSG"    ;  // Типизированное свойство N_KSG    
        public const string aKOEF_Z    = "KOEF_Z"   ;  // Типизированное свойство KOEF_Z   
        public const string aDATEBEG   = "DATEBEG"  ;  // Типизированное свойство DATEBEG  
        public const string aDATEEND   = "DATEEND"  ;  // Типизированное свойство DATEEND  
        #endregion

        #region Names of Properties

        /// <summary>
        /// Name of the field whose Value stores the linked V006_MEDICAL_TERMS object.
        /// </summary>
        public const string pV006MedicalTerms = "V006MedicalTerms";// Типизированное свойство V006MedicalTerms
        #endregion

        #region Names of Methods

        #endregion

        #region Metadata

        public const string ObjectDescription = "Классификатор клинико-статистических групп";
        /// <summary>
        /// Registration name used by the base constructor and by GetInstance. The casts there
        /// depend on it.
        /// </summary>
        public const string _Entity = "IXRARIX.V023_KSG";
        #endregion

        #region Constructors

        public V023_KSG() : base(_Entity)
        { }

        	/// <summary>
		/// Создает новый экземпляр объекта.
        /// Не использовать! Только для использования в производных классах!
		/// </summary>
		/// <param name="DataName">имя объекта</param>
		protected V023_KSG(string DataName): base(DataName)
		{ }

		/// <summary>
		/// Создает копию объекта
		/// </summary>
		/// <param name="od">описатель объекта</param>
		/// <param name="apartment">коллекция объектов</param>
		/// <param name="pkValue">значение первичного ключа объекта</param>
		protected V023_KSG(IObjectDescription od, Apartment apartment, object pkValue): base(od, apartment, pkValue)
		{
		}

		/// <summary>
		/// Конструктор для сериализации
		/// </summary>
		protected V023_KSG(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context): base(info, context)
		{
		}

        /// <summary>
        /// Returns V023_KSG so that objects the base creates from a description and a key have this
        /// concrete type.
        /// </summary>
        protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		 {
			return new V023_KSG(od, apartment, pkValue);
		 }

		/// <summary>
		/// Builds an empty instance with this object's DataName, so a derived entity name carries
		/// over.
		/// </summary>
		protected override BaseObject KernelGetObject()
		{
			return new V023_KSG(this.DataName);
		}
        #endregion

        #region Properties

        public GuidField V023KsgID    // Типизированное свойство V023KsgID 
		{
		    get
            {
			    return (GuidField)this.Fields[aV023KsgID];
  		    }
        }
			
        public StringField K_KSG      // Типизированное свойство K_KSG     
		{
		    get
            {
			    return (StringField)this.Fields[aK_KSG];
  		    }
        }
			
        public StringField N_KSG      // Типизированное свойство N_KSG     
		{
		    get
            {
			    return (StringField)this.Fields[aN_KSG];
  		    }
        }
			
        /// <summary>
        /// KOEF_Z is held as a DecimalField. The cast throws if the field under aKOEF_Z is of
        /// another type.
        /// </summary>
        public DecimalField KOEF_Z     // Типизированное свойство KOEF_Z    
		{
		    get
            {
			    return (DecimalField)this.Fields[aKOEF_Z];
  		    }
        }
			
        public DateTimeField DATEBEG    // Типизированное свойство DATEBEG   
		{
		    get
            {
			    return (DateTimeField)this.Fields[aDATEBEG];
  		    }
        }
			
        public DateTimeField DATEEND    // Типизированное свойство DATEEND   
		{
		    get
            {
			    return (DateTimeField)this.Fields[aDATEEND];
  		    }
        }			

        /// <summary>
        /// Stores the linked object in the field's Value. An unset link reads as null. A value of
        /// another type is accepted on set but throws on the next get.
        /// </summary>
        public V006_MEDICAL_TERMS V006MedicalTerms
        {
            get { return (V006_MEDICAL_TERMS)this.Fields[pV006MedicalTerms].Value; }
            set { this.Fields[pV006MedicalTerms].Value = value; }
        }
        #endregion Properties

        #region Class methods

		/// <summary>
		/// Typed factory hiding the base one. A null apartment means BaseObject creates the object.
		/// Otherwise the given apartment creates and holds it.
		/// </summary>
		public static new V023_KSG GetInstance(
			bool isNew = true,
			Apartment apartment = null)
		{
			if (apartment == null)
				return (V023_KSG)BaseObject.GetInstance(
					_Entity,
					isNew);
			else
				return (V023_KSG)apartment.GetInstance(
					_Entity,
					isNew);
		}

		/// <summary>
		/// Fetches by primary key from BaseObject or the apartment. The cast throws if the entity
		/// registered as _Entity is not V023_KSG.
		/// </summary>
		public static new V023_KSG GetInstance(
			object primaryKey,
			Apartment apartment = null)
		{
			if (apartment == null)
				return (V023_KSG)BaseObject.GetInstance(
					_Entity,
					primaryKey);
			else
				return (V023_KSG)apartment.GetInstance(
					_Entity,
					primaryKey);
		}
				#endregion Class methods

        #region Static fields SFKey

        /// <summary>
        /// Expression keys built from the field-name constants, so they never drift from the getter
        /// keys.
        /// </summary>
        public static readonly StepString siaV023KsgID = new StepString(aV023KsgID);    	// Предопределенное значение SFKey для свойства V023KsgID 	
        public static readonly StepString siaK_KSG     = new StepString(aK_KSG);    	// Предопределенное значение SFKey для свойства K_KSG     	
        public static readonly StepString siaN_KSG     = new StepString(aN_KSG);    	// Предопределенное значение SFKey для свойства N_KSG     	
        public static readonly StepString siaKOEF_Z    = new StepString(aKOEF_Z);    	// Предопределенное значение SFKey для свойства KOEF_Z    	
        public static readonly StepString siaDATEBEG   = new StepString(aDATEBEG);    	// Предопределенное значение SFKey для свойства DATEBEG   	
        public static readonly StepString siaDATEEND   = new StepString(aDATEEND);    	// Предопределенное значение SFKey для свойства DATEEND   	

        /// <summary>
        /// Key for the linked V006MedicalTerms property, built from pV006MedicalTerms.
        /// </summary>
        public static readonly StepString sipV006MedicalTerms	= new StepString(pV006MedicalTerms);		// Предопределенное значение SFKey для свойства V006MedicalTerms
	    #endregion Static fields SFKey
    }
}
