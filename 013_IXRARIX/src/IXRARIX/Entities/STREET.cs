using System;

namespace IXRARIX.Entities
{
    /// <summary>
    /// Улица.
    /// </summary>
    [Serializable]
    public class STREET : IESDataObject
    {
        /// <summary>
        /// Поле первичного ключа(суррогатного). GUID ключ, не задавать для него первичного значения.
        /// </summary>
        public const string aStreetID = "StreetID";
        /// <summary>
        /// Строковое поле для задания названия.
        /// </summary>
        public const string aName = "Name";
        /// <summary>
        /// Строковое поле для задания кода. Зарезервированное поле, не используется.
        /// </summary>
        public const string aCode = "Code";
        /// <summary>
        /// Строковое поле для задания кода ОКАТО.
        /// </summary>
        public const string aOkato = "Okato";
        /// <summary>
        /// Строковое поле для задания типа улицы.
        /// </summary>
        public const string aStreetType = "StreetType";
        /// <summary>
        /// Строковое поле для задания индекса.
        /// </summary>
        public const string aZIPCode = "ZIPCode";
        /// <summary>
        /// Поле выбора для задания статуса записи.
        /// </summary>
        public const string chActualStatus = "ActualStatus";
        /// <summary>
        /// Поле связи подчиненности с полем ссылки на город.
        /// </summary>
        public const string pCity = "City";
        /// <summary>
        /// Поле связи подчиненности с полем ссылки на район.
        /// </summary>
        public const string pDistrict = "District";
        /// <summary>
        /// Поле связи подчиненности с полем ссылки на пользователя, который создал эту запись.
        /// </summary>
        public const string pCreatorUser = "CreatorUser";


        #region Values constants
        /// <summary>
        /// Внутренний класс для определения значений для полей выбора.
        /// </summary>
        public static class _ActualStatus
        {
            /// <summary>
            /// Статус "Новая запись. Черновик".- 0
            /// </summary>
            public const Int32 _0 = 0;
            /// <summary>
            /// Статус "Актуальная".- 1
            /// </summary>
            public const Int32 _1 = 1;
            /// <summary>
            /// Статус "Архивная".- 2
            /// </summary>
            public const Int32 _2 = 2;
            /// <summary>
            /// Статус "Удаленная".- 3
            /// </summary>
            public const Int32 _3 = 3;

        }
        #endregion


        /// <summary>
        /// Описание объекта.
        /// </summary>
        public const string ObjectDescription = "Улица";
        /// <summary>
        /// Сущность.
        /// </summary>
        public const string _Entity = "IES.STREET";
        /// <summary>
        /// Инициализация объекта.
        /// </summary>
        public STREET()
            : base(_Entity)
        {
        }

        /// <summary>
        /// Инициализация объекта.
        /// </summary>
        protected STREET(string DataName)
            : base(DataName)
        {
        }

        /// <summary>
        /// Инициализация объекта.
        /// </summary>
        protected STREET(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue)
            : base(od, apartment, pkValue)
        {
        }

