/*
 * Maps a row of IXRARIX.STATE_ADDRESS to a persistent entity with a text code, references to
 * region, street, city and district, and a collection of house rows, read and written through the
 * same Runtime2 record accessors as the house entity. Beside the accessors, three static filters
 * (MatchesLocation, MatchesStreet and ContainsAnyOf) work only on the strings and lists passed in
 * and never touch entity state. In these filters a null list switches its criterion off, and names
 * are compared case-insensitively under the current culture. Create and FromKey pick session-free
 * or session-bound Runtime2 calls depending on whether a session is given.
 */
namespace Addressing
{
    using System;
    using System.Collections.Generic;

    // Структура таблицы IXRARIX.STATE_ADDRESS
    /// <summary>
    /// Объект "Государственный" адрес
    /// </summary>
    [Serializable]
    public class StateAddress : Common.Data.PersistentObjectBase
    {
        // Конструктор объекта с параметрами по умолчанию

        public StateAddress() : base("IXRARIX.STATE_ADDRESS") {
        }

        // Конструктор на основе существующего объекта

        protected StateAddress(string DataName) : base(DataName) {
        }

        protected StateAddress(
            Data2.ObjectDefinition od,
            Domain.Session apartment,
            object pkValue) : base(od, apartment, pkValue) {
        }

        protected StateAddress(System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context) : base(info, context) {
        }

        protected override EntityModels.EntityInstance NewInstance(
            Data2.ObjectDefinition definition,
            Domain.Session session,
            object pkValue) {
            return new StateAddress(definition, session, pkValue);
        }

        protected override EntityModels.EntityInstance CloneInstance()
        {
            // Builds an empty object bound to this instance's data name; no column values are
            // copied here.
            return new StateAddress(Runtime2.EntityHelper.GetDataName(this));
        }

        /// <summary>
        /// Each FieldName repeats the literal used by the matching accessor, so a renamed column
        /// must change in both places.
        /// </summary>
        static StateAddress() {
            StateAddressIdField = new FieldNames.FieldName("StateAddressID");
            KladrCodeField = new FieldNames.FieldName("KladrCode");
            StateField = new FieldNames.FieldName("State");
            StreetField = new FieldNames.FieldName("Street");
            CityField = new FieldNames.FieldName("City");
            DistrictField = new FieldNames.FieldName("District");
            StateAddressHousesField = new FieldNames.FieldName("StateAddressHouses");
            HousesField = new FieldNames.FieldName("Houses");
        }

