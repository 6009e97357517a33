/*
 * Defines the statement kind of INSURED_RIGTH_PROTECT entry. Beyond the inherited fields, it adds
 * text, a registration date, actions and a yes/no flag, along with references to an F003_MO
 * record, a V006_MEDICAL_TERMS record and a STATEMENT_REASON classifier entry. Typed properties
 * read attributes as field objects and references as unwrapped values from the inherited Fields
 * collection, and the StepString statics repeat the names for expressions. There is no Initialize,
 * CalculateAttribute or InternalValidate override, so creation defaults and checks come entirely
 * from the base class, unlike OTHER and PROPOSITION.
 */
using System;
using GEst;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Common.Collections;
using GEst.Description;
using GEst.Expression;



using RaldaVia.Entities;

namespace IXRARIX.Entities
{
    ///<summary>Заявление</summary>
    [System.Serializable()]
    public class STATEMENT : INSURED_RIGTH_PROTECT

    #region Атрибуты:

                        {
        ///<summary>Текст</summary>
        public const string aText = "Text";
        ///<summary>Дата регистрации</summary>
        public const string aRegistryDate = "RegistryDate";
        ///<summary>Предпринятые действия</summary>
        public const string aActions = "Actions";
        ///<summary>Диспансеризация?</summary>
        public const string aIsDisp = "IsDisp";
        #endregion Атрибуты:

        
        #region Ссылки на объект:

        ///<summary>Медицинская организация</summary>
        public const string pF003Mo = "F003Mo";

        ///<summary>Способ оказания медицинской помощи</summary>
        public const string pUSL_OK = "USL_OK";

        ///<summary>Классификатор причин обращения (заявление)</summary>
        public const string pReason = "Reason";
        #endregion Ссылки на объект:


        #region Конструкторы:

        ///<summary>Объектное описание объекта</summary>
        public const string ObjectDescription = "Заявление";

        ///<summary>Сущность</summary>
        public const string _Entity = "IES.STATEMENT";

        ///<summary>Конструктор объекта</summary>
        public STATEMENT() :
            base("IES.STATEMENT")

        #endregion Конструкторы:

        {
        }
        
        
        #region Защищенные конструкторы:

        ///<summary>Конструктор объекта</summary>
        protected STATEMENT(string DataName) :
            base(DataName)
        {
        }

        ///<summary>Конструктор объекта</summary>
        protected STATEMENT(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue) :
            base(od, apartment, pkValue)
        {
        }

        ///<summary>Конструктор объекта</summary>
        protected STATEMENT(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) :
            base(info, context) 
        {
        }

        /// <summary>
        /// Lets the base class produce this concrete type from a description, an apartment and a
        /// key value.
        /// </summary>
        protected override GEst.Common.BaseObject KernelGetObject(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue)
        {
            return new STATEMENT(od, apartment, pkValue);
        }

        protected override GEst.Common.BaseObject KernelGetObject() 
        {
            // The new object keeps the current DataName.
            return new STATEMENT(this.DataName);
        }
        #endregion Защищенные конструкторы:


        #region Заполнитель полей:

        ///<summary>Текст</summary>
        public GEst.Common.Fields.StringField Text
        {
            get
            {
                // Casts the field object itself. The cast throws InvalidCastException if the
                // description declares another field kind, and the text is changed through the
                // returned field.
                return ((GEst.Common.Fields.StringField)(this.Fields[aText]));
            }
        }
        
        ///<summary>Дата регистрации</summary>
        public GEst.Common.Fields.DateTimeField RegistryDate
        {
            get
            {
                // Registration date as a DateTimeField. Nothing in this class compares it with the
                // inherited creation or close dates.
                return ((GEst.Common.Fields.DateTimeField)(this.Fields[aRegistryDate]));
            }
        }
        
        ///<summary>Предпринятые действия</summary>
        public GEst.Common.Fields.StringField Actions
        {
            get
            {
                return ((GEst.Common.Fields.StringField)(this.Fields[aActions]));
            }
        }
        
        ///<summary>Диспансеризация?</summary>
        public GEst.Common.Fields.BoolField IsDisp
        {
            get
            {
                // A BoolField, so the flag is read and set through the field.
                return ((GEst.Common.Fields.BoolField)(this.Fields[aIsDisp]));
            }
        }
        #endregion Заполнитель полей:


        #region Свойства:

        ///<summary>Медицинская организация</summary>
        public F003_MO F003Mo
        {
            get
            {
                // Unwraps the reference value. An empty reference casts to null, and an object of
                // another type throws InvalidCastException.
                return (F003_MO)(this.Fields[pF003Mo].Value); 
            }
            set
            {
                // Stores the given record, or null, directly as the reference value.
                this.Fields[pF003Mo].Value = value;
            }
        }

        ///<summary>Способ оказания медицинской помощи</summary>
        public V006_MEDICAL_TERMS USL_OK
        {
            get
            {
                // Same unwrap-and-cast pattern, for the V006_MEDICAL_TERMS reference that
                // PROPOSITION also carries under the same name.
                return (V006_MEDICAL_TERMS)(this.Fields[pUSL_OK].Value); 
            }
            set
            {
                this.Fields[pUSL_OK].Value = value;
            }
        }

        ///<summary>Классификатор причин обращения (заявление)</summary>
        public STATEMENT_REASON Reason
        {
            get
            {
                // Returns the linked STATEMENT_REASON entry. The DateSince and DateAfter range of
                // that entry is not checked here against any date of the statement.
                return (STATEMENT_REASON)(this.Fields[pReason].Value); 
            }
            set
            {
                // Assigns the reason reference with no further check in this class.
                this.Fields[pReason].Value = value;
            }
        }
        #endregion Свойства:


        

        #region Static методы объекта:

        /// <summary>
        /// Возвращает экземлпяр сущности
        /// </summary>
        /// <param name="isNew">Будет ли данный экземпляр новой записью?</param>
        /// <param name="apartment">Задает область видимости экземпляра</param>
        /// <returns></returns>
        public static STATEMENT GetInstance(bool isNew = true, GEst.Common.Apartment apartment = null)
        {
            if (apartment == null)
            {
                // With no apartment the global BaseObject lookup is used. isNew defaults to true.
                return (STATEMENT)GEst.Common.BaseObject.GetInstance(_Entity, isNew);
            }
            return (STATEMENT)apartment.GetInstance(_Entity, isNew);
        }
        /// <summary>
        /// Возвращает экземлпяр сущности
        /// </summary>
        /// <param name="primaryKey">Первичный ключ</param>
        /// <param name="apartment">Задает область видимости экземпляра</param>
        /// <returns></returns>
        public static STATEMENT GetInstance(object primaryKey, GEst.Common.Apartment apartment = null)
        {
            if (apartment == null)
            {
                // Loads by primary key. A key that resolves to an object of another type makes the
                // cast throw InvalidCastException.
                return (STATEMENT)GEst.Common.BaseObject.GetInstance(_Entity, primaryKey);
            }
            return (STATEMENT)apartment.GetInstance(_Entity, primaryKey);
        }
        #endregion Static методы объекта:


        #region Перечисляемые типы:

        ///<summary>Имена атрибутов для выражений</summary>
        public static readonly GEst.Expression.StepString siaText = new GEst.Expression.StepString("Text");
        /// <summary>
        /// These literals duplicate the attribute constants, so renames must touch both.
        /// </summary>
        public static readonly GEst.Expression.StepString siaRegistryDate = new GEst.Expression.StepString("RegistryDate");
        public static readonly GEst.Expression.StepString siaActions = new GEst.Expression.StepString("Actions");
        public static readonly GEst.Expression.StepString siaIsDisp = new GEst.Expression.StepString("IsDisp");

        ///<summary>Имена ссылок для выражений</summary>
        public static readonly GEst.Expression.StepString sipF003Mo = new GEst.Expression.StepString("F003Mo");
        /// <summary>
        /// Reference names for expressions, likewise duplicating the p- constants.
        /// </summary>
        public static readonly GEst.Expression.StepString sipUSL_OK = new GEst.Expression.StepString("USL_OK");
        public static readonly GEst.Expression.StepString sipReason = new GEst.Expression.StepString("Reason");
        #endregion Перечисляемые типы:


    }
    
}
