/*
 * Maps a row of IXRARIX.STREET to a persistent entity with text columns for name, codes, type and
 * ZIP code, a code-valued status, and references to a city, a district and the creating user.
 * Getters fetch the record from Runtime2.EntityAccess, look up a column by its literal name and
 * cast the field. Reference columns are first converted to entities and also have setters that
 * write through ValueWriter.SetEntity. Create and FromKey choose between session-free and
 * session-bound Runtime2 calls, and NewInstance and CloneInstance make the base class produce
 * Street objects.
 */
namespace Streets
{
    using System;

    // Структура таблицы IXRARIX.STREET
    /// <summary>
    /// Улица
    /// </summary>
    [Serializable]
    public class Street : Common.Data.PersistentObjectBase
    {
        // Конструктор объекта с параметрами по умолчанию

        public Street() : base("IXRARIX.STREET") {
        }

        // Конструктор на основе существующего объекта

        protected Street(string DataName) : base(DataName) {
        }

        /// <summary>
        /// Serves NewInstance, so objects the base class builds for a definition, session and
        /// primary key come out as Street.
        /// </summary>
        protected Street(
            Data2.ObjectDefinition od,
            Domain.Session apartment,
            object pkValue) : base(od, apartment, pkValue) {
        }

        /// <summary>
        /// Deserialization of this Serializable class goes straight to the base class; Street
        /// declares no instance fields of its own to restore.
        /// </summary>
        protected Street(System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context) : base(info, context) {
        }

        protected override EntityModels.EntityInstance NewInstance(
            Data2.ObjectDefinition definition,
            Domain.Session session,
            object pkValue) {
            // Returning Street here is what lets callers cast base-class-built instances back to
            // this type.
            return new Street(definition, session, pkValue);
        }

        protected override EntityModels.EntityInstance CloneInstance()
        {
            // The clone keeps this instance's data name rather than the fixed table literal; no
            // field values are copied in this method.
            return new Street(Runtime2.EntityHelper.GetDataName(this));
        }

        /// <summary>
        /// Each name here repeats the literal passed by the matching accessor; note that the ZIP
        /// code column is spelled "ZIPCode", so a renamed column must change in both places.
        /// </summary>
        static Street() {
            StreetIdField = new FieldNames.FieldName("StreetID");
            NameField = new FieldNames.FieldName("Name");
            CodeField = new FieldNames.FieldName("Code");
            OkatoField = new FieldNames.FieldName("Okato");
            StreetTypeField = new FieldNames.FieldName("StreetType");
            ZipCodeField = new FieldNames.FieldName("ZIPCode");
            ActualStatusField = new FieldNames.FieldName("ActualStatus");
            CityField = new FieldNames.FieldName("City");
            DistrictField = new FieldNames.FieldName("District");
            CreatorUserField = new FieldNames.FieldName("CreatorUser");
        }

        /// <summary>
        /// Уникальный идентификатор
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName]
        public Types.IdValue StreetId() {
            // The cast through object is checked only at run time; a stored field of another type
            // throws InvalidCastException.
            return (Types.IdValue)(object)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetRecord(this), "StreetID");
        }

        /// <summary>
        /// Наименование
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName]
        public __ne48c0643124cfecc19c98cff.TextValue Name() {
            return (__ne48c0643124cfecc19c98cff.TextValue)(object)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetRecord(this), "Name");
        }

        /// <summary>
        /// Код
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName]
        public __ne48c0643124cfecc19c98cff.TextValue Code() {
            return (__ne48c0643124cfecc19c98cff.TextValue)(object)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetRecord(this), "Code");
        }

        /// <summary>
        /// Код ОКАТО
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName]
        public __ne48c0643124cfecc19c98cff.TextValue Okato() {
            return (__ne48c0643124cfecc19c98cff.TextValue)(object)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetRecord(this), "Okato");
        }

        /// <summary>
        /// Cокращение типа наименования улицы (СОКР)
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName]
        public __ne48c0643124cfecc19c98cff.TextValue StreetType() {
            return (__ne48c0643124cfecc19c98cff.TextValue)(object)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetRecord(this), "StreetType");
        }

        /// <summary>
        /// Код ZIP
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName]
        public __ne48c0643124cfecc19c98cff.TextValue ZipCode() {
            return (__ne48c0643124cfecc19c98cff.TextValue)(object)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetRecord(this), "ZIPCode");
        }

        /// <summary>
        /// Статус актуальности
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName]
        public d750f4b30bed4173934c2a4d543d0eb1.CodeValue ActualStatus() {
            // Unlike the text columns above, the status field is cast to CodeValue, so callers get
            // a code value rather than text.
            return (d750f4b30bed4173934c2a4d543d0eb1.CodeValue)(object)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetRecord(this), "ActualStatus");
        }

        /// <summary>
        /// "Государственный" адрес улицы содержит город
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName]
        public Cities.City City() {
            // Reference columns pass through ValueConverter.ToEntity before the cast, so the
            // caller gets a City entity instead of the raw field.
            return (Cities.City)Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetRecord(this), "City"));
        }
        [global::System.Runtime.CompilerServices.SpecialName]
        public void City(Cities.City value) {
            // Writes by handing the record's field object and the new City to
            // ValueWriter.SetEntity; District and CreatorUser below follow the same pattern.
            Runtime2.ValueWriter.SetEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetRecord(this), "City"), value);
        }

        /// <summary>
        /// "Государственный" адрес улицы относится к округу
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
        /// Создал
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName]
        public Accounts.User CreatorUser() {
            // The creating user is read like the other references: the field is converted to an
            // entity, then cast to Accounts.User.
            return (Accounts.User)Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetRecord(this), "CreatorUser"));
        }
        [global::System.Runtime.CompilerServices.SpecialName]
        public void CreatorUser(Accounts.User value) {
            Runtime2.ValueWriter.SetEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetRecord(this), "CreatorUser"), value);
        }

        // Функция вызывает автоподстановку к объекту IXRARIX.STREET
        public static Street Create(bool initialize = true, Domain.Session session = null) {
            // A null session sends only the table name to EntityFactory; a given session goes to
            // EntityLoader, and initialize is forwarded in both branches.
            if (session == null) {
                return (Street)Runtime2.EntityFactory.Create("IXRARIX.STREET", initialize);
            } else {
                return (Street)Runtime2.EntityLoader.Create(session, "IXRARIX.STREET", initialize);
            }
        }

        // Функция возвращает объект IXRARIX.STREET по его идентификатору, не отходя от кассы
        public static Street FromKey(object key, Domain.Session session = null) {
            // Without a session the key goes to EntityCreator, with one to EntityFinder along with
            // the session; the key is not checked before the call.
            if (session == null) {
                return (Street)Runtime2.EntityCreator.FromKey("IXRARIX.STREET", key);
            } else {
                return (Street)Runtime2.EntityFinder.FromKey(session, "IXRARIX.STREET", key);
            }
        }

        /// <summary>
        /// Readonly and set once by the static constructor before first use of the class, so
        /// callers can use these column names without an instance.
        /// </summary>
        public static readonly FieldNames.FieldName StreetIdField;
        public static readonly FieldNames.FieldName NameField;
        public static readonly FieldNames.FieldName CodeField;
        public static readonly FieldNames.FieldName OkatoField;
        public static readonly FieldNames.FieldName StreetTypeField;
        public static readonly FieldNames.FieldName ZipCodeField;
        public static readonly FieldNames.FieldName ActualStatusField;
        public static readonly FieldNames.FieldName CityField;
        public static readonly FieldNames.FieldName DistrictField;
        public static readonly FieldNames.FieldName CreatorUserField;
    }
}
