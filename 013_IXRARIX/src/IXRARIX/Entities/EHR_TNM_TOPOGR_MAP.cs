/*
 * DO NOT MODIFY THIS FILE.
 */

namespace IXRARIX.Entities
{
    using System;
    using System.Runtime.Serialization;
    using GEst.Common;
    using GEst.Common.Fields;
    using GEst.Description;
    using GEst.Expression;

    /// <summary>
    /// Mapping row between an ICD-10 code and an ICD-O topography code, flagged for each TNM
    /// edition. Serializable is not inherited by derived classes, so every entity class has to
    /// carry its own attribute. The name the public constructor passes to the base must stay equal
    /// to _Entity, because both GetInstance overloads look objects up by _Entity and cast the
    /// result to this class.
    /// </summary>
    [Serializable()]
    public class EHR_TNM_TOPOGR_MAP : IESDataObject, IFederalDictionary
    {
        /// <summary>Ключевая строковая константа для поля 'TNMTopogrID'.</summary>
        public const string aTNMTopogrID = "TNMTopogrID";
        /// <summary>Ключевая строковая константа для поля 'ICD10'.</summary>
        public const string aICD10 = "ICD10";
        /// <summary>Ключевая строковая константа для поля 'ICDOTopography'.</summary>
        public const string aICDOTopography = "ICDOTopography";
        /// <summary>Ключевая строковая константа для поля 'TNM_7'.</summary>
        public const string aTNM_7 = "TNM_7";
        /// <summary>Ключевая строковая константа для поля 'TNM_8'.</summary>
        public const string aTNM_8 = "TNM_8";

        /// <summary>Текстовое описание объекта src('EHR_TNM_TOPOGR_MAP').</summary>
        public const string ObjectDescription = "Соответствие кодов МКБ-10 и кодов МКБ-О Топография для классификации TNM";

        /// <summary>Идентификатор объекта в домене для данной сущности.</summary>
        public const string _Entity = "IXRARIX.EHR_TNM_TOPOGR_MAP";

        #region constructors

        /// <excludeDoc />
        public EHR_TNM_TOPOGR_MAP() : base("IXRARIX.EHR_TNM_TOPOGR_MAP"){}
        /// <excludeDoc />
        protected EHR_TNM_TOPOGR_MAP(string DataName) : base(DataName){}
        /// <excludeDoc />
        protected EHR_TNM_TOPOGR_MAP(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue){}
        /// <excludeDoc />
        protected EHR_TNM_TOPOGR_MAP(SerializationInfo info, StreamingContext context) : base(info, context) {}

        /// <excludeDoc />
        protected override BaseObject KernelGetObject( IObjectDescription od, Apartment apartment, object pkValue ) { return new EHR_TNM_TOPOGR_MAP(od, apartment, pkValue); }
        /// <excludeDoc />
        protected override BaseObject KernelGetObject() { return new EHR_TNM_TOPOGR_MAP(DataName); }

        #endregion




        /// <summary>Первичный ключ: 'TNMTopogrID', 'Ключевой первичный уникальный код TNM'.</summary>
        public GuidField TNMTopogrID { get { return (GuidField)Fields[aTNMTopogrID]; } }

        /// <summary>'ICD10', 'МКБ'.</summary>
        public StringField ICD10 { get { return (StringField)Fields[aICD10]; } }

        /// <summary>'ICDOTopography', 'Код МКБ-о'.</summary>
        public StringField ICDOTopography { get { return (StringField)Fields[aICDOTopography]; } }

        /// <summary>'TNM_7', 'Относится к классификации TNM седьмое издание'.</summary>
        public BoolField TNM_7 { get { return (BoolField)Fields[aTNM_7]; } }

        /// <summary>'TNM_8', 'Относится к классификации TNM восьмое издание'.</summary>
        public BoolField TNM_8 { get { return (BoolField)Fields[aTNM_8]; } }

        /// <summary>
        /// 'Соответствие кодов МКБ-10 и кодов МКБ-О Топография для классификации TNM'.
        /// </summary>
        public static EHR_TNM_TOPOGR_MAP GetInstance( bool isNew = true, Apartment apartment = null )
        {
            // With no apartment, the lookup goes through the inherited static GetInstance keyed by
            // entity name. GetInstance() with no arguments binds to this overload with isNew true,
            // because the other overload has no default for primaryKey.
            if( null == apartment ) return (EHR_TNM_TOPOGR_MAP)GetInstance( _Entity, isNew );
            return (EHR_TNM_TOPOGR_MAP)apartment.GetInstance( _Entity, isNew );
        }
        /// <summary>
        /// 'Соответствие кодов МКБ-10 и кодов МКБ-О Топография для классификации TNM'.
        /// </summary>
        public static EHR_TNM_TOPOGR_MAP GetInstance( object primaryKey, Apartment apartment = null )
        {
            // The key is the TNMTopogrID Guid. A bool held in an object variable also binds here
            // and is taken as a key, not as isNew. A null lookup result passes through the cast as
            // null.
            if( null == apartment ) return (EHR_TNM_TOPOGR_MAP)GetInstance( _Entity, primaryKey );
            return (EHR_TNM_TOPOGR_MAP)apartment.GetInstance( _Entity, primaryKey );
        }

        /// <summary>
        /// Задает начальные значения полей.
        /// </summary>
        protected override void Initialize()
        {
            // The two edition flags are independent. A new row starts in neither edition and can
            // later be marked for the 7th, the 8th or both.
            TNM_7.Value = false;
            TNM_8.Value = false;
        }

        // String constants

        /// <summary>Поле 'TNMTopogrID', 'Ключевой первичный уникальный код TNM'.</summary>
        public static readonly StepString siaTNMTopogrID = new("TNMTopogrID");
        /// <summary>Поле 'ICD10', 'МКБ'.</summary>
        public static readonly StepString siaICD10 = new("ICD10");
        /// <summary>Поле 'ICDOTopography', 'Код МКБ-о'.</summary>
        public static readonly StepString siaICDOTopography = new("ICDOTopography");
        /// <summary>Поле 'TNM_7', 'Относится к классификации TNM седьмое издание'.</summary>
        public static readonly StepString siaTNM_7 = new("TNM_7");
        /// <summary>Поле 'TNM_8', 'Относится к классификации TNM восьмое издание'.</summary>
        public static readonly StepString siaTNM_8 = new("TNM_8");
    }
}
