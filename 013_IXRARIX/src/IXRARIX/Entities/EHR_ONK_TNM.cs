using System;

using GEst.Common;
using GEst.Common.Fields;
using GEst.Description;

using GEst.Expression;



namespace IXRARIX.Entities
{
	/// <summary>
	/// Needed together with the SerializationInfo constructor so records can be serialized with
	/// their field values.
	/// </summary>
	[Serializable]
	public class EHR_ONK_TNM : IESDataObject, IFederalDictionary
	{

	  
        #region Имена полей
         
        /// <summary>
        /// Имя поля ІД записи (PK)
        /// </summary>
        public const string aEhrOnkTnmID = "EhrOnkTnmID";
         
         
        /// <summary>
        /// Имя поля трехсимвольный код класса классификатора
        /// </summary>
        public const string aID = "ID";
         
         
        /// <summary>
        /// Имя поля Краткое описание локализации опухоли
        /// </summary>
        public const string aShortNameOfTopography = "ShortNameOfTopography";
         
         
        /// <summary>
        /// Имя поля Код Локализации
        /// </summary>
        public const string aICDOTopography = "ICDOTopography";
         
         
        /// <summary>
        /// Имя поля Код гистологии
        /// </summary>
        public const string aMorphology = "Morphology";
         
         
        /// <summary>
        /// Имя поля Номер стадии из классификатора 33
        /// </summary>
        public const string aStage = "Stage";
         
         
        /// <summary>
        /// Имя поля Ту стадии из классификатора 33
        /// </summary>
        public const string aTumor = "Tumor";
         
         
        /// <summary>
        /// Имя поля Код Ту стадии из классификатора
        /// </summary>
        public const string aID_Tumor = "ID_Tumor";
         
         
        /// <summary>
        /// Имя поля N стадии из классификатора 33
        /// </summary>
        public const string aNodus = "Nodus";
         
         
        /// <summary>
        /// Имя поля  Код N стадии из классификатора
        /// </summary>
        public const string aID_Nodus = "ID_Nodus";
         
         
        /// <summary>
        /// Имя поля М стадии из классификатора
        /// </summary>
        public const string aMetastasis = "Metastasis";
         
         
        /// <summary>
        /// Имя поля Код М стадии из классификатора
        /// </summary>
        public const string aID_Metastasis = "ID_Metastasis";
         
         
        /// <summary>
        /// Имя поля Особенности
        /// </summary>
        public const string aAddition = "Addition";
         
         
        /// <summary>
        /// Имя поля Код Особенности
        /// </summary>
        public const string aID_Addition = "ID_Addition";
         
         
        /// <summary>
        /// Имя поля Версия
        /// </summary>
        public const string aVersion = "Version";

         
        /// <summary>
        /// Имя поля Классификатор стадий
        /// </summary>
        public const string chClassification = "Classification";
        #endregion
		
		/// <summary>
		/// Human-readable name of this dictionary.
		/// </summary>
		public const string ObjectDescription = "Справочник соответствия стадий TNM";
        
        /// <summary>
        /// Entity name used by the default constructor and by both GetInstance overloads. Changing
        /// it changes which registered description is looked up.
        /// </summary>
        public const string _Entity = "IES.EHR_ONK_TNM";


        #region Конструкторы
		public EHR_ONK_TNM():base(_Entity)
        {
		}
		
        
        /// <summary>
        /// Lets a subclass reuse this field set under a different entity name.
        /// </summary>
        protected EHR_ONK_TNM(string DataName): base(DataName)
        {
		}
		
		
        protected EHR_ONK_TNM(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue)
        {
		}
		
		

       
        /// <summary>
        /// Deserialization constructor paired with the Serializable attribute. Without it,
        /// restoring a serialized record fails at runtime because the base reads the fields from
        /// SerializationInfo.
        /// </summary>
        protected EHR_ONK_TNM(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
        {
        }

        /// <summary>
        /// The base calls this to build a record for a known description and key. Returning this
        /// type keeps the casts in GetInstance valid.
        /// </summary>
        protected override GEst.Common.BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue) 
        { 
            return new EHR_ONK_TNM(od, apartment, pkValue); 
        }

        /// <summary>
        /// Passes the current DataName rather than _Entity, so an instance made from a subclass
        /// registered under another name keeps that name.
        /// </summary>
        protected override GEst.Common.BaseObject KernelGetObject() 
        { 
            return new EHR_ONK_TNM(DataName); 
        }
        #endregion

	  
        #region Поля
 //////////////////// GuidField(Uid) EhrOnkTnmID /////////////////////////
/// <summary>
        ///   ІД записи (PK)
		/// </summary>
        public GuidField EhrOnkTnmID
        {
            // The key into Fields must equal the name constant. The cast throws if the field is
            // registered with another field type. Every getter below follows the same rule.
            get { return (GuidField) this.Fields[aEhrOnkTnmID]; }
        }

 //////////////////// IntField ID /////////////////////////
/// <summary>
        ///   трехсимвольный код класса классификатора
		/// </summary>
        public IntField ID
        {
            get { return (IntField) this.Fields[aID]; }
        }

 //////////////////// StringField ShortNameOfTopography /////////////////////////
/// <summary>
        ///   Краткое описание локализации опухоли
		/// </summary>
        public StringField ShortNameOfTopography
        {
            get { return (StringField) this.Fields[aShortNameOfTopography]; }
        }

 //////////////////// StringField ICDOTopography /////////////////////////
/// <summary>
        ///   Код Локализации
		/// </summary>
        public StringField ICDOTopography
        {
            get { return (StringField) this.Fields[aICDOTopography]; }
        }

