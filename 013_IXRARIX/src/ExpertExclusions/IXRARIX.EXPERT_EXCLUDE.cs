/*
 * Wraps a stored expert exclusion record, kept under the data name "IES.EXPERT_EXCLUDE", that
 * links an expert speciality to a reason entry. Apart from the identifier, both fields are entity
 * references: each getter converts the stored field to an entity and casts it, and each setter
 * writes an entity back into the same field. Load creates instances and Get finds them by key,
 * each using a session-bound helper when a session is given and a sessionless one otherwise. The
 * class overrides neither SetDefaults nor HandleAction.
 */
namespace ExpertExclusions
{
        
        [System.Serializable()]
        public partial class ExpertExclude : Common.Data.PersistentObjectBase
        {
            /// <summary>
            /// The "IES.EXPERT_EXCLUDE" literal is repeated in Load and Get, so all three must stay
            /// identical.
            /// </summary>
            public ExpertExclude() : 
                    base("IES.EXPERT_EXCLUDE")
            {
            }
            
            protected ExpertExclude(string DataName) : 
                    base(DataName)
            {
            }
            
            protected ExpertExclude(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : 
                    base(od, apartment, pkValue)
            {
            }
            
            protected ExpertExclude(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : 
                    base(info, context)
            {
            }
            
            /// <summary>
            /// Makes the copies the base class creates from definition, session and key come back
            /// as ExpertExclude.
            /// </summary>
            protected override EntityModels.EntityInstance CreateFromParts(Data2.ObjectDefinition definition, Domain.Session session, object primaryKey)
            {
                return new ExpertExclude(definition, session, primaryKey);
            }
            
            protected override EntityModels.EntityInstance CreateFromSerialized()
            {
                return new ExpertExclude(Runtime2.EntityHelper.GetDataName(this));
            }
            
            [System.Runtime.CompilerServices.SpecialName()]
            public Types.IdValue ExpertExcludeId()
            {
                // Only a getter exists for the identifier, which is stored under
                // "ExpertExcludeID".
                return ((Types.IdValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "ExpertExcludeID")));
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
            public Dictionaries.Iskex.IskexEntity ExclusionReason()
            {
                // The reason is stored under "R010Iskex", not under the method name. The getter,
                // the setter and the static FieldName all use this string, so they must change
                // together.
                return ((Dictionaries.Iskex.IskexEntity)(Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "R010Iskex"))));
            }
            
            [System.Runtime.CompilerServices.SpecialName()]
            public void ExclusionReason(Dictionaries.Iskex.IskexEntity value)
            {
                Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "R010Iskex"), value);
            }
            
            public static ExpertExclude Load(bool initialize = true, Domain.Session session = null)
            {
                if ((session == null))
                {
                    // Uses the sessionless factory when no session is given and the session-bound
                    // loader otherwise, passing initialize through.
                    return ((ExpertExclude)(Runtime2.EntityFactory.Create("IES.EXPERT_EXCLUDE", initialize)));
                }
                else
                {
                    return ((ExpertExclude)(Runtime2.EntityLoader.Create(session, "IES.EXPERT_EXCLUDE", initialize)));
                }
            }
            
            public static ExpertExclude Get(object key, Domain.Session session = null)
            {
                if ((session == null))
                {
                    // Key lookup with the same session split. A result of another type makes the
                    // cast throw.
                    return ((ExpertExclude)(Runtime2.EntityCreator.Get("IES.EXPERT_EXCLUDE", key)));
                }
                else
                {
                    return ((ExpertExclude)(Runtime2.EntityFinder.Get(session, "IES.EXPERT_EXCLUDE", key)));
                }
            }
            /// <summary>
            /// Builds FieldName objects for the three stored names. ExclusionReasonName holds the
            /// stored name "R010Iskex", not the method name.
            /// </summary>
            static ExpertExclude()
            {
ExpertExcludeIdName = new FieldNames.FieldName("ExpertExcludeID");
ExpertSpecialityName = new FieldNames.FieldName("ExpertSpeciality");
ExclusionReasonName = new FieldNames.FieldName("R010Iskex");
}
}
}
