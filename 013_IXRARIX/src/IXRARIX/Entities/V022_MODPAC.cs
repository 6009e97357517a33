using System;
using GEst.Description;
using GEst.Expression;
using GEst.Common;
using GEst.Common.Fields;

namespace IXRARIX.Entities
{
    /// <summary>
    /// Классификатор моделей пациента при оказании высокотехнологичной медицинской помощи
    /// </summary>
    [Serializable]
    public class V022_MODPAC : IESDataObject, IFederalDictionary
    {

        #region Names of Fields

        /// <summary>
        /// Keys for field lookup in Fields. Getters and StepString keys use these values, so each
        /// must stay equal to the stored field name.
        /// </summary>
        public const string aIDMPAC      = "IDMPAC"      ;  // Типизированное свойство IDMPAC      
        public const string aMPACNAME    = "MPACNAME"    ;  // Типизированное свойство MPACNAME    
        public const string aDATEBEG     = "DATEBEG"     ;  // Типизированное свойство DATEBEG     
        public const string aDATEEND     = "DATEEND"     ;  // Типизированное свойство DATEEND     
        public const string aV022ModpacID = "V022ModpacID";  // Типизированное свойство V022ModpacID
        #endregion

        #region Names of Properties

        #endregion

        #region Names of Methods

        #endregion

        #region Metadata

        public const string ObjectDescription = "Классификатор моделей пациента при оказании высокотехнологичной медицинской помощи";
        /// <summary>
        /// Entity name given to the base and to GetInstance. It must equal the registration name,
        /// or the casts fail.
        /// </summary>
        public const string _Entity = "IXRARIX.V022_MODPAC";
        #endregion

        #region Constructors

        public V022_MODPAC() : base (_Entity) { }        	/// <summary>
		/// Создает новый экземпляр объекта.
        /// Не использовать! Только для использования в производных классах!
		/// </summary>
		/// <param name="DataName">имя объекта</param>
		protected V022_MODPAC(string DataName) : base (DataName) { }

		/// <summary>
		/// Создает копию объекта
		/// </summary>
		/// <param name="od">описатель объекта</param>
		/// <param name="apartment">коллекция объектов</param>
		/// <param name="pkValue">значение первичного ключа объекта</param>
		protected V022_MODPAC(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) {}

		/// <summary>
		/// Конструктор для сериализации
		/// </summary>
		protected V022_MODPAC(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{ }

        /// <summary>
        /// Makes the base create V022_MODPAC objects when it builds one from a description, an
        /// apartment and a key.
        /// </summary>
        protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue) =>
			new V022_MODPAC(od, apartment, pkValue);

		/// <summary>
		/// Creates a new empty instance that keeps this object's DataName.
		/// </summary>
		protected override BaseObject KernelGetObject() =>
			new V022_MODPAC(DataName);
		#endregion

        #region Properties

        /// <summary>
        /// Expression-bodied getters cast the field under each key. A type mismatch throws on every
        /// access.
        /// </summary>
        public IntField IDMPAC       =>	// Типизированное свойство IDMPAC      
			(IntField)Fields[aIDMPAC];
			
        public StringField MPACNAME     =>	// Типизированное свойство MPACNAME    
			 (StringField)Fields[aMPACNAME];
			
        public DateTimeField DATEBEG      =>// Типизированное свойство DATEBEG     
			(DateTimeField)Fields[aDATEBEG];
			
        public DateTimeField DATEEND      =>// Типизированное свойство DATEEND     
			(DateTimeField)Fields[aDATEEND];
			
        /// <summary>
        /// The GUID identifier is read under its own name, aV022ModpacID.
        /// </summary>
        public GuidField V022ModpacID  =>	// Типизированное свойство V022ModpacID
			(GuidField)Fields[aV022ModpacID];
		#endregion Properties

        #region Class methods

		/// <summary>
		/// Typed factory hiding the base one. With a null apartment the base BaseObject.GetInstance
		/// is used. Otherwise the object belongs to the given apartment.
		/// </summary>
		public static new V022_MODPAC GetInstance(
			bool isNew = true,
			Apartment apartment = null)
		{
			if (apartment == null)
				return (V022_MODPAC)BaseObject.GetInstance(
					_Entity,
					isNew);
			else
				return (V022_MODPAC)apartment.GetInstance(
					_Entity,
					isNew);
		}

		/// <summary>
		/// Lookup by primary key through BaseObject or the apartment. The result is cast to
		/// V022_MODPAC and throws if another type is registered.
		/// </summary>
		public static new V022_MODPAC GetInstance(
			object primaryKey,
			Apartment apartment = null)
		{
			if (apartment == null)
				return (V022_MODPAC)BaseObject.GetInstance(
					_Entity,
					primaryKey);
			else
				return (V022_MODPAC)apartment.GetInstance(
					_Entity,
					primaryKey);
		}
				#endregion Class methods

        #region Static fields SFKey

        /// <summary>
        /// Predefined expression keys created from the same constants the getters use.
        /// </summary>
        public static readonly StepString siaIDMPAC       = new StepString(aIDMPAC);    	    // Предопределенное значение SFKey для свойства IDMPAC       	
        public static readonly StepString siaMPACNAME     = new StepString(aMPACNAME);    	// Предопределенное значение SFKey для свойства MPACNAME     
        public static readonly StepString siaDATEBEG      = new StepString(aDATEBEG);    	// Предопределенное значение SFKey для свойства DATEBEG      	
        public static readonly StepString siaDATEEND      = new StepString(aDATEEND);    	// Предопределенное значение SFKey для свойства DATEEND      	
        public static readonly StepString siaV022ModpacID = new StepString(aV022ModpacID);    // Предопределенное значение SFKey для свойства V022ModpacID 	
		#endregion Static fields SFKey
	}
}
