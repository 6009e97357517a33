/*
 * Defines the persistent plan-section entity stored under the data name "IXRARIX.PLAN_SECTION". It
 * exposes read-only field wrappers for dates, name, level, alias, classification texts and flags,
 * plus settable links to entity collections. Instances come from the static Create/FromObject
 * factories, which take a session-bound path when a session is given, or from the base class
 * through the CreateWith/CreateEmpty overrides. InitializeFields sets a section flag to true, and
 * ValidateRequired later reads that same flag to decide whether the placeholder error is added.
 * GetQuotedIdentifier turns the section text into a literal quoted by data type, and ConfigureView
 * adds editable registration only in "ViewSettings" mode.
 */
namespace PlanSectionModels {
    using System;
    using System.Runtime.Serialization;
    using GEst.Common;
    
    
    [Serializable()]
    public partial class PlanSection : Common.Data.PersistentObjectBase {
        /// <summary>
        /// Creates an unsaved section bound to the "IXRARIX.PLAN_SECTION" data name; the static
        /// Create and FromObject below use the same name, so renaming it here alone would split the
        /// entity across two names.
        /// </summary>
        public PlanSection() : 
                base("IXRARIX.PLAN_SECTION") {
        }
        /// <summary>
        /// Lets a derived type bind to a data name other than the public constructor's fixed one.
        /// CreateEmpty also uses it to carry over the current instance's name.
        /// </summary>
        protected PlanSection(string DataName) : 
                base(DataName) {
        }
        /// <summary>
        /// Used by CreateWith when the base class builds a section from a definition, a session and
        /// a primary key.
        /// </summary>
        protected PlanSection(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : 
                base(od, apartment, pkValue) {
        }
        /// <summary>
        /// Serialization constructor needed by the [Serializable] contract, so a formatter can
        /// rebuild the instance from SerializationInfo.
        /// </summary>
        protected PlanSection(SerializationInfo info, StreamingContext context) : 
                base(info, context) {
        }
        
        /// <summary>
        /// Factory hook for the base class: returning this type means instances the base builds
        /// from a definition and key are PlanSection rather than the base type.
        /// </summary>
        protected override EntityModels.EntityInstance CreateWith(Data2.ObjectDefinition definition, Domain.Session session, object primaryKey) {
            return new PlanSection(definition, session, primaryKey);
        }
        
        /// <summary>
        /// Takes the data name from this instance instead of the hard-coded one, so an empty copy
        /// of a section created under another name keeps that name.
        /// </summary>
        protected override EntityModels.EntityInstance CreateEmpty() {
            return new PlanSection(Runtime2.EntityHelper.GetDataName(this));
        }
        
        /// <summary>Наименование поля: PlanSectionID</summary>
        public Types.IdValue PlanSectionId {
            get {
                // Plain fields are returned as the field object itself, cast from the field list
                // looked up by its stored name. There is no setter; the property only exposes the
                // stored field object.
                return ((Types.IdValue)((object)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "PlanSectionID"))));
            }
        }
        /// <summary>Наименование поля: DateBegin</summary>
        public DateFields.DateValue DateBegin {
            get {
                return ((DateFields.DateValue)((object)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "DateBegin"))));
            }
        }
        /// <summary>Наименование поля: DateEnd</summary>
        public DateFields.DateValue DateEnd {
            get {
                return ((DateFields.DateValue)((object)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "DateEnd"))));
            }
        }
        /// <summary>Наименование поля: Name</summary>
        public TextFields.TextValue SectionName {
            get {
                return ((TextFields.TextValue)((object)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Name"))));
            }
        }
        /// <summary>Наименование поля: SectionLevel</summary>
        public NumberFields.CodeValue SectionLevel {
            get {
                return ((NumberFields.CodeValue)((object)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "SectionLevel"))));
            }
        }
        /// <summary>Наименование поля: SectionAlias</summary>
        public TextFields.TextValue SectionAlias {
            get {
                return ((TextFields.TextValue)((object)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "SectionAlias"))));
            }
        }
        /// <summary>Наименование поля: ClassificationEntityCondition</summary>
        public TextFields.TextValue ClassificationEntityCondition {
            get {
                return ((TextFields.TextValue)((object)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "ClassificationEntityCondition"))));
            }
        }
        /// <summary>Наименование поля: SluchApplicationCondition</summary>
        public TextFields.TextValue SluchApplicationCondition {
            get {
                return ((TextFields.TextValue)((object)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "SluchApplicationCondition"))));
            }
        }
        /// <summary>Наименование поля: ClassificationAttributes</summary>
        public TextFields.TextValue ClassificationAttributes {
            get {
                return ((TextFields.TextValue)((object)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "ClassificationAttributes"))));
            }
        }
        /// <summary>Наименование поля: IsRequired</summary>
        public FlagFields.FlagValue IsRequired {
            get {
                return ((FlagFields.FlagValue)((object)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "IsRequired"))));
            }
        }
        /// <summary>Наименование поля: PlaceholderValue</summary>
        public TextFields.TextValue PlaceholderValue {
            get {
                return ((TextFields.TextValue)((object)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "PlaceholderValue"))));
            }
        }
        /// <summary>Наименование поля: ClassificationType</summary>
        public ReferenceFields.CodeValue ClassificationType {
            get {
                return ((ReferenceFields.CodeValue)((object)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "ClassificationType"))));
            }
        }
        /// <summary>Наименование поля: Entities</summary>
        public EntityLinks.EntityCollection Entities {
            get {
                // Link fields differ from the plain fields above: the field goes through
                // ValueConverter.GetValue before the cast, and a setter writes back through
                // ValueWriter.
                return ((EntityLinks.EntityCollection)(Runtime2.ValueConverter.GetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Entities"))));
            }

            set {
                // Writes to the same "Entities" field the getter reads. Both look it up by the
                // string literal, so the two literals must change together.
                Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Entities"), value);
            }
        }
        /// <summary>Наименование поля: ClassificationSettingEntity</summary>
        public EntityLinks.EntityCollection ClassificationSettingEntity {
            get {
                return ((EntityLinks.EntityCollection)(Runtime2.ValueConverter.GetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "ClassificationSettingEntity"))));
            }

            set {
                Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "ClassificationSettingEntity"), value);
            }
        }
        /// <summary>Наименование поля: ClassificationSettings</summary>
        public EntitySets.EntityCollection ClassificationSettings {
            get {
                // Unlike Entities and ClassificationSettingEntity, this collection is cast
                // straight from the field object without ValueConverter, and it has no setter.
                return ((EntitySets.EntityCollection)((object)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "ClassificationSettings"))));
            }
        }
        
        protected override void InitializeFields() {
            Runtime2.BaseInitializer.InitializeFields(this);
            // Sets the section flag to true after base initialization. ValidateRequired reads the
            // same flag, so a freshly initialized section skips the placeholder check until that
            // flag becomes false.
            Runtime2.FlagWriter.SetValue(Runtime2.SectionFlagAccess.GetFlag(this), true);
        }
        
        /// <summary>
        /// With no session, EntityFactory builds the entity from the data name alone; with a
        /// session, EntityLoader creates it within that session. isNew is passed through unchanged
        /// on both paths.
        /// </summary>
        new public static PlanSection Create(bool isNew = true, Domain.Session session = null) {
            if (((object)session == null)) {
                return ((PlanSection)((object)(Runtime2.EntityFactory.Create("IXRARIX.PLAN_SECTION", isNew))));
            }
            else {
                return ((PlanSection)((object)(Runtime2.EntityLoader.Create(session, "IXRARIX.PLAN_SECTION", isNew))));
            }
        }
        
        /// <summary>
        /// Converts an arbitrary source object into a section. EntityCreator is used when no
        /// session is given, and EntityFinder is used within the given session otherwise; both use
        /// the constructor's data name.
        /// </summary>
        new public static PlanSection FromObject(object source, Domain.Session session = null) {
            if (((object)session == null)) {
                return ((PlanSection)((object)(Runtime2.EntityCreator.FromObject("IXRARIX.PLAN_SECTION", source))));
            }
            else {
                return ((PlanSection)((object)(Runtime2.EntityFinder.FromObject(session, "IXRARIX.PLAN_SECTION", source))));
            }
        }
        
        protected override Validation.ValidationResult ValidateRequired(ValidationContexts.ValidationContext context) {
            // When the context carries no field set, this returns an empty result without running
            // base validation.
            if (!(Runtime2.ContextCheck.HasValue(context.Fields))) {
                return new Validation.ValidationResult();
            }
            // Base validation runs first, and the placeholder rule below only adds to its result.
            Validation.ValidationResult res = Runtime2.ValidationBase.Validate(this, context);
            // The error is added only when the section flag is false and the section text check
            // passes. For example, a section whose flag is still true from InitializeFields gets
            // no error here.
            if (!(Runtime2.FlagCheck.Evaluate(Runtime2.SectionFlagAccess.GetFlag(this)))) {
                if (Runtime2.TextCheck.Evaluate(Runtime2.SectionTextAccess.GetText(this))) {
                    // Attaches the error, which means "Required field", to
                    // PlaceholderValueProperty so it is reported against that field name.
                    Runtime2.ValidationWriter.AddError(res, this, PlaceholderValueProperty, "Обязательное поле");
                }
            }
            return res;
        }
        
        public string GetQuotedIdentifier(DataType dataType) {
            // Formats the section text first; every branch below returns or quotes this formatted
            // string.
            string s = Runtime2.StringFormatter.Format(Runtime2.SectionTextAccess.GetText(this));
            switch (dataType) {
                case DataType.String:
                case DataType.Guid:
                    // Wraps the value in single quotes and doubles each embedded quote, so ab'c
                    // becomes 'ab''c'. Guid gets the same treatment as String. A null value skips
                    // Replace and is passed to Concat as null.
                    s = Runtime2.StringJoiner.Concat("\'", (s == null ? s : s.Replace("\'", "\'\'")), "\'");
                    return s;
                case DataType.Integer:
                case DataType.Long:
                    // Numeric types are returned unquoted, exactly as formatted.
                    return s;
                default:
                    // Any other DataType throws; the message means "reference identifier not
                    // supported".
                    throw new System.NotImplementedException("Идентификатор справочника не поддерживается");
            }
        }
        
        public override void ConfigureView(Views.ChangeContext context, EntityModels.EntityInstance instance, string mode, Changes.ChangeInfo changes) {
            // Base view configuration always runs, and the registration below is added on top of
            // it.
            Runtime2.EntityInitializer.ConfigureView(this, context, instance, mode, changes);
            // Only "ViewSettings" mode registers the editable state; every other mode keeps
            // whatever the base call set up.
            if (Runtime2.StringCompare.Equal(mode, "ViewSettings")) {
                Runtime2.FieldRegistry.Register(context, EntityModels.EntityInstance.Editable);
            }
        }
        
        /// <summary>
        /// Builds one FieldName per stored field, once per type. Keep each string in step with the
        /// literal used by its accessor, because both address the same stored field.
        /// </summary>
        static PlanSection() {
            PlanSectionIdProperty = new FieldNames.FieldName("PlanSectionID");
            DateBeginProperty = new FieldNames.FieldName("DateBegin");
            DateEndProperty = new FieldNames.FieldName("DateEnd");
            // "Name" is the stored field behind the SectionName property, so the FieldName keeps
            // the stored spelling rather than the property name.
            NameProperty = new FieldNames.FieldName("Name");
            SectionLevelProperty = new FieldNames.FieldName("SectionLevel");
            SectionAliasProperty = new FieldNames.FieldName("SectionAlias");
            ClassificationEntityConditionProperty = new FieldNames.FieldName("ClassificationEntityCondition");
            SluchApplicationConditionProperty = new FieldNames.FieldName("SluchApplicationCondition");
            ClassificationAttributesProperty = new FieldNames.FieldName("ClassificationAttributes");
            HasValueControlParametersProperty = new FieldNames.FieldName("HasValueControlParameters");
            IsRequiredProperty = new FieldNames.FieldName("IsRequired");
            PlaceholderValueProperty = new FieldNames.FieldName("PlaceholderValue");
            ClassificationTypeProperty = new FieldNames.FieldName("ClassificationType");
            EntitiesProperty = new FieldNames.FieldName("Entities");
            ClassificationSettingEntityProperty = new FieldNames.FieldName("ClassificationSettingEntity");
            ClassificationSettingsProperty = new FieldNames.FieldName("ClassificationSettings");
        }
    }
}
