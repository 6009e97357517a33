using GEst;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Description;
using GEst.Expression;
using System;

namespace IXRARIX.Entities
{
    /// <summary>
    /// Класс сущности "Обращение"
    /// </summary>
    [Serializable]
    public class HANDLING : INSURED_RIGTH_PROTECT
    {
        /// <summary>
        /// Наименование поля "Содержание обращения"
        /// </summary>
        public const string aText = "Text";

        /// <summary>
        /// Наименование поля "Дата регистрации обращения"
        /// </summary>
        public const string aRegistryDate = "RegistryDate";

        /// <summary>
        /// Наименование поля "Принятые меры"
        /// </summary>
        public const string aActions = "Actions";

        /// <summary>
        /// Наименование поля "Расширенный диспансерный приём"
        /// </summary>
        public const string aIsDisp = "IsDisp";

        /// <summary>
        /// Наименование ссылки на классификатор "Медицинская организация"
        /// </summary>
        public const string pF003Mo = "F003Mo";

        /// <summary>
        /// Наименование ссылки на классификатор "Условия оказания медицинской помощи"
        /// </summary>
        public const string pUSL_OK = "USL_OK";

        /// <summary>
        /// Наименование ссылки на классификатор "Классификатор причин обращения за консультацией"
        /// </summary>
        public const string pReason = "Reason";

        /// <summary>
        /// Наименование поля "Количество дней"
        /// </summary>
        public const string aDaysCount = "DaysCount";

        /// <summary>
        /// Описание сущности
        /// </summary>
        public new const string ObjectDescription = "Обращение";

        /// <summary>
        /// Имя перечисления
        /// </summary>
        public new const string _Entity = "IES.HANDLING";

        /// <summary>
        /// Конструктор класса "Обращение"
        /// </summary>
        public HANDLING() : base(_Entity) { }

        /// <summary>
        /// Конструктор класса "Обращение"
        /// </summary>
        /// <param name="DataName">Имя перечисления</param>
        protected HANDLING(string DataName) : base(DataName) { }

        /// <summary>
        /// Конструктор класса "Обращение"
        /// </summary>
        /// <param name="od">Описание объекта</param>
        /// <param name="apartment">Квартира в кэше, в которой находится новый объект</param>
        /// <param name="pkValue">Значение первичного ключа</param>
        protected HANDLING(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }

        /// <summary>
        /// Конструктор класса "Обращение", предназначенный для сериализации/десериализации объекта
        /// </summary>
        protected HANDLING(System.Runtime.Serialization.SerializationInfo info,
                                System.Runtime.Serialization.StreamingContext context) :
                                    base(info, context) { }

        /// <summary>
        /// Создание нового объекта
        /// </summary>
        /// <param name="od">Описание объекта</param>
        /// <param name="apartment">Квартира в кэше, в которой находится новый объект</param>
        /// <param name="pkValue">Значение первичного ключа</param>
        /// <returns>Экземпляр сущности "Обращение"</returns>
        protected override GEst.Common.BaseObject KernelGetObject(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue)
        {
            // Keeps instances from the cache typed as HANDLING, so the casts in GetInstance hold.
            return new HANDLING(od, apartment, pkValue);
        }

        /// <summary>
        /// Создание нового объекта
        /// <returns>Экземпляр сущности "Обращение"</returns>
        /// </summary>
        protected override GEst.Common.BaseObject KernelGetObject()
        {
            return new HANDLING(DataName);
        }

