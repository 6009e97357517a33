/*
 * Wraps one row of the "IXRARIX.EXPERT_UCH_ST" data definition as a persistent entity with typed
 * accessors. Each accessor fetches this instance's field set, picks a field by its stored name and
 * casts it. Reference fields are first passed through ValueConverter.ToEntity, and each has a
 * same-named one-argument overload that writes through ValueWriter. Create and Find use
 * session-less runtime helpers when no session is passed and session-bound helpers otherwise.
 * ResolveValue answers the computed "asString" field with a formatted diploma line and hands every
 * other field to the default resolver.
 */
namespace MedicalExpert
{
    [global::System.Serializable()]
    public partial class ExpertDegree : Common.Data.PersistentObjectBase
    {
        
        /// <summary>
        /// Binds a new instance to the data definition "IXRARIX.EXPERT_UCH_ST"; Create and Find use
        /// the same name, so all three must change together.
        /// </summary>
        public ExpertDegree() : 
                base("IXRARIX.EXPERT_UCH_ST")
        {
        }
        
        /// <summary>
        /// CreateCopy calls this to make a blank instance under an existing data name instead of
        /// the fixed one.
        /// </summary>
        protected ExpertDegree(string DataName) : 
                base(DataName)
        {
        }
        
        /// <summary>
        /// Binds the instance to a loaded definition, a session and a primary key value; in this
        /// class only CreateInstance calls it.
        /// </summary>
        protected ExpertDegree(Data2.ObjectDefinition od, global::Domain.Session apartment, object pkValue) : 
                base(od, apartment, pkValue)
        {
        }
        