        /// <summary>
        /// Уникальный идентификатор
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName]
        public Types.IdValue StateAddressId() {
            return (Types.IdValue)(object)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetRecord(this), "StateAddressID");
        }

        /// <summary>
        /// Код КЛАДР
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName]
        public __ne48c0643124cfecc19c98cff.TextValue KladrCode() {
            return (__ne48c0643124cfecc19c98cff.TextValue)(object)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetRecord(this), "KladrCode");
        }

        /// <summary>
        /// "Государственный" адрес относится к региону
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName]
        public MoStates.MoState State() {
            return (MoStates.MoState)Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetRecord(this), "State"));
        }
        [global::System.Runtime.CompilerServices.SpecialName]
        public void State(MoStates.MoState value) {
            Runtime2.ValueWriter.SetEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetRecord(this), "State"), value);
        }

        /// <summary>
        /// Дома "Государственного" адреса
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName]
        public __nef40760483bc017dbaefce9e.EntityCollection StateAddressHouses() {
            // Returns the collection field object held in the record, cast through object, so a
            // field of another type throws InvalidCastException.
            return (__nef40760483bc017dbaefce9e.EntityCollection)(object)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetRecord(this), "StateAddressHouses");
        }

        /// <summary>
        /// "Государственный" адрес содержит улицу
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName]
        public Streets.Street Street() {
            return (Streets.Street)Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetRecord(this), "Street"));
        }
        [global::System.Runtime.CompilerServices.SpecialName]
        public void Street(Streets.Street value) {
            Runtime2.ValueWriter.SetEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetRecord(this), "Street"), value);
        }

        /// <summary>
        /// "Государственный" адрес содержит город
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName]
        public Cities.City City() {
            return (Cities.City)Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetRecord(this), "City"));
        }
        [global::System.Runtime.CompilerServices.SpecialName]
        public void City(Cities.City value) {
            Runtime2.ValueWriter.SetEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetRecord(this), "City"), value);
        }

        /// <summary>
        /// "Государственный" адрес относится к округу
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName]
        public Districts.District District() {
            return (Districts.District)Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetRecord(this), "District"));
        }
        [global::System.Runtime.CompilerServices.SpecialName]
        public void District(Districts.District value) {
            Runtime2.ValueWriter.SetEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetRecord(this), "District"), value);
        }

        /// <summary>
        /// With no name or no names list, the name is not checked at all: a houses list hands
        /// house, block, houses and blocks to HouseMatcher; otherwise a null blocks list accepts
        /// and a present one needs ContainsAny on the block. With a name, some item of names must
        /// equal it before the house or block check applies.
        /// </summary>
        public static bool MatchesLocation(string name, string house, string block, List<string> names,
            List<string> houses, List<string> blocks) {
            if ((string.IsNullOrEmpty(name) || names == null)) {
                if (houses != null) {
                    return Runtime2.HouseMatcher.Matches(house, block, houses, blocks);
                } else {
                    return blocks == null || Runtime2.ValueMatcher.ContainsAny(block, blocks);
                }
            }
            // An empty names list with a non-empty name never enters the loop and gives false.
            // Example: name "Lenina", names ["lenina"], houses and blocks null gives true on the
            // first item; names ["Mira"] gives false.
            foreach (string item in names) {
                if (houses == null && blocks == null) {
                    if (string.Compare(item, name, System.StringComparison.CurrentCultureIgnoreCase) == 0) {
                        return true;
                    } else {
                        continue;
                    }
                }
                // Reached only when houses or blocks is set, so after a name match either
                // HouseMatcher or the blocks check decides; a failed check moves on, which can
                // still succeed only if a later item also equals the name.
                if (string.Compare(item, name, System.StringComparison.CurrentCultureIgnoreCase) == 0) {
                    if (houses != null) {
                        if (Runtime2.HouseMatcher.Matches(house, block, houses, blocks)) {
                            return true;
                        } else {
                            continue;
                        }
                    } else if (blocks != null && Runtime2.ValueMatcher.ContainsAny(block, blocks))
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Same shape as MatchesLocation with one value list in place of houses and blocks.
        /// Example: empty name, value "12", values ["12"] gives ContainsAny("12", ["12"]); name
        /// "Tverskaya", names ["TVERSKAYA"], values null gives true on the name alone.
        /// </summary>
        public static bool MatchesStreet(string name, string value, List<string> names, List<string> values) {
            if ((string.IsNullOrEmpty(name) || names == null)) {
                return values == null ? true : Runtime2.ValueMatcher.ContainsAny(value, values);
            }
            foreach (string item in names) {
                if (values == null) {
                    if (string.Compare(item, name, System.StringComparison.CurrentCultureIgnoreCase) == 0) {
                        return true;
                    } else {
                        continue;
                    }
                }
                // Here values is set, so a single item must match the name and the value must also
                // be found; if no item equals the name, the loop ends in false.
                if ((string.Compare(item, name, System.StringComparison.CurrentCultureIgnoreCase) == 0) && values != null && Runtime2.ValueMatcher.ContainsAny(value, values))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// A null or empty value, or a null list, returns true before any comparison. Otherwise the
        /// result is true once an item equals the value ignoring case under the current culture, so
        /// a non-empty value against an empty list gives false. Example: value "b", values
        /// ["A","B"] gives true on the second item. A null item compares as less than any value and
        /// never matches.
        /// </summary>
        public static bool ContainsAnyOf(string value, List<string> values) {
            if ((string.IsNullOrEmpty(value) || values == null)) {
                return true;
            }
            foreach (string item in values) {
                if (string.Compare(item, value, System.StringComparison.CurrentCultureIgnoreCase) == 0) {
                    return true;
                }
            }
            return false;
        }

        // Функция вызывает автоподстановку к объекту IXRARIX.STATE_ADDRESS
        public static StateAddress Create(bool initialize = true, Domain.Session session = null) {
            // A null session sends only the table name to EntityFactory; a given session goes to
            // EntityLoader, with initialize forwarded in both cases.
            if (session == null) {
                return (StateAddress)Runtime2.EntityFactory.Create("IXRARIX.STATE_ADDRESS", initialize);
            } else {
                return (StateAddress)Runtime2.EntityLoader.Create(session, "IXRARIX.STATE_ADDRESS", initialize);
            }
        }

        // Функция возвращает объект IXRARIX.STATE_ADDRESS по его идентификатору, не отходя от кассы
        public static StateAddress FromKey(object key, Domain.Session session = null) {
            // Without a session the key goes to EntityCreator, with one to EntityFinder together
            // with the session; the key is passed through unchecked.
            if (session == null) {
                return (StateAddress)Runtime2.EntityCreator.FromKey("IXRARIX.STATE_ADDRESS", key);
            } else {
                return (StateAddress)Runtime2.EntityFinder.FromKey(session, "IXRARIX.STATE_ADDRESS", key);
            }
        }

        /// <summary>
        /// Readonly and set once by the static constructor, so these column names are available
        /// without an instance.
        /// </summary>
        public static readonly FieldNames.FieldName StateAddressIdField;
        public static readonly FieldNames.FieldName KladrCodeField;
        public static readonly FieldNames.FieldName StateField;
        public static readonly FieldNames.FieldName StreetField;
        public static readonly FieldNames.FieldName CityField;
        public static readonly FieldNames.FieldName DistrictField;
        public static readonly FieldNames.FieldName StateAddressHousesField;
        public static readonly FieldNames.FieldName HousesField;
    }
}