        /// <summary>
        /// Возвращает поле "Содержание обращения"
        /// </summary>
        public GEst.Common.Fields.StringField Text
        {
            get { return ((GEst.Common.Fields.StringField)Fields[aText]); }
        }
        /// <summary>
        /// Возвращает поле "Дата регистрации обращения"
        /// </summary>
        public GEst.Common.Fields.DateTimeField RegistryDate
        {
            get { return ((GEst.Common.Fields.DateTimeField)Fields[aRegistryDate]); }
        }
        /// <summary>
        /// Возвращает поле "Принятые меры"
        /// </summary>
        public GEst.Common.Fields.StringField Actions
        {
            get { return ((GEst.Common.Fields.StringField)Fields[aActions]); }
        }
        /// <summary>
        /// Возвращает поле "Расширенный диспансерный приём"
        /// </summary>
        public GEst.Common.Fields.BoolField IsDisp
        {
            get { return ((GEst.Common.Fields.BoolField)Fields[aIsDisp]); }
        }
        /// <summary>
        /// Возвращает ссылку на классификатор 'Медицинская организация' "Обращение"
        /// </summary>
        public F003_MO F003Mo
        {
            get { return (F003_MO)Fields[pF003Mo].Value; }
            set { Fields[pF003Mo].Value = value; }
        }
        /// <summary>
        /// Возвращает ссылку на классификатор 'Условия оказания медицинской помощи' "Обращение"
        /// </summary>
        public V006_MEDICAL_TERMS USL_OK
        {
            get { return (V006_MEDICAL_TERMS)Fields[pUSL_OK].Value; }
            set { Fields[pUSL_OK].Value = value; }
        }
        /// <summary>
        /// Возвращает ссылку на классификатор 'Классификатор причин обращения за консультацией' "Обращение"
        /// </summary>
        public HANDLING_REASON Reason
        {
            get { return (HANDLING_REASON)Fields[pReason].Value; }
            set { Fields[pReason].Value = value; }
        }

        /// <summary>
        /// Получить новый или существующий объект "Обращение"
        /// </summary>
        /// <param name="isNew">true - создать новый объект, false - вернуть существующий объект</param>
        /// <returns></returns>
        public new static HANDLING GetInstance(bool isNew = true, Apartment apartment = null)
        {
            // A null apartment uses the static GetInstance, otherwise the given apartment.
            if (apartment == null)
                return (HANDLING)GetInstance(_Entity, isNew);
            return (HANDLING)apartment.GetInstance(_Entity, isNew);
        }

        /// <summary>
        /// Получить существующий объект "Обращение" по уникальному идентификатору
        /// </summary>
        /// <param name="primaryKey">Значение первичного ключа</param>
        /// <returns></returns>
        public new static HANDLING GetInstance(object primaryKey, Apartment apartment = null)
        {
            // Looks up an existing object by key, either statically or in the given apartment.
            if (apartment == null)
                return (HANDLING)GetInstance(_Entity, primaryKey);
            return (HANDLING)apartment.GetInstance(_Entity, primaryKey);
        }

        /// <summary>
        /// Инициализирует данные объекта после его создания
        /// </summary>
        protected override void Initialize()
        {
            // The base sets the registration date and an in-progress status before the creator and
            // way are filled in.
            base.Initialize();

            this.CreatorUser = LocalConfiguration.CurrentUser;
            // Every new object starts with the IRP_WAY record whose primary key is 0 as its way of
            // contact.
            this.Way = (IRP_WAY)BaseObject.GetInstance("IES.IRP_WAY", 0);
        }

        /// <summary>
        /// Вычисляет значение атрибута
        /// </summary>
        /// <param name="of">Поле объекта</param>
        /// <param name="step">Шаг выражения, в котором встретился атрибут</param>
        protected override void CalculateAttribute(IObjectField of, StepString step)
        {
            switch (of.Description.Name)
            {
                // For an open case, the count is days from registration to today. For a case with
                // a status other than 0, it is days from registration to CloseDate. For example,
                // registered on day 3 and closed on day 10 gives 7.
                case aDaysCount:
                    // A null status counts as open, the same as _0.
                    if (WorkStatus.IsNull || WorkStatus.Value== 0)
                    {
                        // Today is cut to its date part, as CreationDate is. TimeSpan.Days drops
                        // any leftover hours.
                        TimeSpan day=LocalConfiguration.GetDateTime().Date - this.CreationDate.Value;
                        of.Value = day.Days;
                    }
                    else
                    {
                        // This assumes CloseDate is set whenever the status is not 0.
                        // InternalValidate requires that only for status 1.
                        TimeSpan day=this.CloseDate.Value - this.CreationDate.Value;
                        of.Value = day.Days;
                    }
                    break;

                default:
                    // Any other attribute, including IsClosed, is left to the base class.
                    base.CalculateAttribute(of, step);
                    break;
            }
        }