 //////////////////// StringField Morphology /////////////////////////
/// <summary>
        ///   Код гистологии
		/// </summary>
        public StringField Morphology
        {
            get { return (StringField) this.Fields[aMorphology]; }
        }

 //////////////////// StringField Stage /////////////////////////
/// <summary>
        ///   Номер стадии из классификатора 33
		/// </summary>
        public StringField Stage
        {
            get { return (StringField) this.Fields[aStage]; }
        }

 //////////////////// StringField Tumor /////////////////////////
/// <summary>
        ///   Ту стадии из классификатора 33
		/// </summary>
        public StringField Tumor
        {
            get { return (StringField) this.Fields[aTumor]; }
        }

 //////////////////// IntField ID_Tumor /////////////////////////
/// <summary>
        ///   Код Ту стадии из классификатора
		/// </summary>
        public IntField ID_Tumor
        {
            get { return (IntField) this.Fields[aID_Tumor]; }
        }

 //////////////////// StringField Nodus /////////////////////////
/// <summary>
        ///   N стадии из классификатора 33
		/// </summary>
        public StringField Nodus
        {
            get { return (StringField) this.Fields[aNodus]; }
        }

 //////////////////// IntField ID_Nodus /////////////////////////
/// <summary>
        ///   Код N стадии из классификатора
		/// </summary>
        public IntField ID_Nodus
        {
            get { return (IntField) this.Fields[aID_Nodus]; }
        }

 //////////////////// StringField Metastasis /////////////////////////
/// <summary>
        ///   М стадии из классификатора
		/// </summary>
        public StringField Metastasis
        {
            get { return (StringField) this.Fields[aMetastasis]; }
        }

 //////////////////// IntField ID_Metastasis /////////////////////////
/// <summary>
        ///   Код М стадии из классификатора
		/// </summary>
        public IntField ID_Metastasis
        {
            get { return (IntField) this.Fields[aID_Metastasis]; }
        }

 //////////////////// StringField Addition /////////////////////////
/// <summary>
        ///   Особенности
		/// </summary>
        public StringField Addition
        {
            get { return (StringField) this.Fields[aAddition]; }
        }

 //////////////////// IntField ID_Addition /////////////////////////
/// <summary>
        ///   Код Особенности
		/// </summary>
        public IntField ID_Addition
        {
            get { return (IntField) this.Fields[aID_Addition]; }
        }

 //////////////////// IntField Version /////////////////////////
/// <summary>
        ///   Версия
		/// </summary>
        public IntField Version
        {
            get { return (IntField) this.Fields[aVersion]; }
        }

 //////////////////// ChoiceField Classification /////////////////////////
/// <summary>
        ///   Классификатор стадий
		/// </summary>
        public ChoiceField Classification { get { return (ChoiceField) this.Fields[chClassification]; } }
        #endregion
		
		
		/// <summary>
		/// With no apartment the static base lookup is used, otherwise the apartment's own. The
		/// cast throws InvalidCastException if the returned object is not this type.
		/// </summary>
		public static EHR_ONK_TNM GetInstance(bool isNew = true, Apartment apartment = null)
        {
            if (apartment == null)
                return (EHR_ONK_TNM)GetInstance(_Entity, isNew);
            return (EHR_ONK_TNM)apartment.GetInstance(_Entity, isNew);
        }
        
        /// <summary>
        /// A bool argument binds to the overload above, not here, because bool matches exactly
        /// while object needs boxing. Pass the key value itself, for example the Guid of
        /// EhrOnkTnmID.
        /// </summary>
        public static EHR_ONK_TNM GetInstance(object primaryKey, Apartment apartment = null)
        {
            if (apartment == null)
                return (EHR_ONK_TNM)GetInstance(_Entity, primaryKey);
            return (EHR_ONK_TNM)apartment.GetInstance(_Entity, primaryKey);
        }


   
        #region Общесистемные переменные
        
        //Имена полей
 
        public static readonly StepString siaEhrOnkTnmID = new StepString(aEhrOnkTnmID);
        
        /// <summary>
        /// Filter-expression forms of the field names. Each wraps its name constant, so renaming a
        /// constant also renames the column used in filters.
        /// </summary>
        public static readonly StepString siaID = new StepString(aID);
        
        public static readonly StepString siaShortNameOfTopography = new StepString(aShortNameOfTopography);
        
        public static readonly StepString siaICDOTopography = new StepString(aICDOTopography);
        
        public static readonly StepString siaMorphology = new StepString(aMorphology);
        
        public static readonly StepString siaStage = new StepString(aStage);
        
        public static readonly StepString siaTumor = new StepString(aTumor);
        
        public static readonly StepString siaID_Tumor = new StepString(aID_Tumor);
        
        public static readonly StepString siaNodus = new StepString(aNodus);
        
        public static readonly StepString siaID_Nodus = new StepString(aID_Nodus);
        
        public static readonly StepString siaMetastasis = new StepString(aMetastasis);
        
        public static readonly StepString siaID_Metastasis = new StepString(aID_Metastasis);
        
        public static readonly StepString siaAddition = new StepString(aAddition);
        
        public static readonly StepString siaID_Addition = new StepString(aID_Addition);
        
        public static readonly StepString siaVersion = new StepString(aVersion);


        //Choice
        
        public static readonly StepString sichClassification = new StepString(chClassification);

		
        /// <summary>
        /// Allowed values of the Classification choice field. Only 1, 2 and 3 are defined here.
        /// </summary>
        public static class _Classification
        {

			public const int _1 = 1;
		 	public const int _2 = 2;
		 	public const int _3 = 3;
		}
        #endregion
	}
	
}
