/*
 * Maps the entity stored under "IXRARIX.PROPERTY_CUSTOM_FORM_BASE", the type of
 * CustomFormBase.FormProperty, to a typed class. Six fields (the key, designer, lexeme, two dates
 * and property name) are exposed read-only as raw field objects cast directly. The file, entities
 * collection and user links go through ValueConverter on read and ValueWriter on write. Setup runs
 * metadata initialization, then defaults, then a value assignment on a resolved target. BuildQuery
 * makes PropertyName required on top of the base result, and every field-name string appears both
 * in a property and in the static constructor.
 */
using Accounts;
using Collections;
using Common.Data;
using Data2;
using Dates;
using Domain;
using EntityModels;
using FieldNames;
using Files;
using Runtime2;
using Strings;
using Types;
using Validation;

namespace PropertyForms
{
    
    [System.Serializable()]
    public partial class CustomFormProperty : PersistentObjectBase
    {
        
        public CustomFormProperty() : 
                base("IXRARIX.PROPERTY_CUSTOM_FORM_BASE")
        {
        }
        
        protected CustomFormProperty(string DataName) : 
                base(DataName)
        {
        }
        
        protected CustomFormProperty(ObjectDefinition od, Session apartment, object pkValue) : 
                base(od, apartment, pkValue)
        {
        }
        
        protected CustomFormProperty(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : 
                base(info, context)
        {
        }
        
        protected override EntityInstance CreateInstance(ObjectDefinition od, Session apartment, object pkValue)
        {
            return new CustomFormProperty(od, apartment, pkValue);
        }
        
        protected override EntityInstance CreateCopy()
        {
            return new CustomFormProperty(EntityHelper.GetDataName(this));
        }
        
        public IdValue PropertyId
        {
            get
            {
                // Raw IdValue field object with no setter.
                return ((IdValue)((object)(FieldAccessor.GetField(EntityAccess.Of(this), "PropertyCustomFormBaseID"))));
            }
        }
        
        public TextValue Designer
        {
            get
            {
                // Like the other TextValue and DateValue getters here, this has no setter and
                // returns the field object itself, cast without ValueConverter.
                return ((TextValue)((object)(FieldAccessor.GetField(EntityAccess.Of(this), "Designer"))));
            }
        }
        
        public TextValue Lexeme
        {
            get
            {
                return ((TextValue)((object)(FieldAccessor.GetField(EntityAccess.Of(this), "Lexem"))));
            }
        }
        
        public DateValue EndDate
        {
            get
            {
                return ((DateValue)((object)(FieldAccessor.GetField(EntityAccess.Of(this), "EndDate"))));
            }
        }
        
        public DateValue EditingDate
        {
            get
            {
                return ((DateValue)((object)(FieldAccessor.GetField(EntityAccess.Of(this), "EditingDate"))));
            }
        }
        
        public TextValue PropertyName
        {
            get
            {
                // This is the field BuildQuery adds as required through propertyNameKey.
                return ((TextValue)((object)(FieldAccessor.GetField(EntityAccess.Of(this), "PropertyName"))));
            }
        }
        
        public StoredFile File
        {
            get
            {
                // A null converted value passes the cast; a non-null value that is not a
                // StoredFile throws InvalidCastException.
                return ((StoredFile)(ValueConverter.ToValue(FieldAccessor.GetField(EntityAccess.Of(this), "File"))));
            }
            set
            {
                ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.Of(this), "File"), value);
            }
        }
        
        public EntityCollection Entities
        {
            get
            {
                // Same EntityCollection type as CustomFormBase.FormType, but bound to the
                // "Entities" field rather than "Type".
                return ((EntityCollection)(ValueConverter.ToValue(FieldAccessor.GetField(EntityAccess.Of(this), "Entities"))));
            }
            set
            {
                ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.Of(this), "Entities"), value);
            }
        }
        
        public User Users
        {
            get
            {
                return ((User)(ValueConverter.ToValue(FieldAccessor.GetField(EntityAccess.Of(this), "Users"))));
            }
            set
            {
                ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.Of(this), "Users"), value);
            }
        }
        
        public static new CustomFormProperty Create(bool f = true, Session s = null)
        {
            // Without a session, EntityFactory creates the entity; with one, EntityLoader creates
            // it in that session. The flag f defaults to true.
            if (((object)s == null))
            {
                return ((CustomFormProperty)((object)(EntityFactory.Create("IXRARIX.PROPERTY_CUSTOM_FORM_BASE", f))));
            }
            else
            {
                return ((CustomFormProperty)((object)(EntityLoader.Create(s, "IXRARIX.PROPERTY_CUSTOM_FORM_BASE", f))));
            }
        }
        
        public static new CustomFormProperty Create(object f, Session s = null)
        {
            if (((object)s == null))
            {
                // Looks up an existing record by primary-key value f; passing a bool instead
                // selects the creating overload above.
                return ((CustomFormProperty)((object)(EntityCreator.GetByKey("IXRARIX.PROPERTY_CUSTOM_FORM_BASE", f))));
            }
            else
            {
                return ((CustomFormProperty)((object)(EntityFinder.GetByKey(s, "IXRARIX.PROPERTY_CUSTOM_FORM_BASE", f))));
            }
        }
        
        protected override void InitializeMetadata()
        {
            MetadataInitializer.Initialize(this);
            // Defaults come after metadata initialization, so they are applied to an object whose
            // metadata is already set.
            PropertyDefaults.Apply(this, DefaultProvider.GetDefault());
            // Runs last, so where this assignment touches a value the defaults also set, the value
            // from ValueProvider is the one that remains.
            ValueAssigner.Assign(TargetResolver.Resolve(this), ValueProvider.GetValue());
        }
        
        public override ValidationResult BuildQuery(ValidationContext f)
        {
            // Starts from the base result for this entity and the given context.
            ValidationResult s = QueryBuilder.Validate(this, f);
            // Only one required key is added here, through MemberAppender, whereas OncologyCase
            // adds a two-column set through PropertyAdder.
            MemberAppender.AddRequired(s, CustomFormProperty.propertyNameKey);
            return s;
        }
        
        static CustomFormProperty()
        {
            // Each string must equal the literal in its property; renaming "Lexem", for example,
            // means changing both Lexeme and lexemeKey.
            CustomFormProperty.propertyIdKey = new FieldName("PropertyCustomFormBaseID");
            CustomFormProperty.designerKey = new FieldName("Designer");
            CustomFormProperty.lexemeKey = new FieldName("Lexem");
            CustomFormProperty.endDateKey = new FieldName("EndDate");
            CustomFormProperty.editingDateKey = new FieldName("EditingDate");
            CustomFormProperty.propertyNameKey = new FieldName("PropertyName");
            CustomFormProperty.fileKey = new FieldName("File");
            CustomFormProperty.entitiesKey = new FieldName("Entities");
            CustomFormProperty.usersKey = new FieldName("Users");
        }
    }
}