        /// <summary>
        /// Предопределённая проверка атрибутов объекта
        /// </summary>
        /// <param name="context">Контекст проверки</param>
        /// <returns></returns>
        protected override GEst.Common.ValidateErrorsCollection InternalValidate(GEst.ValidationContext context)
        {
            // The base errors come first. The checks below add to that collection.
            var errors = base.InternalValidate(context);

            //дата завершения работы должна быть позже даты обращения
            if (!CreationDate.IsNull && !CloseDate.IsNull &&
                CreationDate.Value > CloseDate.Value)
            {
                // CloseDate may equal CreationDate. Only a date strictly earlier than registration
                // is rejected. The check is skipped if either date is null.
                errors[this, INSURED_RIGTH_PROTECT.siaCloseDate] = "Дата завершения работы не может быть меньше даты обращения";
            }

            //если работа по обращению завершена, то должна быть указана соответствующая дата
            if (!WorkStatus.IsNull && WorkStatus.Value == 1 && CloseDate.IsNull)
            {
                // All three checks write to the same CloseDate key. When more than one applies,
                // the last one assigned is the message that remains.
                errors[this, INSURED_RIGTH_PROTECT.siaCloseDate] = "Если работа по обращению завершена, то должна быть указана соответствующая дата";
            }

            //если работа по обращению не завершена, то дата завершения не указывается
            if (!WorkStatus.IsNull && WorkStatus.Value == 0 && !CloseDate.IsNull)
            {
                // An in-progress case with a CloseDate is rejected. When it also has a CloseDate
                // earlier than CreationDate, this message replaces the one about the date order.
                errors[this, INSURED_RIGTH_PROTECT.siaCloseDate] = "Дата завершения указывается только если работа по обращению завершена";
            }


            return errors;
        }

        #region Expression steps for field access

        /// <summary>
        /// Короткая форма поля 'Содержание обращения'
        /// </summary>
        public static readonly GEst.Expression.StepString siaText = new GEst.Expression.StepString(aText);

        /// <summary>
        /// Короткая форма поля 'Дата регистрации обращения'
        /// </summary>
        public static readonly GEst.Expression.StepString siaRegistryDate = new GEst.Expression.StepString(aRegistryDate);

        /// <summary>
        /// Короткая форма поля 'Принятые меры'
        /// </summary>
        public static readonly GEst.Expression.StepString siaActions = new GEst.Expression.StepString(aActions);

        /// <summary>
        /// Короткая форма поля 'Расширенный диспансерный приём'
        /// </summary>
        public static readonly GEst.Expression.StepString siaIsDisp = new GEst.Expression.StepString(aIsDisp);

        /// <summary>
        /// Короткая форма ссылки 'Медицинская организация'
        /// </summary>
        public static readonly GEst.Expression.StepString sipF003Mo = new GEst.Expression.StepString(pF003Mo);

        /// <summary>
        /// Короткая форма ссылки 'Условия оказания медицинской помощи'
        /// </summary>
        public static readonly GEst.Expression.StepString sipUSL_OK = new GEst.Expression.StepString(pUSL_OK);

        /// <summary>
        /// Короткая форма ссылки 'Классификатор причин обращения за консультацией'
        /// </summary>
        public static readonly GEst.Expression.StepString sipReason = new GEst.Expression.StepString(pReason);

        /// <summary>
        /// Короткая форма поля 'Количество дней'
        /// </summary>
        public static readonly GEst.Expression.StepString siaDaysCount = new GEst.Expression.StepString(aDaysCount);

        #endregion
    }
}
