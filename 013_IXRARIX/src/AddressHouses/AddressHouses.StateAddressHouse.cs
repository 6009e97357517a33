/*
 * Maps one row of the IXRARIX.STATE_ADDRESS_HOUSE table to a persistent entity holding house,
 * block and flat text, a flag value and a reference to its parent StateAddress. Every getter takes
 * the entity's record from Runtime2.EntityAccess, picks a column by its literal name and casts the
 * field it gets back. The single setter writes the StateAddress reference into that column's field
 * object. Create and FromKey choose between session-free and session-bound Runtime2 calls, while
 * NewInstance and CloneInstance let the base class build further objects of this exact type.
 */
namespace AddressHouses
{
    using System;

    // Структура таблицы IXRARIX.STATE_ADDRESS_HOUSE
    /// <summary>
    /// Дом "Государственного" адреса
    /// </summary>
    [Serializable]
    public class StateAddressHouse : Common.Data.PersistentObjectBase
    {
        // Конструктор объекта с параметрами по умолчанию

        public StateAddressHouse() : base("IXRARIX.STATE_ADDRESS_HOUSE") {
        }

        // Конструктор на основе существующего объекта

        protected StateAddressHouse(string DataName) : base(DataName) {
        }

        /// <summary>
        /// Serves NewInstance, so objects the base class builds for a definition, session and
        /// primary key are StateAddressHouse rather than the base type.
        /// </summary>
        protected StateAddressHouse(
            Data2.ObjectDefinition od,
            Domain.Session apartment,
            object pkValue) : base(od, apartment, pkValue) {
        }

        protected StateAddressHouse(System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context) : base(info, context) {
        }

        protected override EntityModels.EntityInstance NewInstance(
            Data2.ObjectDefinition definition,
            Domain.Session session,
            object pkValue) {
            return new StateAddressHouse(definition, session, pkValue);
        }

        protected override EntityModels.EntityInstance CloneInstance()
        {
            // The copy is bound to the data name read from this instance, not to the table
            // literal; only construction happens here, and no field values are copied in this
            // method.
            return new StateAddressHouse(Runtime2.EntityHelper.GetDataName(this));
        }

        /// <summary>
        /// Each FieldName wraps the same column name that the matching accessor passes as a string
        /// literal, so renaming a column means changing both places.
        /// </summary>
        static StateAddressHouse() {
            StateAddressHouseIdField = new FieldNames.FieldName("StateAddressHouseID");
            HouseField = new FieldNames.FieldName("House");
            BlockField = new FieldNames.FieldName("Block");
            FlatField = new FieldNames.FieldName("Flat");
            ContainsHouseField = new FieldNames.FieldName("ContainsHouse");
            StateAddressField = new FieldNames.FieldName("StateAddress");
            CalcContainsHouseField = new FieldNames.FieldName("CalcContainsHouse");
        }

        /// <summary>
        /// Уникальный идентификатор
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName]
        public Types.IdValue StateAddressHouseId() {
            // The cast through object defers the type check to run time; a stored field of another
            // type throws InvalidCastException here rather than failing to compile.
            return (Types.IdValue)(object)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetRecord(this), "StateAddressHouseID");
        }

        /// <summary>
        /// Номер дома
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName]
        public __ne48c0643124cfecc19c98cff.TextValue House() {
            return (__ne48c0643124cfecc19c98cff.TextValue)(object)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetRecord(this), "House");
        }

        /// <summary>
        /// Строение
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName]
        public __ne48c0643124cfecc19c98cff.TextValue Block() {
            return (__ne48c0643124cfecc19c98cff.TextValue)(object)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetRecord(this), "Block");
        }

        /// <summary>
        /// Квартира
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName]
        public __ne48c0643124cfecc19c98cff.TextValue Flat() {
            return (__ne48c0643124cfecc19c98cff.TextValue)(object)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetRecord(this), "Flat");
        }

        /// <summary>
        /// Необходимость поиска только по точному совпадению этого дома
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName]
        public __n3bc8671d28339bdca1440b46.FlagValue ContainsHouse() {
            return (__n3bc8671d28339bdca1440b46.FlagValue)(object)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetRecord(this), "ContainsHouse");
        }

        /// <summary>
        /// "Государственный" адрес
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName]
        public Addressing.StateAddress StateAddress() {
            // Reference columns pass through ValueConverter.ToEntity before the cast, unlike the
            // text and flag columns above, so the caller gets an entity object instead of the raw
            // field.
            return (Addressing.StateAddress)Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetRecord(this), "StateAddress"));
        }
        [global::System.Runtime.CompilerServices.SpecialName]
        public void StateAddress(Addressing.StateAddress value) {
            // This is the only setter in the class: the field object taken from the record is
            // handed to ValueWriter.SetEntity together with the new value.
            Runtime2.ValueWriter.SetEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetRecord(this), "StateAddress"), value);
        }

        // Функция вызывает автоподстановку к объекту IXRARIX.STATE_ADDRESS_HOUSE
        public static StateAddressHouse Create(bool initialize = true, Domain.Session session = null) {
            // A null session sends just the table name to EntityFactory; any given session goes to
            // EntityLoader instead, and initialize is forwarded unchanged in both branches.
            if (session == null) {
                return (StateAddressHouse)Runtime2.EntityFactory.Create("IXRARIX.STATE_ADDRESS_HOUSE", initialize);
            } else {
                return (StateAddressHouse)Runtime2.EntityLoader.Create(session, "IXRARIX.STATE_ADDRESS_HOUSE", initialize);
            }
        }

        // Функция возвращает объект IXRARIX.STATE_ADDRESS_HOUSE по его идентификатору, не отходя от кассы
        public static StateAddressHouse FromKey(object key, Domain.Session session = null) {
            // Same split as Create: without a session the key goes to EntityCreator, with one it
            // goes to EntityFinder together with the session, and the key is passed on unchecked.
            if (session == null) {
                return (StateAddressHouse)Runtime2.EntityCreator.FromKey("IXRARIX.STATE_ADDRESS_HOUSE", key);
            } else {
                return (StateAddressHouse)Runtime2.EntityFinder.FromKey(session, "IXRARIX.STATE_ADDRESS_HOUSE", key);
            }
        }

        /// <summary>
        /// Set only in the static constructor, so callers can use these column names without
        /// creating an instance.
        /// </summary>
        public static readonly FieldNames.FieldName StateAddressHouseIdField;
        public static readonly FieldNames.FieldName HouseField;
        public static readonly FieldNames.FieldName BlockField;
        public static readonly FieldNames.FieldName FlatField;
        public static readonly FieldNames.FieldName ContainsHouseField;
        public static readonly FieldNames.FieldName StateAddressField;
        public static readonly FieldNames.FieldName CalcContainsHouseField;
    }
}
