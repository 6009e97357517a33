namespace Tariffs4 {
    [System.Serializable]
    /// <summary>
    /// <para>Справочник тарифных групп. Тарифные группы используются для определения тарифа случая в зависимости от условий его оказания. В справочнике еще указываются приоритеты тарифных групп.</para>
    /// </summary>
    public partial class TariffGroup : Common.Data.PersistentObjectBase {
        /// <summary>Создаёт экземпляр справочника.</summary>
        public TariffGroup() : base("IXRARIX.TARIFF_GROUP") {
        }

        /// <summary>DataBase constructor for descendant classes.</summary>
        /// <param name="DataName">Name for this DataBase.</param>
        protected TariffGroup(string DataName) : base(DataName) {
        }

        /// <summary>protected constructor from core database</summary>
        /// <param name="od">Объект базы данных</param>
        /// <param name="apartment">Раздел БД</param>
        /// <param name="pkValue">Значение первичного ключа</param>
        protected TariffGroup(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : base(od, apartment, pkValue) {
        }

        /// <summary>Создаёт экземпляр справочника. Используется при десериализации.</summary>
        protected TariffGroup(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) {
        }

        /// <summary>Виртуальный метод создания экземпляра класса записи таблицы базы данных.</summary>
        /// <param name="f">Определение объекта базы данных.</param>
        /// <param name="s">Раздел базы данных.</param>
        /// <param name="ap">Первичный ключ записи таблицы базы данных.</param>
        /// <returns>Возвращает экземпляр справочника для указанной записи таблицы базы данных.</returns>
        protected override EntityModels.EntityInstance CreateWithParams(Data2.ObjectDefinition f, Domain.Session s, object ap) {
            // Called by the base class to materialise a row; descendants override it to return
            // their own type.
            return new TariffGroup(f, s, ap);
        }

        /// <summary>Создаёт новый объект с данными из текущего.</summary>
        /// <returns>Копия данного объекта.</returns>
        protected override EntityModels.EntityInstance CreateClone() {
            // The clone is built from the data name of this instance, not the fixed table name, so
            // copies of descendant classes keep their own data name.
            return new TariffGroup(Runtime2.EntityHelper.GetDataName(this));
        }

        /// <summary>Идентификатор</summary>
        public Types.IdValue GetTariffGroupId() {
            // Each accessor reads the field by its literal name, so these strings must match the
            // names registered in the static constructor and the table definition.
            return (Types.IdValue)(object)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "TariffGroupID");
        }

        /// <summary>Наименование</summary>
        public Values.TextValue GetName() {
            return (Values.TextValue)(object)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Name");
        }

        /// <summary>Приоритет</summary>
        public Codes.CodeValue GetPriority() {
            return (Codes.CodeValue)(object)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Priority");
        }

        /// <summary>Условие применения тарифной группы</summary>
        public Values.TextValue GetCondition() {
            return (Values.TextValue)(object)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Condition");
        }

        /// <summary>Путь к группе ENT из которой пришел счет</summary>
        public Values.TextValue GetEntPath() {
            return (Values.TextValue)(object)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "EntPath");
        }

        /// <summary>Дата изменения</summary>
        public Dates.DateValue GetEditDate() {
            return (Dates.DateValue)(object)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "EditDate");
        }

        /// <summary>Ссылка на тариф, с которым стыкуется группа</summary>
        public Tariff.Agreement.TariffAgreement GetTariffAgreement() {
            return (Tariff.Agreement.TariffAgreement)Runtime2.ValueConverter.GetReference(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "TariffAgreement"));
        }

        /// <summary>Ссылка на тариф, с которым стыкуется группа</summary>
        public void SetTariffAgreement(Tariff.Agreement.TariffAgreement value) {
            Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "TariffAgreement"), value);
        }

        /// <summary>Ссылка на таблицу типов сущности</summary>
        public Collections.EntityCollection GetEntities() {
            return (Collections.EntityCollection)Runtime2.ValueConverter.GetReference(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Entities"));
        }

        /// <summary>Ссылка на таблицу типов сущности</summary>
        public void SetEntities(Collections.EntityCollection value) {
            Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Entities"), value);
        }

        /// <summary>Ссылка на таблицу соответствия тарифа типу сущности</summary>
        public Details.EntityCollection GetAgreementTariffs() {
            // Unlike the two reference fields, the detail table is returned as the field object
            // itself, not through a reference conversion.
            return (Details.EntityCollection)(object)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "AgreementTariffs");
        }

        /// <summary>Создать новый справочник <b>TariffGroup</b>.</summary>
        /// <param name="f">Следует создавать объект в БД</param>
        /// <param name="s">Раздел БД</param>
        /// <returns>Новый экземпляр справочника.</returns>
        public static TariffGroup FindOrCreate(bool f = true, Domain.Session s = null) {
            // With no session the record is created through the global factory; with a session it
            // is bound to that session, so a caller's unit of work only sees records it passed s
            // for.
            if((object)s == null) {
                // The flag f is passed through unchanged and decides whether the record is also
                // created in the database.
                return (TariffGroup)(object)Runtime2.EntityFactory.Create("IXRARIX.TARIFF_GROUP", f);
            }
            return (TariffGroup)(object)Runtime2.EntityLoader.Create(s, "IXRARIX.TARIFF_GROUP", f);
        }

        /// <summary>Создать новый объект справочника <b>Tariffs4.TariffGroup</b>.</summary>
        /// <param name="f">Тип первичного ключа или само значение первичного ключа</param>
        /// <param name="s">Раздел БД</param>
        /// <returns>Новый экземпляр справочника.</returns>
        public static TariffGroup Fetch(object f, Domain.Session s = null) {
            // Lookup follows the same split as FindOrCreate: no session means a global get,
            // otherwise a find within that session.
            if((object)s == null) {
                // f may be either a key type or the key value itself, and is forwarded as given.
                return (TariffGroup)(object)Runtime2.EntityCreator.Get("IXRARIX.TARIFF_GROUP", f);
            }
            return (TariffGroup)(object)Runtime2.EntityFinder.Find(s, "IXRARIX.TARIFF_GROUP", f);
        }

        /// <summary>Загружает значение поля.</summary>
        /// <param name="f">Контекст поля.</param>
        /// <param name="s">Имя поля.</param>
        protected override void LoadField(Contexts.FieldContext f, FieldNames.FieldName s) {
            // Only the "HRPath" field is computed here; any other field's stored value is loaded
            // by the base class unchanged.
            if(Runtime2.NameComparer.AreEqual(Runtime2.TextConverter.ToText(s), "HRPath")) {
                // Both a non-null HRPath value and non-blank text are required, so a null value,
                // an empty string or whitespace all fall through to the empty-string branch rather
                // than being parsed.
                if((object)Runtime2.HrPathValue.GetValue(this) != null && !Runtime2.TextCheck.IsBlank(Runtime2.HrPathText.GetText(this))) {
                    // The HRPath text is formatted and then parsed into a column set; the parse
                    // runs on every load of such a field, so its cost and any parse failure
                    // surface on each read.
                    Columns.ColumnSet ENT = Runtime2.ColumnSetParser.Parse(Runtime2.StringFormatter.Format(Runtime2.HrPathText.GetText(this)));
                    // Only the column belonging to the IXRARIX.SCHET_SLUCH definition is taken
                    // from the parsed set and written into the field context.
                    Runtime2.ValueWriter.SetValue(f, Runtime2.ColumnSetReader.GetValue(ENT, Runtime2.DefinitionLookup.Find("IXRARIX.SCHET_SLUCH")));
                    // Returning here keeps the base loader from overwriting the derived value.
                    return;
                }
                // With no usable HRPath the field is set to an empty string instead of left unset,
                // so readers see a value rather than a missing one.
                Runtime2.ValueWriter.SetValue(f, string.Empty);
                return;
            }
            //not HRPath
            base.LoadField(f, s);
        }

        /// <summary>
        /// Field keys are built once per type; HRPath is registered here even though no accessor
        /// exposes it, because LoadField depends on it.
        /// </summary>
        static TariffGroup() {
            TariffGroupIdKey = new FieldNames.FieldName("TariffGroupID");
            NameKey = new FieldNames.FieldName("Name");
            PriorityKey = new FieldNames.FieldName("Priority");
            ConditionKey = new FieldNames.FieldName("Condition");
            EntPathKey = new FieldNames.FieldName("EntPath");
            EditDateKey = new FieldNames.FieldName("EditDate");
            TariffAgreementKey = new FieldNames.FieldName("TariffAgreement");
            EntitiesKey = new FieldNames.FieldName("Entities");
            AgreementTariffsKey = new FieldNames.FieldName("AgreementTariffs");
            HrPathKey = new FieldNames.FieldName("HRPath");
        }
    }
}
