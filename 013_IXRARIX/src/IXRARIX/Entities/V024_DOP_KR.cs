using System;
using GEst.Description;
using GEst.Expression;
using GEst.Common;
using GEst.Common.Fields;

namespace IXRARIX.Entities
{
    /// <summary>
    /// Классификатор классификационных критериев
    /// </summary>
    [Serializable]
    public class V024_DOP_KR : IESDataObject, IFederalDictionary
    {
        #region Names of Fields

        /// <summary>
        /// Field-name constants are the keys into Fields. Getters and StepString keys break if a
        /// value changes.
        /// </summary>
        public const string aV024DopKrID = "V024DopKrID";  // Типизированное свойство V024DopKrID
        public const string aIDDKK       = "IDDKK"      ;  // Типизированное свойство IDDKK      
        public const string aDKKNAME     = "DKKNAME"    ;  // Типизированное свойство DKKNAME    
        public const string aDATEBEG     = "DATEBEG"    ;  // Типизированное свойство DATEBEG    
        public const string aDATEEND     = "DATEEND"    ;  // Типизированное свойство DATEEND    
        #endregion

        #region Names of Properties

        #endregion

        #region Names of Methods

        #endregion

        #region Metadata

        public const string ObjectDescription = "Классификатор классификационных критериев";
        /// <summary>
        /// Entity name shared by the base constructor and both GetInstance lookups. It must match
        /// the registered name.
        /// </summary>
        public const string _Entity = "IXRARIX.V024_DOP_KR";
        #endregion

        #region Constructors

        public V024_DOP_KR() : base(_Entity)
        { }

        	/// <summary>
		/// Создает новый экземпляр объекта.
        /// Не использовать! Только для использования в производных классах!
		/// </summary>
		/// <param name="DataName">имя объекта</param>
		protected V024_DOP_KR(string DataName): base(DataName)
		{ }

		/// <summary>
		/// Создает копию объекта
		/// </summary>
		/// <param name="od">описатель объекта</param>
		/// <param name="apartment">коллекция объектов</param>
		/// <param name="pkValue">значение первичного ключа объекта</param>
		protected V024_DOP_KR(IObjectDescription od, Apartment apartment, object pkValue): base(od, apartment, pkValue)
		{
		}

		/// <summary>
		/// Конструктор для сериализации
		/// </summary>
		protected V024_DOP_KR(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context): base(info, context)
		{
		}

        /// <summary>
        /// Overridden so that objects the base builds from a description, an apartment and a key
        /// are of type V024_DOP_KR.
        /// </summary>
        protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		 {
			return new V024_DOP_KR(od, apartment, pkValue);
		 }

		/// <summary>
		/// New empty instance that keeps this object's DataName.
		/// </summary>
		protected override BaseObject KernelGetObject()
		{
			return new V024_DOP_KR(this.DataName);
		}
        #endregion

        #region Properties

        public GuidField V024DopKrID  // Типизированное свойство V024DopKrID 
		{
		    get
            {
			    return (GuidField)this.Fields[aV024DopKrID];
  		    }
        }
			
        /// <summary>
        /// IDDKK is read as a string field, not an integer. A field of another type under that key
        /// throws on access.
        /// </summary>
        public StringField IDDKK       // Типизированное свойство IDDKK      
		{
		    get
            {
			    return (StringField)this.Fields[aIDDKK];
  		    }
        }
			
        public StringField DKKNAME     // Типизированное свойство DKKNAME    
		{
		    get
            {
			    return (StringField)this.Fields[aDKKNAME];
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
        #endregion Properties

        #region Class methods

		/// <summary>
		/// Hides the base factory and returns a typed result. A null apartment means BaseObject
		/// creates the object; otherwise the given apartment does.
		/// </summary>
		public static new V024_DOP_KR GetInstance(
			bool isNew = true,
			Apartment apartment = null)
		{
			if (apartment == null)
				return (V024_DOP_KR)BaseObject.GetInstance(
					_Entity,
					isNew);
			else
				return (V024_DOP_KR)apartment.GetInstance(
					_Entity,
					isNew);
		}

		/// <summary>
		/// Primary-key lookup through BaseObject or the apartment. The cast throws if another class
		/// is registered under _Entity.
		/// </summary>
		public static new V024_DOP_KR GetInstance(
			object primaryKey,
			Apartment apartment = null)
		{
			if (apartment == null)
				return (V024_DOP_KR)BaseObject.GetInstance(
					_Entity,
					primaryKey);
			else
				return (V024_DOP_KR)apartment.GetInstance(
					_Entity,
					primaryKey);
		}
				#endregion Class methods

        #region Static fields SFKey

        /// <summary>
        /// Predefined expression keys built from the field-name constants, so they match what the
        /// getters use.
        /// </summary>
        public static readonly StepString siaV024DopKrID = new StepString(aV024DopKrID);    	// Предопределенное значение SFKey для свойства V024DopKrID 	
        public static readonly StepString siaIDDKK       = new StepString(aIDDKK);    	    // Предопределенное значение SFKey для свойства IDDKK       	
        public static readonly StepString siaDKKNAME     = new StepString(aDKKNAME);    	// Предопределенное значение SFKey для свойства DKKNAME     	
        public static readonly StepString siaDATEBEG     = new StepString(aDATEBEG);    	// Предопределенное значение SFKey для свойства DATEBEG     	
        public static readonly StepString siaDATEEND     = new StepString(aDATEEND);    	// Предопределенное значение SFKey для свойства DATEEND     	
	    #endregion Static fields SFKey
    }
}
