/*
 * Defines the proposal kind of INSURED_RIGTH_PROTECT entry. It adds a text attribute and a
 * reference to a V006_MEDICAL_TERMS record on top of the inherited fields. Typed properties read
 * these through the inherited Fields collection by constant name, and the StepString statics
 * repeat the names for expressions. Initialize stamps each new proposal with the current user, and
 * GetInstance creates or loads one globally or within an apartment. Unlike OTHER, this class sets
 * no way and computes or validates nothing of its own.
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
    ///<summary>Предложение</summary>
    [System.Serializable()]
    public class PROPOSITION : INSURED_RIGTH_PROTECT

    #region Атрибуты:

                {
        ///<summary>Текст</summary>
        public const string aText = "Text";
        #endregion Атрибуты:

        
        #region Ссылки на объект:

        ///<summary>Способ оказания медицинской помощи</summary>
        public const string pUSL_OK = "USL_OK";
        #endregion Ссылки на объект:


        #region Конструкторы:

        ///<summary>Объектное описание объекта</summary>
        public const string ObjectDescription = "Предложение";

        ///<summary>Сущность</summary>
        public const string _Entity = "IES.PROPOSITION";

        ///<summary>Конструктор объекта</summary>
        public PROPOSITION() :
            base("IES.PROPOSITION")

        #endregion Конструкторы:

        {
        }
        
        
        #region Защищенные конструкторы:

        ///<summary>Конструктор объекта</summary>
        protected PROPOSITION(string DataName) :
            base(DataName)
        {
        }

        ///<summary>Конструктор объекта</summary>
        protected PROPOSITION(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue) :
            base(od, apartment, pkValue)
        {
        }

        ///<summary>Конструктор объекта</summary>
        protected PROPOSITION(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) :
            base(info, context) 
        {
        }

        /// <summary>
        /// Lets the base class produce this concrete type from a description, an apartment and a
        /// key value.
        /// </summary>
        protected override GEst.Common.BaseObject KernelGetObject(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue)
        {
            return new PROPOSITION(od, apartment, pkValue);
        }

        protected override GEst.Common.BaseObject KernelGetObject() 
        {
            // The new object keeps the current DataName.
            return new PROPOSITION(this.DataName);
        }
        #endregion Защищенные конструкторы:


        #region Заполнитель полей:

        ///<summary>Текст</summary>
        public GEst.Common.Fields.StringField Text
        {
            get
            {
                // Casts the field object, not its value. A different field kind under this name
                // throws InvalidCastException, and there is no setter.
                return ((GEst.Common.Fields.StringField)(this.Fields[aText]));
            }
        }
        #endregion Заполнитель полей:


        #region Свойства:

        ///<summary>Способ оказания медицинской помощи</summary>
        public V006_MEDICAL_TERMS USL_OK
        {
            get
            {
                // Unwraps the reference value. An empty reference gives null, and an object of
                // another type throws InvalidCastException.
                return (V006_MEDICAL_TERMS)(this.Fields[pUSL_OK].Value); 
            }
            set
            {
                // Stores the given record, or null, directly as the reference value.
                this.Fields[pUSL_OK].Value = value;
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
        public static PROPOSITION GetInstance(bool isNew = true, GEst.Common.Apartment apartment = null)
        {
            // A null apartment routes through the global BaseObject lookup. isNew defaults to
            // true, so GetInstance() asks for a new record.
            if (apartment == null)
            {
                return (PROPOSITION)GEst.Common.BaseObject.GetInstance(_Entity, isNew);
            }
            return (PROPOSITION)apartment.GetInstance(_Entity, isNew);
        }
        /// <summary>
        /// Возвращает экземлпяр сущности
        /// </summary>
        /// <param name="primaryKey">Первичный ключ</param>
        /// <param name="apartment">Задает область видимости экземпляра</param>
        /// <returns></returns>
        public static PROPOSITION GetInstance(object primaryKey, GEst.Common.Apartment apartment = null)
        {
            // Any argument typed as object selects this key overload, while a bare bool selects
            // the isNew one.
            if (apartment == null)
            {
                return (PROPOSITION)GEst.Common.BaseObject.GetInstance(_Entity, primaryKey);
            }
            return (PROPOSITION)apartment.GetInstance(_Entity, primaryKey);
        }
        #endregion Static методы объекта:

        protected override void Initialize() {
            // The base initialization runs first, so the creator written next is not replaced by
            // it.
            base.Initialize();
            // Only the creator is set here. The way and other inherited fields keep whatever the
            // base initialization left.
            this.CreatorUser = LocalConfiguration.CurrentUser;
        }

        #region Перечисляемые типы:

        ///<summary>Имена атрибутов для выражений</summary>
        public static readonly GEst.Expression.StepString siaText = new GEst.Expression.StepString("Text");

        ///<summary>Имена ссылок для выражений</summary>
        public static readonly GEst.Expression.StepString sipUSL_OK = new GEst.Expression.StepString("USL_OK");
        #endregion Перечисляемые типы:


    }
    
}