        /// <summary>
        /// Deserialization constructor that goes with the Serializable attribute; it passes the
        /// stream state to the base unchanged.
        /// </summary>
        protected ExpertDegree(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
                base(info, context)
        {
        }
        
        protected override EntityModels.EntityInstance CreateInstance(Data2.ObjectDefinition definition, global::Domain.Session session, object pkValue)
        {
            // Always returns an ExpertDegree, so objects built for this definition expose the
            // typed accessors below.
            return new ExpertDegree(definition, session, pkValue);
        }
        
        protected override EntityModels.EntityInstance CreateCopy()
        {
            // The copy takes its data name from this instance, not from the constant, so it stays
            // on the definition this object was bound to; this method sets no field values.
            return new ExpertDegree(global::Runtime2.EntityHelper.GetDataName(this));
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        public global::Types.IdValue ExpertUchStId()
        {
            // The field object is cast directly, so a field of any other type throws
            // InvalidCastException.
            return ((global::Types.IdValue)(global::Runtime2.FieldAccessor.GetField(global::Runtime2.EntityAccess.GetFieldSet(this), "ExpertUchStID")));
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        public global::__ne48c0643124cfecc19c98cff.TextValue Series()
        {
            // Series, Number, University, DateIssued and AcademicDegree have no write overloads
            // here.
            return ((global::__ne48c0643124cfecc19c98cff.TextValue)(global::Runtime2.FieldAccessor.GetField(global::Runtime2.EntityAccess.GetFieldSet(this), "Seria")));
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        public global::__ne48c0643124cfecc19c98cff.TextValue Number()
        {
            return ((global::__ne48c0643124cfecc19c98cff.TextValue)(global::Runtime2.FieldAccessor.GetField(global::Runtime2.EntityAccess.GetFieldSet(this), "Number")));
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        public global::__ne48c0643124cfecc19c98cff.TextValue University()
        {
            return ((global::__ne48c0643124cfecc19c98cff.TextValue)(global::Runtime2.FieldAccessor.GetField(global::Runtime2.EntityAccess.GetFieldSet(this), "Univer")));
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        public global::b48ed280d5714673a5a2285833469aac.DateValue DateIssued()
        {
            return ((global::b48ed280d5714673a5a2285833469aac.DateValue)(global::Runtime2.FieldAccessor.GetField(global::Runtime2.EntityAccess.GetFieldSet(this), "DateIssue")));
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        public global::__ne48c0643124cfecc19c98cff.TextValue AcademicDegree()
        {
            return ((global::__ne48c0643124cfecc19c98cff.TextValue)(global::Runtime2.FieldAccessor.GetField(global::Runtime2.EntityAccess.GetFieldSet(this), "Uchst")));
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        public global::Dictionaries.Uchst.UchstEntity AcademicDegreeRef()
        {
            // ToEntity turns the raw field into an entity before the cast; the scalar getters skip
            // this step.
            return ((global::Dictionaries.Uchst.UchstEntity)(global::Runtime2.ValueConverter.ToEntity(global::Runtime2.FieldAccessor.GetField(global::Runtime2.EntityAccess.GetFieldSet(this), "R012Uchst"))));
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        public void AcademicDegreeRef(global::Dictionaries.Uchst.UchstEntity value)
        {
            // Writes to the field found by the same "R012Uchst" name as the getter, so both
            // overloads must keep that name in step.
            global::Runtime2.ValueWriter.SetValue(global::Runtime2.FieldAccessor.GetField(global::Runtime2.EntityAccess.GetFieldSet(this), "R012Uchst"), value);
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        public global::SpecialityExperts.ExpertSpeciality ExpertSpeciality()
        {
            return ((global::SpecialityExperts.ExpertSpeciality)(global::Runtime2.ValueConverter.ToEntity(global::Runtime2.FieldAccessor.GetField(global::Runtime2.EntityAccess.GetFieldSet(this), "ExpertSpeciality"))));
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        public void ExpertSpeciality(global::SpecialityExperts.ExpertSpeciality value)
        {
            global::Runtime2.ValueWriter.SetValue(global::Runtime2.FieldAccessor.GetField(global::Runtime2.EntityAccess.GetFieldSet(this), "ExpertSpeciality"), value);
        }
        
        public static ExpertDegree Create(bool initialize = true, global::Domain.Session session = null)
        {
            // With a null session the call goes to EntityFactory; with any other session, that
            // session is handed to EntityLoader. Both paths pass initialize through unchanged.
            if ((session == null))
            {
                return ((ExpertDegree)(global::Runtime2.EntityFactory.Create("IXRARIX.EXPERT_UCH_ST", initialize)));
            }
            return ((ExpertDegree)(global::Runtime2.EntityLoader.Create(session, "IXRARIX.EXPERT_UCH_ST", initialize)));
        }
        
        public static ExpertDegree Find(object key, global::Domain.Session session = null)
        {
            // Follows the same split as Create: EntityCreator without a session, EntityFinder with
            // one. The key is passed as given, and a null result stays null through the cast.
            if ((session == null))
            {
                return ((ExpertDegree)(global::Runtime2.EntityCreator.Find("IXRARIX.EXPERT_UCH_ST", key)));
            }
            return ((ExpertDegree)(global::Runtime2.EntityFinder.Find(session, "IXRARIX.EXPERT_UCH_ST", key)));
        }
        
        protected override void ResolveValue(__nbba38d68956decc36b190432.FieldContext context, global::FieldNames.FieldName fieldName)
        {
            // The requested name is read from the context, not from the fieldName argument, and
            // compared with "asString". Only that one name is computed here.
            if (global::Runtime2.TextComparer.AreEqual(global::Runtime2.FieldNameReader.GetName(global::Runtime2.FieldContextReader.GetFieldName(context)), "asString"))
            {
                // An empty issue date gives an empty string, which leaves two spaces between the
                // number and the following word. Otherwise the date is written as a two-digit day,
                // a two-digit month and a four-digit year, with the dots taken literally.
                // GetDateIssued is called twice: once for the empty check and once for the
                // conversion.
                string dateText = ((global::Runtime2.ValueChecker.IsEmpty(global::Runtime2.ExpertDegreeDateGetter.GetDateIssued(this))) ? (string.Empty) : (global::Runtime2.DateConverter.ToDateTime(global::Runtime2.ExpertDegreeDateGetter.GetDateIssued(this)).ToString("dd.MM.yyyy")));
                // The placeholders are filled in order: series, number, date text, the display
                // text of the academic degree, then the university. Each value except the date
                // text goes through StringFormatter.ToText first.
                string text = global::Runtime2.TextFormatter.Format("Диплом {0} {1} {2} присвоена степень {3} медицинских наук, {4}", new object[] {
                            global::Runtime2.StringFormatter.ToText(global::Runtime2.ExpertDegreeTextGetter.GetSeries(this)),
                            global::Runtime2.StringFormatter.ToText(global::Runtime2.ExpertDegreeTextGetter.GetNumber(this)),
                            dateText,
                            global::Runtime2.StringFormatter.ToText(global::Runtime2.TextConverter.ToDisplayText(global::Runtime2.ExpertDegreeFieldGetter.GetAcademicDegree(this))),
                            global::Runtime2.StringFormatter.ToText(global::Runtime2.ExpertDegreeTextGetter.GetUniversity(this))});
                // The text is written into the context, not returned, and is not stored on any
                // field of the entity.
                global::Runtime2.ValueWriter.SetValue(context, text);
            }
            else
            {
                // Every other name goes to the default lookup resolution with the original
                // fieldName.
                global::Runtime2.LookupResolver.ResolveDefault(this, context, fieldName);
            }
        }
    }
}
