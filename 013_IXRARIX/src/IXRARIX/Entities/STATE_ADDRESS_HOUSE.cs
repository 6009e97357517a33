using System;

namespace IXRARIX.Entities
{
    /// <summary>
    /// Домовладение адреса кадастрового участка.
    /// </summary>
    [Serializable]
    public class STATE_ADDRESS_HOUSE : IESDataObject
    {
        /// <summary>
        /// Поле первичного ключа(суррогатного). GUID ключ, не задавать для него первичного значения.
        /// </summary>
        public const string aStateAddressHouseID = "StateAddressHouseID";
        /// <summary>
        /// Строковое поле для задания номера дома.
        /// </summary>
        public const string aHouse = "House";
        /// <summary>
        /// Строковое поле для задания номера корпуса.
        /// </summary>
        public const string aBlock = "Block";
        /// <summary>
        /// Строковое поле для задания квартиры.
        /// </summary>
        public const string aFlat = "Flat";
        /// <summary>
        /// Флаг, содержит ли адрес информацию о квартире в этом доме?
        /// </summary>
        public const string aContainsHouse = "ContainsHouse";
        /// <summary>
        /// Поле связи подчиненности с полем ссылки на адрес участка.
        /// </summary>
        public const string pStateAddress = "StateAddress";
        /// <summary>
        /// Флаг, содержит ли адрес информацию о квартире в этом доме? (расчетное).
        /// </summary>
        public const string aCalcContainsHouse = "CalcContainsHouse";
        /// <summary>
        /// Описание объекта.
        /// </summary>
        public const string ObjectDescription = "Информация о доме адреса участка";
        /// <summary>
        /// Сущность.
        /// </summary>
        public const string _Entity = "IES.STATE_ADDRESS_HOUSE";
        /// <summary>
        /// Инициализация объекта.
        /// </summary>
        public STATE_ADDRESS_HOUSE()
            : base(_Entity)
        {
        }

        /// <summary>
        /// Инициализация объекта.
        /// </summary>
        protected STATE_ADDRESS_HOUSE(string DataName)
            : base(DataName)
        {
        }

        /// <summary>
        /// Инициализация объекта.
        /// </summary>
        protected STATE_ADDRESS_HOUSE(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue)
            : base(od, apartment, pkValue)
        {
        }

        /// <summary>
        /// Инициализация объекта.
        /// </summary>
        protected STATE_ADDRESS_HOUSE(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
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
            // Lets the base class create a STATE_ADDRESS_HOUSE with the given description,
            // apartment and key, so objects it builds come back with this type.
            return new STATE_ADDRESS_HOUSE(od, apartment, pkValue);
        }

        /// <summary>
        /// Метод, который возвращает новый экземпляр объекта с заданным описанием и идентификатором квартиры.
        /// </summary>
        /// <returns>Новый экземпляр объекта, либо тот, к которому была прикреплена квартира.</returns>
        protected override GEst.Common.BaseObject KernelGetObject()
        {
            // Creates an empty copy under this instance's DataName, so a subclass name carries
            // over to the copy.
            return new STATE_ADDRESS_HOUSE(this.DataName);
        }

