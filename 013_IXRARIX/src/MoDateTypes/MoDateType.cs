/*
 * Wraps a row of "IXRARIX.MO_DATE_TYPE" as a persistent entity with an identifier, a start date
 * and three reference fields. Each reference field has a getter that converts the raw field with
 * ValueConverter.ToEntity and a same-named one-argument overload that writes it with
 * ValueWriter.SetValue. The identifier and the date have getters only. Create and Find use
 * session-less helpers when no session is given and session-bound ones otherwise. ResolveValue is
 * not overridden here.
 */
namespace MoDateTypes
{
    [global::System.Serializable()]
    public partial class MoDateType : Common.Data.PersistentObjectBase
    {
        
        /// <summary>
        /// Binds a new instance to "IXRARIX.MO_DATE_TYPE"; Create and Find repeat this name and
        /// must be kept in step.
        /// </summary>
        public MoDateType() : 
                base("IXRARIX.MO_DATE_TYPE")
        {
        }
        
        /// <summary>
        /// CreateCopy calls this with the data name of the instance being copied.
        /// </summary>
        protected MoDateType(string DataName) : 
                base(DataName)
        {
        }
        
        /// <summary>
        /// CreateInstance uses this to bind the instance to a definition, a session and a primary
        /// key value.
        /// </summary>
        protected MoDateType(Data2.ObjectDefinition od, global::Domain.Session apartment, object pkValue) : 
                base(od, apartment, pkValue)
        {
        }
        
        /// <summary>
        /// Deserialization constructor required alongside the Serializable attribute.
        /// </summary>
        protected MoDateType(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
                base(info, context)
        {
        }
        
        protected override EntityModels.EntityInstance CreateInstance(Data2.ObjectDefinition definition, global::Domain.Session session, object pkValue)
        {
            return new MoDateType(definition, session, pkValue);
        }
        
        protected override EntityModels.EntityInstance CreateCopy()
        {
            // The copy keeps this instance's data name instead of the constant; this method copies
            // no field values.
            return new MoDateType(global::Runtime2.EntityHelper.GetDataName(this));
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        public global::Types.IdValue MoDateTypeId()
        {
            return ((global::Types.IdValue)(global::Runtime2.FieldAccessor.GetField(global::Runtime2.EntityAccess.GetFieldSet(this), "MoDateTypeID")));
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        public global::b48ed280d5714673a5a2285833469aac.DateValue DateBegin()
        {
            // The field object is cast directly, so a field of another type throws
            // InvalidCastException.
            return ((global::b48ed280d5714673a5a2285833469aac.DateValue)(global::Runtime2.FieldAccessor.GetField(global::Runtime2.EntityAccess.GetFieldSet(this), "DateBegin")));
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        public global::Medical.OrgRegistry.MedicalOrgForm MoCode()
        {
            // "F003Mo" is read as an entity link; the setter below writes to the same field name.
            return ((global::Medical.OrgRegistry.MedicalOrgForm)(global::Runtime2.ValueConverter.ToEntity(global::Runtime2.FieldAccessor.GetField(global::Runtime2.EntityAccess.GetFieldSet(this), "F003Mo"))));
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        public void MoCode(global::Medical.OrgRegistry.MedicalOrgForm value)
        {
            global::Runtime2.ValueWriter.SetValue(global::Runtime2.FieldAccessor.GetField(global::Runtime2.EntityAccess.GetFieldSet(this), "F003Mo"), value);
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        public global::Ixrarix.MoTypes.MoType MoCategory()
        {
            // Although the method is named MoCategory, it reads the field stored as "MoType", and
            // the setter uses that same stored name.
            return ((global::Ixrarix.MoTypes.MoType)(global::Runtime2.ValueConverter.ToEntity(global::Runtime2.FieldAccessor.GetField(global::Runtime2.EntityAccess.GetFieldSet(this), "MoType"))));
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        public void MoCategory(global::Ixrarix.MoTypes.MoType value)
        {
            global::Runtime2.ValueWriter.SetValue(global::Runtime2.FieldAccessor.GetField(global::Runtime2.EntityAccess.GetFieldSet(this), "MoType"), value);
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        public global::IxrarixMedicalTerms.MedicalTerm MedicalTerms()
        {
            return ((global::IxrarixMedicalTerms.MedicalTerm)(global::Runtime2.ValueConverter.ToEntity(global::Runtime2.FieldAccessor.GetField(global::Runtime2.EntityAccess.GetFieldSet(this), "V006MedicalTerms"))));
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        public void MedicalTerms(global::IxrarixMedicalTerms.MedicalTerm value)
        {
            global::Runtime2.ValueWriter.SetValue(global::Runtime2.FieldAccessor.GetField(global::Runtime2.EntityAccess.GetFieldSet(this), "V006MedicalTerms"), value);
        }
        
        public static MoDateType Create(bool initialize = true, global::Domain.Session session = null)
        {
            // With no session the call goes to EntityFactory; with a session, that session is
            // handed to EntityLoader together with the definition name and the initialize flag.
            if ((session == null))
            {
                return ((MoDateType)(global::Runtime2.EntityFactory.Create("IXRARIX.MO_DATE_TYPE", initialize)));
            }
            return ((MoDateType)(global::Runtime2.EntityLoader.Create(session, "IXRARIX.MO_DATE_TYPE", initialize)));
        }
        
        public static MoDateType Find(object key, global::Domain.Session session = null)
        {
            // Lookup by key follows the same split: EntityCreator without a session, EntityFinder
            // with one. A null result stays null through the cast.
            if ((session == null))
            {
                return ((MoDateType)(global::Runtime2.EntityCreator.Find("IXRARIX.MO_DATE_TYPE", key)));
            }
            return ((MoDateType)(global::Runtime2.EntityFinder.Find(session, "IXRARIX.MO_DATE_TYPE", key)));
        }
    }
}
