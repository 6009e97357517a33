namespace Medical.Schets
{
    using System;
    using App.MedicalExpertise;
    using Common.Data;
    using Data2;
    using Domain;
    using EntityModels;
    using FieldNames;
    using MedicalBilling;
    using MedicalRequests;
    using Runtime2;
    using Types;
    
    
    /// <summary>
    /// Служебный класс для работы с сущностью "Экземпляр сведений о законченном случае, связанный с данной экспертизой качества медицинской помощи по оплаченному КПН" (IXRARIX.MEDICAL_EXPERTISE_SCHET).
    /// <para>Служит для создания объектов сущности и получения коллекций объектов сущности.</para>
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification="Generated code.")]
    [System.SerializableAttribute()]
    public class MedicalExpertiseSchet : PersistentObjectBase {
        
        /// <summary>
        /// Имя атрибута "MedicalExpertiseSchetID".
        /// </summary>
        public static readonly FieldName SchetIdField;
        
        /// <summary>
        /// Имя атрибута "ItemCount".
        /// </summary>
        public static readonly FieldName ItemCountField;
        
        /// <summary>
        /// Имя атрибута "ActualItemsCount".
        /// </summary>
        public static readonly FieldName ActualItemsCountField;
        
        /// <summary>
        /// Имя атрибута "MedicalExpertise".
        /// </summary>
        public static readonly FieldName ExpertiseField;
        
        /// <summary>
        /// Имя атрибута "Schet".
        /// </summary>
        public static readonly FieldName SchetField;
        
        /// <summary>
        /// Имя атрибута "MedicalRequest".
        /// </summary>
        public static readonly FieldName RequestField;
        
        /// <summary>
        /// Имя атрибута "MedicalExpertiseItems".
        /// </summary>
        public static readonly FieldName ItemsField;
        
        /// <summary>
        /// Имя атрибута "MedicalExpertiseGroups".
        /// </summary>
        public static readonly FieldName GroupsField;
        
        /// <summary>
        /// Every name here must equal the literal used in the matching accessor below, and the two
        /// names passed to MemberAppender in ExtendDescriptor come from this list.
        /// </summary>
        static MedicalExpertiseSchet() {
            SchetIdField = new FieldName("MedicalExpertiseSchetID");
            ItemCountField = new FieldName("ItemCount");
            ActualItemsCountField = new FieldName("ActualItemsCount");
            ExpertiseField = new FieldName("MedicalExpertise");
            SchetField = new FieldName("Schet");
            RequestField = new FieldName("MedicalRequest");
            ItemsField = new FieldName("MedicalExpertiseItems");
            GroupsField = new FieldName("MedicalExpertiseGroups");
        }
        
        /// <summary>
        /// Конструктор.
        /// </summary>
        public MedicalExpertiseSchet() : 
                base("IXRARIX.MEDICAL_EXPERTISE_SCHET") {
        }
        
        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="DataName">Имя набора данных, к которому относится сущность.</param>
        protected MedicalExpertiseSchet(string DataName) : 
                base(DataName) {
        }
        
        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="od">Объект, являющийся владельцем загружаемой сущности.</param>
        /// <param name="apartment">Номер зоны кэширования для загружаемой сущности.</param>
        /// <param name="pkValue">Значение первичного ключа загружаемой сущности.</param>
        protected MedicalExpertiseSchet(ObjectDefinition od, Session apartment, object pkValue) : 
                base(od, apartment, pkValue) {
        }
        
        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="info">Объект, инкапсулирующий информацию, необходимую для сериализации/десериализации сущности.</param>
        /// <param name="context">Описание источника и назначения сериализованного потока, указанного в параметре <paramref name="info"/>.</param>
        protected MedicalExpertiseSchet(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : 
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
            // Uses the loading constructor so the new instance keeps the given definition, zone
            // and primary key.
            return new MedicalExpertiseSchet(od, apartment, pkValue);
        }
        
        /// <summary>
        /// Создает для экземпляра дополнительную зону кэширования, содержащую гарантированно разрешенные для чтения атрибуты.
        /// </summary>
        /// <returns>Созданная зона.</returns>
        protected override EntityInstance CreateClone() {
            // The clone gets its own default zone and does not reuse this instance's cached
            // values.
            return new MedicalExpertiseSchet(EntityHelper.CreateDefaultObjectApartment(this));
        }
        
        /// <summary>
        /// Получает значение атрибута сущности "Экземпляр сведений о законченном случае, связанный с данной экспертизой качества медицинской помощи по оплаченному КПН" (IXRARIX.MEDICAL_EXPERTISE_SCHET) "Идентификатор экспертизы по данному экземпляру сведений о законченном случае" (MedicalExpertiseSchetID).
        /// </summary>
        /// <returns>Значение атрибута сущности "Экземпляр сведений о законченном случае, связанный с данной экспертизой качества медицинской помощи по оплаченному КПН" (IXRARIX.MEDICAL_EXPERTISE_SCHET) "Идентификатор экспертизы по данному экземпляру сведений о законченном случае" (MedicalExpertiseSchetID).</returns>
        public IdValue SchetId {
            get {
                return ((IdValue)(FieldAccessor.GetField(EntityAccess.GetFields(this), "MedicalExpertiseSchetID")));
            }
        }
        
        /// <summary>
        /// Получает значение атрибута сущности "Экземпляр сведений о законченном случае, связанный с данной экспертизой качества медицинской помощи по оплаченному КПН" (IXRARIX.MEDICAL_EXPERTISE_SCHET) "Итоговое количество проведенных экспертиз" (ItemCount).
        /// </summary>
        /// <returns>Значение атрибута сущности "Экземпляр сведений о законченном случае, связанный с данной экспертизой качества медицинской помощи по оплаченному КПН" (IXRARIX.MEDICAL_EXPERTISE_SCHET) "Итоговое количество проведенных экспертиз" (ItemCount).</returns>
        public CodeValue ItemCount {
            get {
                // ItemCount has no setter; it starts at 0 from InitializeDefaults and is otherwise
                // changed only by the framework.
                return ((CodeValue)(FieldAccessor.GetField(EntityAccess.GetFields(this), "ItemCount")));
            }
        }
        
        /// <summary>
        /// Получает либо устанавливает значение атрибута сущности "Экземпляр сведений о законченном случае, связанный с данной экспертизой качества медицинской помощи по оплаченному КПН" (IXRARIX.MEDICAL_EXPERTISE_SCHET) "Непосредственно экспертиза качества заказанной медицинской помощи по данному экземпляру сведений о законченном случае" (MedicalExpertise).
        /// </summary>
        /// <returns>Значение атрибута сущности "Экземпляр сведений о законченном случае, связанный с данной экспертизой качества медицинской помощи по оплаченному КПН" (IXRARIX.MEDICAL_EXPERTISE_SCHET) "Непосредственно экспертиза качества заказанной медицинской помощи по данному экземпляру сведений о законченном случае" (MedicalExpertise).</returns>
        public MedicalExpertise2 Expertise {
            get {
                // References are stored as lookups and unwrapped before casting; assigning through
                // the setter goes via ValueWriter so change handling runs.
                return ((MedicalExpertise2)(ValueConverter.ExtractLookupValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "MedicalExpertise"))));
            }
            set {
                ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "MedicalExpertise"), value);
            }
        }
        
        /// <summary>
        /// Получает либо устанавливает значение атрибута сущности "Экземпляр сведений о законченном случае, связанный с данной экспертизой качества медицинской помощи по оплаченному КПН" (IXRARIX.MEDICAL_EXPERTISE_SCHET) "Заголовок счета, связанного с проводимой экспертизой" (Schet).
        /// </summary>
        /// <returns>Значение атрибута сущности "Экземпляр сведений о законченном случае, связанный с данной экспертизой качества медицинской помощи по оплаченному КПН" (IXRARIX.MEDICAL_EXPERTISE_SCHET) "Заголовок счета, связанного с проводимой экспертизой" (Schet).</returns>
        public BillingStatement Schet {
            get {
                return ((BillingStatement)(ValueConverter.ExtractLookupValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "Schet"))));
            }
            set {
                ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "Schet"), value);
            }
        }
        
        /// <summary>
        /// Получает либо устанавливает значение атрибута сущности "Экземпляр сведений о законченном случае, связанный с данной экспертизой качества медицинской помощи по оплаченному КПН" (IXRARIX.MEDICAL_EXPERTISE_SCHET) "Заявка на медицинскую помощь" (MedicalRequest).
        /// </summary>
        /// <returns>Значение атрибута сущности "Экземпляр сведений о законченном случае, связанный с данной экспертизой качества медицинской помощи по оплаченному КПН" (IXRARIX.MEDICAL_EXPERTISE_SCHET) "Заявка на медицинскую помощь" (MedicalRequest).</returns>
        public MedicalRequest Request {
            get {
                return ((MedicalRequest)(ValueConverter.ExtractLookupValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "MedicalRequest"))));
            }
            set {
                ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "MedicalRequest"), value);
            }
        }
        
        /// <summary>
        /// Получает перечень связанных объектов текущей сущности "Экземпляр сведений о законченном случае, связанный с данной экспертизой качества медицинской помощи по оплаченному КПН" (IXRARIX.MEDICAL_EXPERTISE_SCHET). Сущности, находящиеся в перечне, имеют тип "Позиция в экспертизе по случаю КПН" (IXRARIX.MEDICAL_EXPERTISE_ITEM).
        /// </summary>
        /// <returns>Перечень позиций экспертизы.</returns>
        public EntityCollection Items {
            get {
                // Collection of MEDICAL_EXPERTISE_ITEM rows for this record; each item's Schet
                // property points back here.
                return ((EntityCollection)(FieldAccessor.GetField(EntityAccess.GetFields(this), "MedicalExpertiseItems")));
            }
        }
        
        /// <summary>
        /// Получает перечень групп экспертизы, связанных с текущей сущностью "Экземпляр сведений о законченном случае, связанный с данной экспертизой качества медицинской помощи по оплаченному КПН" (IXRARIX.MEDICAL_EXPERTISE_SCHET).
        /// </summary>
        /// <returns>Перечень групп экспертизы.</returns>
        public EntityCollection Groups {
            get {
                return ((EntityCollection)(FieldAccessor.GetField(EntityAccess.GetFields(this), "MedicalExpertiseGroups")));
            }
        }
        
        /// <summary>
        /// Создает объект типа "Экземпляр сведений о законченном случае, связанный с данной экспертизой качества медицинской помощи по оплаченному КПН" с возможностью получения связанного объекта.
        /// </summary>
        /// <param name="isRequired">true, если указанный объект должен быть у текущего пользователя, иначе false.</param>
        /// <param name="defaultContext">Контекст объекта по умолчанию.</param>
        /// <returns>Созданный объект типа "Экземпляр сведений о законченном случае, связанный с данной экспертизой качества медицинской помощи по оплаченному КПН".</returns>
        public static MedicalExpertiseSchet Fetch(bool isRequired = true, Session defaultContext = null) {
            // Null context creates the object in the session default; otherwise it is created
            // within the given session.
            if (defaultContext == null) {
                return ((MedicalExpertiseSchet)(EntityFactory.Create("IXRARIX.MEDICAL_EXPERTISE_SCHET", isRequired)));
            }
            else {
                return ((MedicalExpertiseSchet)(EntityLoader.Create(defaultContext, "IXRARIX.MEDICAL_EXPERTISE_SCHET", isRequired)));
            }
        }
        
        /// <summary>
        /// Загружает указанный экземпляр типа сущности "Экземпляр сведений о законченном случае, связанный с данной экспертизой качества медицинской помощи по оплаченному КПН" (IXRARIX.MEDICAL_EXPERTISE_SCHET).
        /// </summary>
        /// <param name="value">Идентификатор объекта, который необходимо загрузить.</param>
        /// <param name="defaultContext">Контекст объекта по умолчанию. Если задано null, используется контекст по умолчанию сеанса.</param>
        /// <returns>Загруженный экземпляр типа сущности "Экземпляр сведений о законченном случае, связанный с данной экспертизой качества медицинской помощи по оплаченному КПН" (IXRARIX.MEDICAL_EXPERTISE_SCHET).</returns>
        public static MedicalExpertiseSchet FetchByKey(object value, Session defaultContext = null) {
            // Null context loads through EntityCreator; a supplied session loads through
            // EntityFinder in that session.
            if (defaultContext == null) {
                return ((MedicalExpertiseSchet)(EntityCreator.Load("IXRARIX.MEDICAL_EXPERTISE_SCHET", value)));
            }
            else {
                return ((MedicalExpertiseSchet)(EntityFinder.Load(defaultContext, "IXRARIX.MEDICAL_EXPERTISE_SCHET", value)));
            }
        }
        
        /// <summary>
        /// Вызывается сразу же после создания объекта.
        /// </summary>
        protected override void InitializeDefaults() {
            // The identifier is generated before anything else, so the object has a key as soon as
            // it exists, even before saving.
            IdGenerator.GenerateId(this);
            // Sets ItemCount to 0, so a new record reads zero rather than empty when it has no
            // items yet.
            FieldValues.SetValue(ItemCountAccess.GetItemCountField(this), 0);
        }
        
        /// <summary>
        /// Формирует описание объекта для указанного контекста проверки. Для проверки атрибутов добавляет атрибуты "MedicalExpertise" и "Schet".
        /// </summary>
        /// <param name="context">Контекст проверки.</param>
        /// <returns>Сформированное описание.</returns>
        public override ValidationResult ExtendDescriptor(Validation.ValidationContext context) {
            // The base result is built first, then extended; returning it unchanged for other
            // contexts keeps their validation as the base defines it.
            ValidationResult result = QueryBuilder.CreateResult(this, context);
            // Only the descriptor validation context gets the extra members; the type test means
            // subclasses of that context also qualify.
            if (context is Validation.Descriptors.ValidationContext) {
                // Adds MedicalExpertise and Schet to the attributes being validated, so these two
                // references are checked whenever the descriptor validation runs.
                MemberAppender.Append(result, ExpertiseField);
                MemberAppender.Append(result, SchetField);
            }
            return result;
        }
    }
}
