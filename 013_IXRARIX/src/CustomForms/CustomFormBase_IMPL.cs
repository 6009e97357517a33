/*
 * Maps the persistent entity stored under the data name "IXRARIX.CUSTOM_FORM_BASE" to a typed
 * class. Each property reads or writes a named field through FieldAccessor on
 * EntityAccess.Of(this), converting with ValueConverter on read and ValueWriter on write.
 * Instances come from the public constructor, from the two static Create overloads, or from the
 * override hooks CreateInstance and CreateCopy. The static constructor builds FieldName keys from
 * the same strings the properties pass inline, so a field rename must change both places.
 */
using Accounts;
using Collections;
using Common.Data;
using Data2;
using Domain;
using EntityModels;
using FieldNames;
using PropertyForms;
using Runtime2;
using Types;

namespace CustomForms
{
    
    [System.Serializable()]
    public partial class CustomFormBase : PersistentObjectBase
    {
        
        public CustomFormBase() : 
                base("IXRARIX.CUSTOM_FORM_BASE")
        {
        }
        
        protected CustomFormBase(string DataName) : 
                base(DataName)
        {
        }
        
        protected CustomFormBase(ObjectDefinition od, Session apartment, object pkValue) : 
                base(od, apartment, pkValue)
        {
        }
        
        protected CustomFormBase(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : 
                base(info, context)
        {
        }
        
        protected override EntityInstance CreateInstance(ObjectDefinition od, Session apartment, object pkValue)
        {
            // Override hook that receives a definition, session and primary key and returns this
            // concrete type, so entities built through it are typed as CustomFormBase.
            return new CustomFormBase(od, apartment, pkValue);
        }
        
        protected override EntityInstance CreateCopy()
        {
            // Only the data name is passed to the copy, through the protected constructor; the
            // definition, session and key are not handed over here.
            return new CustomFormBase(EntityHelper.GetDataName(this));
        }
        
        public IdValue FormId
        {
            get
            {
                // Read-only: the identifier field object is cast directly, without ValueConverter,
                // so callers get the raw IdValue field rather than a converted value.
                return ((IdValue)((object)(FieldAccessor.GetField(EntityAccess.Of(this), "CustomFormBaseID"))));
            }
        }
        
        public CustomFormProperty FormProperty
        {
            get
            {
                // The converted value is cast to CustomFormProperty; null passes the cast, but a
                // non-null value of another type throws InvalidCastException.
                return ((CustomFormProperty)(ValueConverter.ToValue(FieldAccessor.GetField(EntityAccess.Of(this), "PropertyCustomFormBase"))));
            }
            set
            {
                ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.Of(this), "PropertyCustomFormBase"), value);
            }
        }
        
        public EntityCollection FormType
        {
            get
            {
                return ((EntityCollection)(ValueConverter.ToValue(FieldAccessor.GetField(EntityAccess.Of(this), "Type"))));
            }
            set
            {
                ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.Of(this), "Type"), value);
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
        
        public static new CustomFormBase Create(bool f = true, Session s = null)
        {
            // With no session the entity comes from EntityFactory; with a session it comes from
            // EntityLoader for that session. The flag f is passed through unchanged and defaults
            // to true.
            if (((object)s == null))
            {
                return ((CustomFormBase)((object)(EntityFactory.Create("IXRARIX.CUSTOM_FORM_BASE", f))));
            }
            else
            {
                return ((CustomFormBase)((object)(EntityLoader.Create(s, "IXRARIX.CUSTOM_FORM_BASE", f))));
            }
        }
        
        public static new CustomFormBase Create(object f, Session s = null)
        {
            if (((object)s == null))
            {
                // Looks up by primary-key value f instead of creating; overload choice is by
                // argument type, so Create(true) picks the bool overload above, not this one.
                return ((CustomFormBase)((object)(EntityCreator.GetByKey("IXRARIX.CUSTOM_FORM_BASE", f))));
            }
            else
            {
                return ((CustomFormBase)((object)(EntityFinder.GetByKey(s, "IXRARIX.CUSTOM_FORM_BASE", f))));
            }
        }
        
        protected override void InitializeMetadata()
        {
            MetadataInitializer.Initialize(this);
            // Runs after MetadataInitializer, so defaults are applied to an object whose metadata
            // has already been set up.
            FormDefaults.Apply(this, DefaultProvider.GetDefault());
        }
        
        static CustomFormBase()
        {
            // Strings must match the literals in the properties, e.g. "PropertyCustomFormBase"
            // used by FormProperty.
            CustomFormBase.formIdKey = new FieldName("CustomFormBaseID");
            CustomFormBase.propertyKey = new FieldName("PropertyCustomFormBase");
            CustomFormBase.typeKey = new FieldName("Type");
            CustomFormBase.usersKey = new FieldName("Users");
        }
    }
}
