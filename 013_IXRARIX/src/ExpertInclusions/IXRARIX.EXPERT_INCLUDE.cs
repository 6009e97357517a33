/*
 * Wraps a stored expert inclusion record, kept under "IES.EXPERT_INCLUDE". It holds an identifier,
 * a free-text organisation name and four entity references: expert speciality, organization form,
 * and the "F002Smo" and "F003Mo" references. Each reference getter turns the stored field into an
 * entity through ValueConverter.ToEntity and casts it, and each setter writes an entity back
 * through ValueWriter into the same field. Load and Get create or fetch instances with a
 * session-bound helper when a session is passed and a sessionless helper otherwise. The static
 * constructor prepares FieldName objects for the same stored names the accessors use.
 */
namespace ExpertInclusions
{
        
        [System.Serializable()]
        public partial class ExpertInclude : Common.Data.PersistentObjectBase
        {
            /// <summary>
            /// The data name literal is repeated in Load and Get, so all three must stay identical.
            /// </summary>
            public ExpertInclude() : 
                    base("IES.EXPERT_INCLUDE")
            {
            }
            
            protected ExpertInclude(string DataName) : 
                    base(DataName)
            {
            }
            
            protected ExpertInclude(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : 
                    base(od, apartment, pkValue)
            {
            }
            
            protected ExpertInclude(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : 
                    base(info, context)
            {
            }
            
            /// <summary>
            /// Makes the instances the base class creates come back as ExpertInclude rather than
            /// the base type.
            /// </summary>
            protected override EntityModels.EntityInstance CreateFromParts(Data2.ObjectDefinition definition, Domain.Session session, object primaryKey)
            {
                return new ExpertInclude(definition, session, primaryKey);
            }
            
            protected override EntityModels.EntityInstance CreateFromSerialized()
            {
                return new ExpertInclude(Runtime2.EntityHelper.GetDataName(this));
            }
            
            [System.Runtime.CompilerServices.SpecialName()]
            public Types.IdValue ExpertIncludeId()
            {
                // Only a getter exists for the identifier, which is stored under
                // "ExpertIncludeID".
                return ((Types.IdValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "ExpertIncludeID")));
            }
            
            [System.Runtime.CompilerServices.SpecialName()]
            public Texts.TextValue OrgName()
            {
                // OrgName is a plain text field with only a getter here, unlike the reference
                // fields below, which also have setters.
                return ((Texts.TextValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "OrgName")));
            }
            
            [System.Runtime.CompilerServices.SpecialName()]
            public SpecialityExperts.ExpertSpeciality ExpertSpeciality()
            {
                return ((SpecialityExperts.ExpertSpeciality)(Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "ExpertSpeciality"))));
            }
            
            [System.Runtime.CompilerServices.SpecialName()]
            public void ExpertSpeciality(SpecialityExperts.ExpertSpeciality value)
            {
                Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "ExpertSpeciality"), value);
            }
            
            [System.Runtime.CompilerServices.SpecialName()]
            public Dictionaries.Orprex.OrprexEntity OrganizationForm()
            {
                // The organization form is stored under "R009Orprex", so that string, not the
                // method name, is what the getter, the setter and the static FieldName share.
                return ((Dictionaries.Orprex.OrprexEntity)(Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "R009Orprex"))));
            }
            
            [System.Runtime.CompilerServices.SpecialName()]
            public void OrganizationForm(Dictionaries.Orprex.OrprexEntity value)
            {
                Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "R009Orprex"), value);
            }
            
            [System.Runtime.CompilerServices.SpecialName()]
            public HealthInsurer.Registry.SmoRecord SmoReference()
            {
                // Stored under "F002Smo" and cast to SmoRecord. A stored entity of another type
                // makes the cast throw.
                return ((HealthInsurer.Registry.SmoRecord)(Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "F002Smo"))));
            }
            
            [System.Runtime.CompilerServices.SpecialName()]
            public void SmoReference(HealthInsurer.Registry.SmoRecord value)
            {
                Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "F002Smo"), value);
            }
            
            [System.Runtime.CompilerServices.SpecialName()]
            public Medical.OrgRegistry.MedicalOrgForm MoReference()
            {
                // Stored under "F003Mo". This class does nothing to stop an inclusion from
                // carrying both this and the "F002Smo" reference.
                return ((Medical.OrgRegistry.MedicalOrgForm)(Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "F003Mo"))));
            }
            
            [System.Runtime.CompilerServices.SpecialName()]
            public void MoReference(Medical.OrgRegistry.MedicalOrgForm value)
            {
                Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "F003Mo"), value);
            }
            
            public static ExpertInclude Load(bool initialize = true, Domain.Session session = null)
            {
                // Uses the sessionless factory without a session and the session-bound loader with
                // one, passing initialize through in both cases.
                if ((session == null))
                {
                    return ((ExpertInclude)(Runtime2.EntityFactory.Create("IES.EXPERT_INCLUDE", initialize)));
                }
                else
                {
                    return ((ExpertInclude)(Runtime2.EntityLoader.Create(session, "IES.EXPERT_INCLUDE", initialize)));
                }
            }
            
            public static ExpertInclude Get(object key, Domain.Session session = null)
            {
                // Key lookup with the same session split as Load. A result of another type makes
                // the cast throw.
                if ((session == null))
                {
                    return ((ExpertInclude)(Runtime2.EntityCreator.Get("IES.EXPERT_INCLUDE", key)));
                }
                else
                {
                    return ((ExpertInclude)(Runtime2.EntityFinder.Get(session, "IES.EXPERT_INCLUDE", key)));
                }
            }
            /// <summary>
            /// Builds FieldName objects for the six stored names. OrganizationFormName,
            /// SmoReferenceName and MoReferenceName take the stored codes, not the method names.
            /// </summary>
            static ExpertInclude()
            {
ExpertIncludeIdName = new FieldNames.FieldName("ExpertIncludeID");
OrgNameName = new FieldNames.FieldName("OrgName");
ExpertSpecialityName = new FieldNames.FieldName("ExpertSpeciality");
OrganizationFormName = new FieldNames.FieldName("R009Orprex");
SmoReferenceName = new FieldNames.FieldName("F002Smo");
MoReferenceName = new FieldNames.FieldName("F003Mo");
}
}
}
