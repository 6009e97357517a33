using GEst;
using GEst.Common;
using GEst.Description;
using System;

namespace IXRARIX.Entities
{
    /// <summary>
    /// Класс сущности "Классификатор причин обращения за консультацией"
    /// </summary>
    [Serializable]
    public class HANDLING_REASON : IESDataObject
    {
        /// <summary>
        /// Наименование поля "Код раздела Федерального регистра nfskjdfk"
        /// </summary>
        public const string aCode = "Code";

        /// <summary>
        /// Наименование поля "Наименование"
        /// </summary>
        public const string aName = "Name";

        /// <summary>
        /// Наименование поля "Код причины обращения, реализованный на региональном уровне"
        /// </summary>
        public const string aRegionalCode = "RegionalCode";

        /// <summary>
        /// Наименование поля "Дата ввода в действие с"
        /// </summary>
        public const string aDateSince = "DateSince";

        /// <summary>
        /// Наименование поля "Дата действует до"
        /// </summary>
        public const string aDateAfter = "DateAfter";

        /// <summary>
        /// Описание сущности
        /// </summary>
        public new const string ObjectDescription = "Классификатор причин обращения за консультацией";

        /// <summary>
        /// Имя перечисления
        /// </summary>
        public new const string _Entity = "IES.HANDLING_REASON";

        /// <summary>
        /// Конструктор класса "Классификатор причин обращения за консультацией"
        /// </summary>
        public HANDLING_REASON() : base(_Entity) { }

        /// <summary>
        /// Конструктор класса "Классификатор причин обращения за консультацией"
        /// </summary>
        /// <param name="DataName">Имя перечисления</param>
        protected HANDLING_REASON(string DataName) : base(DataName) { }

        /// <summary>
        /// Конструктор класса "Классификатор причин обращения за консультацией"
        /// </summary>
        /// <param name="od">Описание объекта</param>
        /// <param name="apartment">Квартира в кэше, в которой находится новый объект</param>
        /// <param name="pkValue">Значение первичного ключа</param>
        protected HANDLING_REASON(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }

        /// <summary>
        /// Конструктор класса "Классификатор причин обращения за консультацией", предназначенный для сериализации/десериализации объекта
        /// </summary>
        protected HANDLING_REASON(System.Runtime.Serialization.SerializationInfo info,
                                System.Runtime.Serialization.StreamingContext context) :
                                    base(info, context) { }

        /// <summary>
        /// Создание нового объекта
        /// </summary>
        /// <param name="od">Описание объекта</param>
        /// <param name="apartment">Квартира в кэше, в которой находится новый объект</param>
        /// <param name="pkValue">Значение первичного ключа</param>
        /// <returns>Экземпляр сущности "Классификатор причин обращения за консультацией"</returns>
        protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
        {
            // Keeps instances from the cache typed as HANDLING_REASON, so the casts in GetInstance
            // hold.
            return new HANDLING_REASON(od, apartment, pkValue);
        }

        /// <summary>
        /// Создание нового объекта
        /// <returns>Экземпляр сущности "Классификатор причин обращения за консультацией"</returns>
        /// </summary>
        protected override BaseObject KernelGetObject()
        {
            return new HANDLING_REASON(DataName);
        }

        /// <summary>
        /// Возвращает поле "Код раздела Федерального регистра nfskjdfk"
        /// </summary>
        public GEst.Common.Fields.IntField Code
        {
            // The code section is held as an integer field, while RegionalCode is a string.
            get { return ((GEst.Common.Fields.IntField)Fields[aCode]); }
        }
        /// <summary>
        /// Возвращает поле "Наименование"
        /// </summary>
        public GEst.Common.Fields.StringField Name
        {
            get { return ((GEst.Common.Fields.StringField)Fields[aName]); }
        }
        /// <summary>
        /// Возвращает поле "Код причины обращения, реализованный на региональном уровне"
        /// </summary>
        public GEst.Common.Fields.StringField RegionalCode
        {
            get { return ((GEst.Common.Fields.StringField)Fields[aRegionalCode]); }
        }
        /// <summary>
        /// Возвращает поле "Дата ввода в действие с"
        /// </summary>
        public GEst.Common.Fields.DateTimeField DateSince
        {
            // DateSince and DateAfter are stored as plain dates. This class does not check them
            // against each other.
            get { return ((GEst.Common.Fields.DateTimeField)Fields[aDateSince]); }
        }
        /// <summary>
        /// Возвращает поле "Дата действует до"
        /// </summary>
        public GEst.Common.Fields.DateTimeField DateAfter
        {
            get { return ((GEst.Common.Fields.DateTimeField)Fields[aDateAfter]); }
        }

        /// <summary>
        /// Получить новый или существующий объект "Классификатор причин обращения за консультацией"
        /// </summary>
        /// <param name="isNew">true - создать новый объект, false - вернуть существующий объект</param>
        /// <returns></returns>
        public new static HANDLING_REASON GetInstance(bool isNew = true, Apartment apartment = null)
        {
            // A null apartment uses the static GetInstance, otherwise the given apartment.
            if (apartment == null)
                return (HANDLING_REASON)GetInstance(_Entity, isNew);
            return (HANDLING_REASON)apartment.GetInstance(_Entity, isNew);
        }

        /// <summary>
        /// Получить существующий объект "Классификатор причин обращения за консультацией" по уникальному идентификатору
        /// </summary>
        /// <param name="primaryKey">Значение первичного ключа</param>
        /// <returns></returns>
        public new static HANDLING_REASON GetInstance(object primaryKey, Apartment apartment = null)
        {
            // Looks up an existing classifier entry by key, either statically or in the given
            // apartment.
            if (apartment == null)
                return (HANDLING_REASON)GetInstance(_Entity, primaryKey);
            return (HANDLING_REASON)apartment.GetInstance(_Entity, primaryKey);
        }

        /// <summary>
        /// Инициализирует данные объекта после его создания
        /// </summary>
        protected override void Initialize()
        {
            // This class sets no defaults of its own. Everything comes from the base class.
            base.Initialize();
        }

        #region Expression steps for field access

        /// <summary>
        /// Короткая форма поля 'Код раздела Федерального регистра nfskjdfk'
        /// </summary>
        public static readonly GEst.Expression.StepString siaCode = new GEst.Expression.StepString(aCode);

        /// <summary>
        /// Короткая форма поля 'Наименование'
        /// </summary>
        public static readonly GEst.Expression.StepString siaName = new GEst.Expression.StepString(aName);

        /// <summary>
        /// Короткая форма поля 'Код причины обращения, реализованный на региональном уровне'
        /// </summary>
        public static readonly GEst.Expression.StepString siaRegionalCode = new GEst.Expression.StepString(aRegionalCode);

        /// <summary>
        /// Короткая форма поля 'Дата ввода в действие с'
        /// </summary>
        public static readonly GEst.Expression.StepString siaDateSince = new GEst.Expression.StepString(aDateSince);

        /// <summary>
        /// Короткая форма поля 'Дата действует до'
        /// </summary>
        public static readonly GEst.Expression.StepString siaDateAfter = new GEst.Expression.StepString(aDateAfter);

        #endregion
    }
}
