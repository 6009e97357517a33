using GEst;
using GEst.Common;
using GEst.Description;
using System;

namespace IXRARIX.Entities
{
    /// <summary>
    /// Класс сущности "Благодарность"
    /// </summary>
    [Serializable]
    public class GRATITUDE : INSURED_RIGTH_PROTECT
    {
        /// <summary>
        /// Наименование поля "Текст"
        /// </summary>
        public const string aText = "Text";

        /// <summary>
        /// Наименование ссылки на классификатор V006
        /// </summary>
        public const string pUSL_OK = "USL_OK";

        /// <summary>
        /// Описание сущности
        /// </summary>
        public new const string ObjectDescription = "Благодарность";

        /// <summary>
        /// Имя перечисления
        /// </summary>
        public new const string _Entity = "IES.GRATITUDE";

        /// <summary>
        /// Конструктор класса "Благодарность"
        /// </summary>
        public GRATITUDE() : base(_Entity) { }

        /// <summary>
        /// Конструктор класса "Благодарность"
        /// </summary>
        /// <param name="DataName">Имя перечисления</param>
        protected GRATITUDE(string DataName) : base(DataName) { }

        /// <summary>
        /// Конструктор класса "Благодарность"
        /// </summary>
        /// <param name="od">Описание объекта</param>
        /// <param name="apartment">Квартира в кэше, в которой находится новый объект</param>
        /// <param name="pkValue">Значение первичного ключа</param>
        protected GRATITUDE(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }

        /// <summary>
        /// Конструктор класса "Благодарность", предназначенный для сериализации/десериализации объекта
        /// </summary>
        protected GRATITUDE(System.Runtime.Serialization.SerializationInfo info,
                                System.Runtime.Serialization.StreamingContext context) :
                                    base(info, context) { }

        /// <summary>
        /// Создание нового объекта
        /// </summary>
        /// <param name="od">Описание объекта</param>
        /// <param name="apartment">Квартира в кэше, в которой находится новый объект</param>
        /// <param name="pkValue">Значение первичного ключа</param>
        /// <returns>Экземпляр сущности "Благодарность"</returns>
        protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
        {
            // Keeps instances from the cache typed as GRATITUDE, so the casts in GetInstance hold.
            return new GRATITUDE(od, apartment, pkValue);
        }

        /// <summary>
        /// Создание нового объекта
        /// <returns>Экземпляр сущности "Благодарность"</returns>
        /// </summary>
        protected override BaseObject KernelGetObject()
        {
            return new GRATITUDE(DataName);
        }

        /// <summary>
        /// Возвращает поле "Текст"
        /// </summary>
        public GEst.Common.Fields.StringField Text
        {
            get { return ((GEst.Common.Fields.StringField)Fields[aText]); }
        }
        /// <summary>
        /// Возвращает ссылку на классификатор 'Условия оказания медицинской помощи' "Благодарность"
        /// </summary>
        public V006_MEDICAL_TERMS USL_OK
        {
            // The stored value is cast straight to V006_MEDICAL_TERMS, so the field must hold that
            // type or be null.
            get { return (V006_MEDICAL_TERMS)Fields[pUSL_OK].Value; }
            set { Fields[pUSL_OK].Value = value; }
        }

        /// <summary>
        /// Получить новый или существующий объект "Благодарность"
        /// </summary>
        /// <param name="isNew">true - создать новый объект, false - вернуть существующий объект</param>
        /// <returns></returns>
        public new static GRATITUDE GetInstance(bool isNew = true, Apartment apartment = null)
        {
            // A null apartment uses the static GetInstance, otherwise the given apartment.
            if (apartment == null)
                return (GRATITUDE)GetInstance(_Entity, isNew);
            return (GRATITUDE)apartment.GetInstance(_Entity, isNew);
        }

        /// <summary>
        /// Получить существующий объект "Благодарность" по уникальному идентификатору
        /// </summary>
        /// <param name="primaryKey">Значение первичного ключа</param>
        /// <returns></returns>
        public new static GRATITUDE GetInstance(object primaryKey, Apartment apartment = null)
        {
            // Looks up an existing object by key, either statically or in the given apartment.
            if (apartment == null)
                return (GRATITUDE)GetInstance(_Entity, primaryKey);
            return (GRATITUDE)apartment.GetInstance(_Entity, primaryKey);
        }

        /// <summary>
        /// Инициализирует данные объекта после его создания
        /// </summary>
        protected override void Initialize()
        {
            // The base first sets the registration date, type, work status and archive flag. The
            // creator is recorded after that.
            base.Initialize();

            this.CreatorUser = LocalConfiguration.CurrentUser;
        }

        #region Expression steps for field access

        /// <summary>
        /// Короткая форма поля 'Текст'
        /// </summary>
        public static readonly GEst.Expression.StepString siaText = new GEst.Expression.StepString(aText);

        /// <summary>
        /// Короткая форма ссылки 'Условия оказания медицинской помощи'
        /// </summary>
        public static readonly GEst.Expression.StepString sipUSL_OK = new GEst.Expression.StepString(pUSL_OK);

        #endregion
    }
}
