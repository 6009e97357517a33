namespace Medical.Expertise
{
    using System;
    using Common.Data;
    using Data2;
    using Domain;
    using EntityModels;
    using FieldNames;
    using Medical.Billing;
    using Medical.Schets;
    using MedicalExpertise;
    using MedicalExpertiseErrorModel;
    using Runtime2;
    using Types;
    
    
    /// <summary>
    /// Служебный класс для работы с сущностью "Позиция в экспертизе по случаю КПН" (IXRARIX.MEDICAL_EXPERTISE_ITEM).
    /// <para>Служит для создания объектов сущности и получения коллекций объектов сущности.</para>
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification="Generated code.")]
    [System.SerializableAttribute()]
    public class MedicalExpertiseItem : PersistentObjectBase {
        
        /// <summary>
        /// Имя атрибута "MedicalExpertiseItemID".
        /// </summary>
        public static readonly FieldName ItemIdField;
        
        /// <summary>
        /// Имя атрибута "MedicalExpertiseSchet".
        /// </summary>
        public static readonly FieldName SchetField;
        
        /// <summary>
        /// Имя атрибута "SchetSluchAccomplished".
        /// </summary>
        public static readonly FieldName SchetSluchField;
        
        /// <summary>
        /// Имя атрибута "MedicalExpertiseSchetSluchAccomplished".
        /// </summary>
        public static readonly FieldName SchetSluchAccomplishedLinkField;
        
        /// <summary>
        /// Имя атрибута "MedicalExpertiseErrors".
        /// </summary>
        public static readonly FieldName ErrorsField;
        
        /// <summary>
        /// Имя флага "IsTaking".
        /// </summary>
        public static readonly FieldName IsTakingField;
        
        /// <summary>
        /// Each field name below must match, character for character, the string literal its
        /// property accessor passes to FieldAccessor.GetField; renaming one side without the other
        /// makes the static name and the accessor address different attributes.
        /// </summary>
        static MedicalExpertiseItem() {
            ItemIdField = new FieldName("MedicalExpertiseItemID");
            SchetField = new FieldName("MedicalExpertiseSchet");
            SchetSluchField = new FieldName("SchetSluchAccomplished");
            SchetSluchAccomplishedLinkField = new FieldName("MedicalExpertiseSchetSluchAccomplished");
            ErrorsField = new FieldName("MedicalExpertiseErrors");
            IsTakingField = new FieldName("IsTaking");
        }
        
        /// <summary>
        /// Конструктор.
        /// </summary>
        public MedicalExpertiseItem() : 
                base("IXRARIX.MEDICAL_EXPERTISE_ITEM") {
        }
        
        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="DataName">Имя набора данных, к которому относится сущность.</param>
        protected MedicalExpertiseItem(string DataName) : 
                base(DataName) {
        }
        
        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="od">Объект, являющийся владельцем загружаемой сущности.</param>
        /// <param name="apartment">Номер зоны кэширования для загружаемой сущности.</param>
        /// <param name="pkValue">Значение первичного ключа загружаемой сущности.</param>
        protected MedicalExpertiseItem(ObjectDefinition od, Session apartment, object pkValue) : 
                base(od, apartment, pkValue) {
        }
        
        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="info">Объект, инкапсулирующий информацию, необходимую для сериализации/десериализации сущности.</param>
        /// <param name="context">Описание источника и назначения сериализованного потока, указанного в параметре <paramref name="info"/>.</param>
        protected MedicalExpertiseItem(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : 
                base(info, context) {
        }
        
        /// <summary>
        /// Создает экземпляр той же сущности с другим значением первичного ключа.
        /// </summary>
        /// <param name="od">Владелец первичного ключа.</param>
        /// <param name="apartment">Зона кэширования, в которой располагается основная информация об экземпляре.</param>
        /// <param name="pkValue">Значение первичного ключа.</param>
        /// <returns>Созданный экземпляр сущности.</returns>
        protected override EntityInstance CreateInstance(ObjectDefinition od, Session apartment, object pkValue) {
            // Builds the instance through the loading constructor so it shares the definition,
            // cache zone and key passed in; constructing with the parameterless constructor would
            // bind it to a fresh data set instead.
            return new MedicalExpertiseItem(od, apartment, pkValue);
        }
        
        /// <summary>
        /// Создает для экземпляра дополнительную зону кэширования, содержащую гарантированно разрешенные для чтения атрибуты.
        /// </summary>
        /// <returns>Созданная зона.</returns>
        protected override EntityInstance CreateClone() {
            // The clone is built from a new default zone rather than from this instance, so it
            // starts without any values cached in this instance's zone.
            return new MedicalExpertiseItem(EntityHelper.CreateDefaultObjectApartment(this));
        }
        
        /// <summary>
        /// Получает значение атрибута сущности "Позиция в экспертизе по случаю КПН" (IXRARIX.MEDICAL_EXPERTISE_ITEM) "Идентификатор позиции в экспертизе по случаю КПН" (MedicalExpertiseItemID).
        /// </summary>
        /// <returns>Значение атрибута сущности "Позиция в экспертизе по случаю КПН" (IXRARIX.MEDICAL_EXPERTISE_ITEM) "Идентификатор позиции в экспертизе по случаю КПН" (MedicalExpertiseItemID).</returns>
        public IdValue ItemId {
            get {
                // The identifier is read-only here; there is no setter, so the key can only be
                // assigned by the persistence layer.
                return ((IdValue)(FieldAccessor.GetField(EntityAccess.GetFields(this), "MedicalExpertiseItemID")));
            }
        }
        
        /// <summary>
        /// Получает либо устанавливает значение атрибута сущности "Позиция в экспертизе по случаю КПН" (IXRARIX.MEDICAL_EXPERTISE_ITEM) "Экземпляр сведений о законченном случае, связанный с данной экспертизой качества медицинской помощи по оплаченному КПН" (MedicalExpertiseSchet).
        /// </summary>
        /// <returns>Значение атрибута сущности "Позиция в экспертизе по случаю КПН" (IXRARIX.MEDICAL_EXPERTISE_ITEM) "Экземпляр сведений о законченном случае, связанный с данной экспертизой качества медицинской помощи по оплаченному КПН" (MedicalExpertiseSchet).</returns>
        public MedicalExpertiseSchet Schet {
            get {
                // The stored value is a lookup wrapper, so ExtractLookupValue unwraps it before
                // the cast; casting the raw field would fail.
                return ((MedicalExpertiseSchet)(ValueConverter.ExtractLookupValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "MedicalExpertiseSchet"))));
            }
            set {
                // Writes through ValueWriter so the framework sees the change, which in turn can
                // trigger ConfigureFlags.
                ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "MedicalExpertiseSchet"), value);
            }
        }
        
        /// <summary>
        /// Получает либо устанавливает значение атрибута сущности "Позиция в экспертизе по случаю КПН" (IXRARIX.MEDICAL_EXPERTISE_ITEM) "Запись о законченном случае, которая была обработана в ходе медэкспертизы" (SchetSluchAccomplished).
        /// </summary>
        /// <returns>Значение атрибута сущности "Позиция в экспертизе по случаю КПН" (IXRARIX.MEDICAL_EXPERTISE_ITEM) "Запись о законченном случае, которая была обработана в ходе медэкспертизы" (SchetSluchAccomplished).</returns>
        public AccomplishedCaseInvoice SchetSluch {
            get {
                return ((AccomplishedCaseInvoice)(ValueConverter.ExtractLookupValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "SchetSluchAccomplished"))));
            }
            set {
                ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "SchetSluchAccomplished"), value);
            }
        }
        
        /// <summary>
        /// Получает либо устанавливает значение атрибута сущности "Позиция в экспертизе по случаю КПН" (IXRARIX.MEDICAL_EXPERTISE_ITEM) "экземпляр сведений о законченном случае МЭК" (MedicalExpertiseSchetSluchAccomplished).
        /// </summary>
        /// <returns>Значение атрибута сущности "Позиция в экспертизе по случаю КПН" (IXRARIX.MEDICAL_EXPERTISE_ITEM) "экземпляр сведений о законченном случае МЭК" (MedicalExpertiseSchetSluchAccomplished).</returns>
        public MedicalExpertiseSchetSluchAccomplished SchetSluchAccomplishedLink {
            get {
                // Same lookup unwrapping as the other reference properties; the stored field is
                // not the entity itself.
                return ((MedicalExpertiseSchetSluchAccomplished)(ValueConverter.ExtractLookupValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "MedicalExpertiseSchetSluchAccomplished"))));
            }
            set {
                ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "MedicalExpertiseSchetSluchAccomplished"), value);
            }
        }
        
        /// <summary>
        /// Получает значение атрибута сущности "Позиция в экспертизе по случаю КПН" (IXRARIX.MEDICAL_EXPERTISE_ITEM) "Перечень выявленных ошибок в данной позиции" (MedicalExpertiseErrors).
        /// </summary>
        /// <returns>Значение атрибута сущности "Позиция в экспертизе по случаю КПН" (IXRARIX.MEDICAL_EXPERTISE_ITEM) "Перечень выявленных ошибок в данной позиции" (MedicalExpertiseErrors).</returns>
        public EntityCollection Errors {
            get {
                // Returns the live relation collection, which is the same set ProcessTaking walks
                // to compute the IsTaking flag.
                return ((EntityCollection)(FieldAccessor.GetField(EntityAccess.GetFields(this), "MedicalExpertiseErrors")));
            }
        }
        
        /// <summary>
        /// Создает объект типа "Позиция в экспертизе по случаю КПН" с возможностью получения связанного объекта.
        /// </summary>
        /// <param name="isRequired">true, если указанный объект должен быть у текущего пользователя, иначе false.</param>
        /// <param name="defaultContext">Контекст объекта по умолчанию.</param>
        /// <returns>Созданный объект типа "Позиция в экспертизе по случаю КПН".</returns>
        public static MedicalExpertiseItem Fetch(bool isRequired = true, Session defaultContext = null) {
            // A null context means the session default is used; a given context makes the object
            // belong to that session instead.
            if (defaultContext == null) {
                return ((MedicalExpertiseItem)(EntityFactory.Create("IXRARIX.MEDICAL_EXPERTISE_ITEM", isRequired)));
            }
            else {
                return ((MedicalExpertiseItem)(EntityLoader.Create(defaultContext, "IXRARIX.MEDICAL_EXPERTISE_ITEM", isRequired)));
            }
        }
        
        /// <summary>
        /// Загружает указанный экземпляр типа сущности "Позиция в экспертизе по случаю КПН" (IXRARIX.MEDICAL_EXPERTISE_ITEM).
        /// </summary>
        /// <param name="value">Идентификатор объекта, который необходимо загрузить.</param>
        /// <param name="defaultContext">Контекст объекта по умолчанию. Если задано null, используется контекст по умолчанию сеанса.</param>
        /// <returns>Загруженный экземпляр типа сущности "Позиция в экспертизе по случаю КПН" (IXRARIX.MEDICAL_EXPERTISE_ITEM).</returns>
        public static MedicalExpertiseItem FetchByKey(object value, Session defaultContext = null) {
            // Same split as Fetch: without a context the entity is loaded via EntityCreator, with
            // one it is looked up inside that session.
            if (defaultContext == null) {
                return ((MedicalExpertiseItem)(EntityCreator.Load("IXRARIX.MEDICAL_EXPERTISE_ITEM", value)));
            }
            else {
                return ((MedicalExpertiseItem)(EntityFinder.Load(defaultContext, "IXRARIX.MEDICAL_EXPERTISE_ITEM", value)));
            }
        }
        
        /// <summary>
        /// Вычисляет значение атрибута объекта. Флаг "IsTaking" принимает значение true, если в позиции есть хотя бы одна отмеченная ошибка.
        /// </summary>
        /// <param name="context">Контекст вычисляемого атрибута.</param>
        /// <param name="fieldName">Имя атрибута.</param>
        protected override void ProcessTaking(FieldContext context, FieldName fieldName) {
            // Only IsTaking is computed here; every other calculated field falls through to the
            // generic processor below.
            if (NameComparer.AreEqual(FieldInfoAccess.GetName(FieldContextAccess.GetField(context)), "IsTaking")) {
                // Starts at false so an item with no errors, or with only unmarked errors, ends up
                // not flagged.
                ValueWriter.SetValue(context, false);
                System.Collections.Generic.IEnumerator<EntityInstance> entities = CollectionEnumeration.GetEnumerator(RelationAccess.GetErrors(this));
                try {
                    while (entities.MoveNext()) {
                        MedicalExpertiseError error = ((MedicalExpertiseError)(entities.Current));
                        // An empty state is skipped before the boolean test, so an error with no
                        // state set counts as not marked. Example: states (empty, false, true)
                        // give true at the third error; (empty, false) leave false.
                        if (!EmptyChecks.IsEmpty(ErrorStateAccess.GetState(error)) && BooleanChecks.IsTrue(ErrorStateAccess.GetState(error))) {
                            ValueWriter.SetValue(context, true);
                            // Returns on the first marked error; the remaining errors are not
                            // examined, and the finally block still disposes the enumerator.
                            return;
                        }
                    }
                }
                finally {
                    // The null check guards disposal in case the enumerator was never obtained.
                    if ((entities != null)) {
                        entities.Dispose();
                    }
                }
            }
            else {
                // Delegates any other field name so this override does not block the base
                // calculation of those attributes.
                FieldProcessor.ProcessField(this, context, fieldName);
            }
        }
        
        /// <summary>
        /// Заполняет свойства объекта при его изменении.
        /// </summary>
        /// <param name="context">Контекст изменения.</param>
        /// <param name="instance">Измененный экземпляр.</param>
        /// <param name="name">Имя изменения.</param>
        /// <param name="changeInfo">Сведения об изменении.</param>
        public override void ConfigureFlags(ChangeContext context, EntityInstance instance, string name, ChangeInfo changeInfo) {
            // Array properties are filled first, then the unassigned editable and exchangeable
            // properties, so the later steps see the array values already set.
            EntityInitializer.FillArrayProperties(this, context, instance, name, changeInfo);
            FieldRegistry.FillNotAssignedProperties(context, EntityInstance.Editable);
            FieldRegistry.FillNotAssignedProperties(context, EntityInstance.Exchangeable);
        }
    }
}
