/*
 * Defines the "other" kind of INSURED_RIGTH_PROTECT entry, adding text, actions and a computed day
 * count to the inherited fields. Initialize stamps each new object with the current user and a
 * default IRP_WAY. CalculateAttribute derives DaysCount from the inherited CreationDate, CloseDate
 * and WorkStatus: it counts up to today while work is open and up to CloseDate otherwise.
 * InternalValidate keeps CloseDate consistent with those same fields, and every other attribute
 * falls through to the base implementations.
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
    ///<summary>Другое</summary>
    [System.Serializable()]
    public class OTHER : INSURED_RIGTH_PROTECT

    #region Атрибуты:

        {
        ///<summary>Текст</summary>
        public const string aText = "Text";
        ///<summary>Предпринятые действия</summary>
        public const string aActions = "Actions";
        ///<summary>Кол-во дней</summary>
        public const string aDaysCount = "DaysCount";
        #endregion Атрибуты:

        #region Конструкторы:

        ///<summary>Объектное описание объекта</summary>
        public const string ObjectDescription = "Другое";

        ///<summary>Сущность</summary>
        public const string _Entity = "IES.OTHER";

        ///<summary>Конструктор объекта</summary>
        public OTHER() :
            base("IES.OTHER")

        #endregion Конструкторы:

        {
        }
        
        
        #region Защищенные конструкторы:

        ///<summary>Конструктор объекта</summary>
        protected OTHER(string DataName) :
            base(DataName)
        {
        }

        ///<summary>Конструктор объекта</summary>
        protected OTHER(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue) :
            base(od, apartment, pkValue)
        {
        }

        ///<summary>Конструктор объекта</summary>
        protected OTHER(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) :
            base(info, context) 
        {
        }

        /// <summary>
        /// Lets the base class produce this concrete type from a description, an apartment and a
        /// key value.
        /// </summary>
        protected override GEst.Common.BaseObject KernelGetObject(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue)
        {
            return new OTHER(od, apartment, pkValue);
        }

        protected override GEst.Common.BaseObject KernelGetObject() 
        {
            // The new object keeps the current DataName.
            return new OTHER(this.DataName);
        }
        #endregion Защищенные конструкторы:


        #region Заполнитель полей:

        ///<summary>Текст</summary>
        public GEst.Common.Fields.StringField Text
        {
            get
            {
                // Getter only; the text is changed through the returned field.
                return ((GEst.Common.Fields.StringField)(this.Fields[aText]));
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
        #endregion Заполнитель полей:


        

        #region Static методы объекта:

        /// <summary>
        /// Возвращает экземлпяр сущности
        /// </summary>
        /// <param name="isNew">Будет ли данный экземпляр новой записью?</param>
        /// <param name="apartment">Задает область видимости экземпляра</param>
        /// <returns></returns>
        public static OTHER GetInstance(bool isNew = true, GEst.Common.Apartment apartment = null)
        {
            // A null apartment uses the global BaseObject lookup; otherwise the apartment resolves
            // it. isNew defaults to true.
            if (apartment == null)
            {
                return (OTHER)GEst.Common.BaseObject.GetInstance(_Entity, isNew);
            }
            return (OTHER)apartment.GetInstance(_Entity, isNew);
        }
        /// <summary>
        /// Возвращает экземлпяр сущности
        /// </summary>
        /// <param name="primaryKey">Первичный ключ</param>
        /// <param name="apartment">Задает область видимости экземпляра</param>
        /// <returns></returns>
        public static OTHER GetInstance(object primaryKey, GEst.Common.Apartment apartment = null)
        {
            // Loads by primary key and casts the result, so a key that belongs to another entity
            // type throws InvalidCastException.
            if (apartment == null)
            {
                return (OTHER)GEst.Common.BaseObject.GetInstance(_Entity, primaryKey);
            }
            return (OTHER)apartment.GetInstance(_Entity, primaryKey);
        }
        #endregion Static методы объекта:
        protected override void Initialize()
        {
            // The inherited initialization runs first, so the creator and way below are written
            // after any defaults it assigns.
            base.Initialize();
            // Records the user LocalConfiguration reports as current when the object is
            // initialized.
            this.CreatorUser = LocalConfiguration.CurrentUser;
            // The literal must stay equal to IRP_WAY._Entity. The int 0 is passed as a key value,
            // which IRP_WAY matches against its Code key.
            this.Way = (IRP_WAY) GEst.Common.BaseObject.GetInstance("IES.IRP_WAY", 0);
        }

        protected override void CalculateAttribute(IObjectField of, StepString step)
        {
            // Dispatches on the attribute's description name, and only DaysCount is computed in
            // this class.
            switch (of.Description.Name)
            {

                case OTHER.aDaysCount:
                    // A null or 0 WorkStatus counts as open, so the span runs up to today.
                    if (this.WorkStatus.IsNull || this.WorkStatus.Value == 0)
                    {
                        // Today's date has its time stripped, but CreationDate keeps its own time.
                        // Created 10 March at 18:00 and read on 15 March gives 4 days 6 hours, so
                        // Days is 4; created 10 March at 00:00 gives 5.
                        TimeSpan res = LocalConfiguration.GetDateTime().Date - this.CreationDate.Value;
                        // TimeSpan.Days takes only the whole-day part, so partial days are
                        // dropped.
                        of.Value = res.Days;
                    }
                    else
                    {
                        // Any other status measures the closed span; 1 April to 11 April gives 10.
                        // InternalValidate requires a CloseDate when WorkStatus is 1 and flags a
                        // CloseDate earlier than CreationDate, which would make this value
                        // negative.
                        TimeSpan res = this.CloseDate.Value - this.CreationDate.Value;
                        of.Value = res.Days;
                    }
                    break;
                default:
                    // Every attribute except DaysCount is left to the inherited calculation.
                    base.CalculateAttribute(of, step);
                    break;
            }
        }


        protected override ValidateErrorsCollection InternalValidate(ValidationContext context)
        {
            // Starts from the base class's errors and adds the CloseDate checks to the same
            // collection.
            var errors = base.InternalValidate(context);

            #region CreationDate & CloseDate

            // Дата завершения работы
            if (!CreationDate.IsNull && !CloseDate.IsNull && CreationDate.Value > CloseDate.Value)
            {
                // All three checks report against siaCloseDate. This one fires only when both
                // dates are present and creation is later, for example created 5 May and closed 3
                // May.
                errors[this, siaCloseDate] = "Дата завершения работы не может быть меньше даты обращения";
            }
            // A WorkStatus of 1 with no CloseDate is rejected. Other non-zero statuses are not
            // covered by this rule.
            if (!WorkStatus.IsNull && WorkStatus.Value == 1 && CloseDate.IsNull)
            {
                errors[this, siaCloseDate] = "Если работа по обращению завершена, то должна быть указана соответствующая дата";
            }
            // A WorkStatus of 0 with a CloseDate is rejected. A null WorkStatus is skipped here,
            // although CalculateAttribute treats null like 0.
            if (!WorkStatus.IsNull && WorkStatus.Value == 0 && !CloseDate.IsNull)
            {
                errors[this, siaCloseDate] = "Дата завершения указывается только если работа по обращению завершена";
            }
            #endregion

            // The returned collection holds both the inherited errors and any CloseDate errors
            // added above.
            return errors;
        }


        #region Перечисляемые типы:

        ///<summary>Имена атрибутов для выражений</summary>
        public static readonly GEst.Expression.StepString siaText = new GEst.Expression.StepString("Text");
        public static readonly GEst.Expression.StepString siaActions = new GEst.Expression.StepString("Actions");
        /// <summary>
        /// DaysCount has no typed property in this class, so this StepString and aDaysCount are its
        /// only named handles.
        /// </summary>
        public static readonly GEst.Expression.StepString siaDaysCount = new GEst.Expression.StepString("DaysCount");
        #endregion Перечисляемые типы:

    }
    
}