        /// <summary>
        /// Инициализация объекта.
        /// </summary>
        protected STREET(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// Метод, который возвращает новый экземпляр объекта с заданным описанием и идентификатором квартиры.
        /// </summary>
        /// <param name="od">Описание объекта.</param>
        /// <param name="apartment">Указатель на объект квартиры к которому будет принадлежать новый экземпляр объекта.</param>
        /// <param name="pkValue">Первичный ключ объекта.</param>
        /// <returns>Новый экземпляр объекта, либо тот, к которому была прикреплена квартира.</returns>
        protected override GEst.Common.BaseObject KernelGetObject(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue)
        {
            // Lets the base class create a STREET when it builds or loads one, so the result can
            // be cast to STREET.
            return new STREET(od, apartment, pkValue);
        }

        /// <summary>
        /// Метод, который возвращает новый экземпляр объекта с заданным описанием и идентификатором квартиры.
        /// </summary>
        /// <returns>Новый экземпляр объекта, либо тот, к которому была прикреплена квартира.</returns>
        protected override GEst.Common.BaseObject KernelGetObject()
        {
            // Makes an empty copy carrying this instance's DataName, so subclasses keep their own
            // entity name.
            return new STREET(this.DataName);
        }

        #region Fields
        /// <summary>
        /// Первичный ключ, поэтому работает в качестве указателя на объект в коллекциях.
        /// </summary>
        public GEst.Common.Fields.GuidField StreetID
        {
            // Returns the key field, found by the aStreetID name; that name and the object
            // description must agree, or the lookup fails.
            get { return (GEst.Common.Fields.GuidField)this.Fields[aStreetID]; }
        }
        /// <summary>
        /// Строковое поле для задания названия.
        /// </summary>
        public GEst.Common.Fields.StringField Name
        {
            get { return (GEst.Common.Fields.StringField)this.Fields[aName]; }
        }
        /// <summary>
        /// Строковое поле для задания кода. Зарезервированное поле, не используется.
        /// </summary>
        public GEst.Common.Fields.StringField Code
        {
            // Present as a field although its comment marks it reserved and not in use; it still
            // has to stay in line with the object description.
            get { return (GEst.Common.Fields.StringField)this.Fields[aCode]; }
        }
        /// <summary>
        /// Строковое поле для задания кода ОКАТО.
        /// </summary>
        public GEst.Common.Fields.StringField Okato
        {
            get { return (GEst.Common.Fields.StringField)this.Fields[aOkato]; }
        }
        /// <summary>
        /// Строковое поле для задания типа улицы.
        /// </summary>
        public GEst.Common.Fields.StringField StreetType
        {
            get { return (GEst.Common.Fields.StringField)this.Fields[aStreetType]; }
        }
        /// <summary>
        /// Строковое поле для задания индекса.
        /// </summary>
        public GEst.Common.Fields.StringField ZIPCode
        {
            get { return (GEst.Common.Fields.StringField)this.Fields[aZIPCode]; }
        }
        /// <summary>
        /// Поле выбора для задания статуса записи.
        /// </summary>
        public GEst.Common.Fields.ChoiceField ActualStatus
        {
            // A choice field whose values are the constants in _ActualStatus: 0 draft, 1 current,
            // 2 archived, 3 deleted. Code that compares with them should use these constants
            // rather than bare numbers.
            get { return (GEst.Common.Fields.ChoiceField)this.Fields[chActualStatus]; }
        }
        #endregion

        #region GetInstance
        /// <summary>
        /// Метод, который возвращает экземпляр объекта в новом статусе, либо существующий, сцепленный с экземпляром квартиры.
        /// </summary>
        public static new STREET GetInstance(bool isNew = true, GEst.Common.Apartment apartment = null)
        {
            // Takes a new or existing street from the global store when no apartment is given,
            // otherwise from that apartment.
            if (apartment is null)
                return (STREET)GEst.Common.BaseObject.GetInstance(_Entity, isNew);
            else
                return (STREET)apartment.GetInstance(_Entity, isNew);
        }

        /// <summary>
        /// Метод, который возвращает экземпляр объекта по первичному ключу, сцепленный с экземпляром квартиры.
        /// </summary>
        public static new STREET GetInstance(object primaryKey, GEst.Common.Apartment apartment = null)
        {
            // Finds a street by primary key, in the apartment when one is given or in the global
            // store when it is not.
            if (apartment is null)
                return (STREET)GEst.Common.BaseObject.GetInstance(_Entity, primaryKey);
            else
                return (STREET)apartment.GetInstance(_Entity, primaryKey);
        }
        #endregion

        /// <summary>
        /// Ссылка на город.
        /// </summary>
        public CITY City
        {
            // City and District on a street are kept apart from the ones on STATE_ADDRESS, and
            // nothing shown here keeps the two in step.
            get { return (CITY)this.Fields[pCity].Value; }
            set { this.Fields[pCity].Value = value; }
        }

        /// <summary>
        /// Ссылка на район.
        /// </summary>
        public DISTRICT District
        {
            get { return (DISTRICT)this.Fields[pDistrict].Value; }
            set { this.Fields[pDistrict].Value = value; }
        }
        /// <summary>
        /// Ссылка на пользователя, который создал эту запись.
        /// </summary>
        public USERS CreatorUser
        {
            // The creating user is stored as a plain reference that can be set at any time;
            // nothing shown here sets it on its own.
            get { return (USERS)this.Fields[pCreatorUser].Value; }
            set { this.Fields[pCreatorUser].Value = value; }
        }

        /// <summary>
        /// Поле первичного ключа(суррогатного). GUID ключ, не задавать для него первичного значения.
        /// </summary>
        public static readonly GEst.Expression.StepString siaStreetID = new GEst.Expression.StepString(aStreetID);
        /// <summary>
        /// Строковое поле для задания названия.
        /// </summary>
        public static readonly GEst.Expression.StepString siaName = new GEst.Expression.StepString(aName);
        /// <summary>
        /// Строковое поле для задания кода. Зарезервированное поле, не используется.
        /// </summary>
        public static readonly GEst.Expression.StepString siaCode = new GEst.Expression.StepString(aCode);
        /// <summary>
        /// Строковое поле для задания кода ОКАТО.
        /// </summary>
        public static readonly GEst.Expression.StepString siaOkato = new GEst.Expression.StepString(aOkato);
        /// <summary>
        /// Строковое поле для задания типа улицы.
        /// </summary>
        public static readonly GEst.Expression.StepString siaStreetType = new GEst.Expression.StepString(aStreetType);
        /// <summary>
        /// Строковое поле для задания индекса.
        /// </summary>
        public static readonly GEst.Expression.StepString siaZIPCode = new GEst.Expression.StepString(aZIPCode);
        /// <summary>
        /// Поле выбора для задания статуса записи.
        /// </summary>
        public static readonly GEst.Expression.StepString sichActualStatus = new GEst.Expression.StepString(chActualStatus);
        /// <summary>
        /// Поле связи подчиненности с полем ссылки на город.
        /// </summary>
        public static readonly GEst.Expression.StepString sipCity = new GEst.Expression.StepString(pCity);
        /// <summary>
        /// Поле связи подчиненности с полем ссылки на район.
        /// </summary>
        public static readonly GEst.Expression.StepString sipDistrict = new GEst.Expression.StepString(pDistrict);
        /// <summary>
        /// Поле связи подчиненности с полем ссылки на пользователя, который создал эту запись.
        /// </summary>
        public static readonly GEst.Expression.StepString sipCreatorUser = new GEst.Expression.StepString(pCreatorUser);
    }
}