        #region Fields
        /// <summary>
        /// Первичный ключ, поэтому работает в качестве указателя на объект в коллекциях.
        /// </summary>
        public GEst.Common.Fields.GuidField StateAddressHouseID
        {
            // Returns the key field object itself and not its value; the name in
            // aStateAddressHouseID must match the object description or the lookup fails.
            get { return (GEst.Common.Fields.GuidField)this.Fields[aStateAddressHouseID]; }
        }
        /// <summary>
        /// Строковое поле для задания номера дома.
        /// </summary>
        public GEst.Common.Fields.StringField House
        {
            // House, Block and Flat are free strings; the matching in STATE_ADDRESS compares such
            // values ordinally, ignoring case but not spaces.
            get { return (GEst.Common.Fields.StringField)this.Fields[aHouse]; }
        }
        /// <summary>
        /// Строковое поле для задания номера корпуса.
        /// </summary>
        public GEst.Common.Fields.StringField Block
        {
            get { return (GEst.Common.Fields.StringField)this.Fields[aBlock]; }
        }
        /// <summary>
        /// Строковое поле для задания квартиры.
        /// </summary>
        public GEst.Common.Fields.StringField Flat
        {
            get { return (GEst.Common.Fields.StringField)this.Fields[aFlat]; }
        }
        /// <summary>
        /// Флаг, содержит ли адрес информацию о квартире в этом доме?
        /// </summary>
        public GEst.Common.Fields.BoolField ContainsHouse
        {
            // Returns the stored flag field. A calculated counterpart is named by
            // aCalcContainsHouse, but there is no property for it here.
            get { return (GEst.Common.Fields.BoolField)this.Fields[aContainsHouse]; }
        }
        /// <summary>
        /// Ссылка на адрес участка.
        /// </summary>
        public STATE_ADDRESS StateAddress
        {
            // The parent address link; the getter casts the stored value to STATE_ADDRESS and
            // gives null when it is unset.
            get { return (STATE_ADDRESS)this.Fields[pStateAddress].Value; }
            set { this.Fields[pStateAddress].Value = value; }
        }
        #endregion

        #region GetInstance

        /// <summary>
        /// Метод, который возвращает экземпляр объекта в новом статусе, либо существующий, сцепленный с экземпляром квартиры.
        /// </summary>
        public static new STATE_ADDRESS_HOUSE GetInstance(bool isNew = true, GEst.Common.Apartment apartment = null)
        {
            // Without an apartment the object comes from the global store, otherwise from that
            // apartment; a house and its address should share one.
            if (apartment is null)
                return (STATE_ADDRESS_HOUSE)GEst.Common.BaseObject.GetInstance(_Entity, isNew);
            else
                return (STATE_ADDRESS_HOUSE)apartment.GetInstance(_Entity, isNew);
        }

        /// <summary>
        /// Метод, который возвращает экземпляр объекта по первичному ключу, сцепленный с экземпляром квартиры.
        /// </summary>
        public static new STATE_ADDRESS_HOUSE GetInstance(object primaryKey, GEst.Common.Apartment apartment = null)
        {
            // Finds an existing object by primary key, in the apartment when one is given or in
            // the global store when it is not.
            if (apartment is null)
                return (STATE_ADDRESS_HOUSE)GEst.Common.BaseObject.GetInstance(_Entity, primaryKey);
            else
                return (STATE_ADDRESS_HOUSE)apartment.GetInstance(_Entity, primaryKey);
        }
        #endregion

        /// <summary>
        /// Поле первичного ключа(суррогатного). GUID ключ, не задавать для него первичного значения.
        /// </summary>
        public static readonly GEst.Expression.StepString siaStateAddressHouseID = new GEst.Expression.StepString(aStateAddressHouseID);
        /// <summary>
        /// Строковое поле для задания номера дома.
        /// </summary>
        public static readonly GEst.Expression.StepString siaHouse = new GEst.Expression.StepString(aHouse);
        /// <summary>
        /// Строковое поле для задания номера корпуса.
        /// </summary>
        public static readonly GEst.Expression.StepString siaBlock = new GEst.Expression.StepString(aBlock);
        /// <summary>
        /// Строковое поле для задания квартиры.
        /// </summary>
        public static readonly GEst.Expression.StepString siaFlat = new GEst.Expression.StepString(aFlat);
        /// <summary>
        /// Флаг, содержит ли адрес информацию о квартире в этом доме?
        /// </summary>
        public static readonly GEst.Expression.StepString siaContainsHouse = new GEst.Expression.StepString(aContainsHouse);
        /// <summary>
        /// Поле связи подчиненности с полем ссылки на адрес участка.
        /// </summary>
        public static readonly GEst.Expression.StepString sipStateAddress = new GEst.Expression.StepString(pStateAddress);
        /// <summary>
        /// Флаг, содержит ли адрес информацию о квартире в этом доме? (расчетное).
        /// </summary>
        public static readonly GEst.Expression.StepString siaCalcContainsHouse = new GEst.Expression.StepString(aCalcContainsHouse);
    }
}
