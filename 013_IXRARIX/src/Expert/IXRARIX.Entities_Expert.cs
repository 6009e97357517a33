/*
 * Represents one expert qualification category record stored under the data name
 * "IXRARIX.EXPERT_KATEGORY". Typed getters read named fields from the entity's field set. The
 * three reference fields also have setters that write through the value writer. Static finders
 * either create a new instance or look one up by key, with or without a session. WriteDisplayText
 * builds a one-line Russian summary of the record when the "asString" field is asked for.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Runtime.Serialization;
namespace Expert {
    [System.Serializable()]
    public partial class ExpertCategory : Common.Data.PersistentObjectBase {
        
        /// <summary>
        /// Default constructor that binds the instance to the fixed data name used by the finders
        /// below.
        /// </summary>
        public ExpertCategory() : 
                base("IXRARIX.EXPERT_KATEGORY") {
        }
        
        /// <summary>
        /// Lets a derived type bind to a different data name while keeping this type's members.
        /// </summary>
        protected ExpertCategory(string DataName) : 
                base(DataName) {
        }
        
        /// <summary>
        /// Constructor reached through CreateEntity when the framework materialises an instance for
        /// a given definition, session and primary key value.
        /// </summary>
        protected ExpertCategory(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : 
                base(od, apartment, pkValue) {
        }
        
        /// <summary>
        /// Deserialization constructor, needed because the class is marked Serializable; the stored
        /// state is handed straight to the base.
        /// </summary>
        protected ExpertCategory(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : 
                base(info, context) {
        }
#region Methods
        /// <summary>
        /// Factory hook the base calls so that loaded records come back as ExpertCategory and not
        /// as the base type.
        /// </summary>
        protected override EntityModels.EntityInstance CreateEntity(Data2.ObjectDefinition f, Domain.Session s, object ap) {
            return new global::Expert.ExpertCategory(f, s, ap);
        }
        
        /// <summary>
        /// The one-argument constructor that takes a string is the only overload that fits, so the
        /// result of CloneData reaches the base as the data name.
        /// </summary>
        protected override EntityModels.EntityInstance CreateCopy() {
            return new global::Expert.ExpertCategory(Runtime2.EntityHelper.CloneData(this));
        }
#endregion
#region Properties
        /// <summary>
        /// Each getter finds its field by a literal column name, so renaming a column means editing
        /// this string and the matching name in the static constructor.
        /// </summary>
        public Types.IdValue GetExpertKategoryId() {
            return ((Types.IdValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "ExpertKategoryID")));
        }
        
        public TextTypes.TextValue GetKategory() {
            return ((TextTypes.TextValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Kategory")));
        }
        
        public TextTypes.TextValue GetSeria() {
            return ((TextTypes.TextValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Seria")));
        }
        
        public TextTypes.TextValue GetNumber() {
            return ((TextTypes.TextValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Number")));
        }
        
        public TextTypes.TextValue GetUniver() {
            return ((TextTypes.TextValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Univer")));
        }
        
        public DateTypes.DateValue GetDateBegin() {
            return ((DateTypes.DateValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "DateBegin")));
        }
        
        public DateTypes.DateValue GetDateEnd() {
            return ((DateTypes.DateValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "DateEnd")));
        }
        
        /// <summary>
        /// Reference getters pass the raw field through ValueConverter.GetValue to get the related
        /// entity, while the text, date and id getters return the field value object itself.
        /// </summary>
        public SpecialityExperts.ExpertSpeciality GetExpertSpeciality() {
            return ((SpecialityExperts.ExpertSpeciality)(Runtime2.ValueConverter.GetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "ExpertSpeciality"))));
        }
        
        /// <summary>
        /// Writes the related entity into the same named field that the getter reads. Only the
        /// reference fields have setters.
        /// </summary>
        public void SetExpertSpeciality(SpecialityExperts.ExpertSpeciality value) {
            Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "ExpertSpeciality"), value);
        }
        
        public Dictionaries.Kvkat.KvkatEntity GetR011Kvkat() {
            return ((Dictionaries.Kvkat.KvkatEntity)(Runtime2.ValueConverter.GetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "R011Kvkat"))));
        }
        
        public void SetR011Kvkat(Dictionaries.Kvkat.KvkatEntity value) {
            Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "R011Kvkat"), value);
        }
        
        public App.Specialties.MedicalSpecialty GetV015Medspec() {
            return ((App.Specialties.MedicalSpecialty)(Runtime2.ValueConverter.GetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "V015Medspec"))));
        }
        
        public void SetV015Medspec(App.Specialties.MedicalSpecialty value) {
            Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "V015Medspec"), value);
        }
        
        public Ixrarix.MedSpecs.MedSpec GetV021MedSpec() {
            return ((Ixrarix.MedSpecs.MedSpec)(Runtime2.ValueConverter.GetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "V021MedSpec"))));
        }
        
        public void SetV021MedSpec(Ixrarix.MedSpecs.MedSpec value) {
            Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "V021MedSpec"), value);
        }
#endregion
        
        /// <summary>
        /// Despite its name this creates an instance instead of searching. With no session it goes
        /// through EntityFactory, and with a session through EntityLoader bound to that session.
        /// The flag is passed through unchanged.
        /// </summary>
        public static Expert.ExpertCategory FindExpertCategory(bool f = true, Domain.Session s = null) {
            if ((s == null)) {
                return ((Expert.ExpertCategory)(Runtime2.EntityFactory.Create("IXRARIX.EXPERT_KATEGORY", f)));
            }
            else {
                return ((Expert.ExpertCategory)(Runtime2.EntityLoader.Create(s, "IXRARIX.EXPERT_KATEGORY", f)));
            }
        }
        
        /// <summary>
        /// Looks up by primary key value. EntityCreator is used when no session is given and
        /// EntityFinder when one is, so the session decides which lookup runs.
        /// </summary>
        public static Expert.ExpertCategory FindExpertCategoryByKey(object f, Domain.Session s = null) {
            if ((s == null)) {
                return ((Expert.ExpertCategory)(Runtime2.EntityCreator.Find("IXRARIX.EXPERT_KATEGORY", f)));
            }
            else {
                return ((Expert.ExpertCategory)(Runtime2.EntityFinder.Find(s, "IXRARIX.EXPERT_KATEGORY", f)));
            }
        }
        
        /// <summary>
        /// Overrides only the "asString" field. Every other field name goes to the default text
        /// writer in the else branch.
        /// </summary>
        protected override void WriteDisplayText(FieldContexts.FieldContext f, FieldNames.FieldName s) {
            if (Runtime2.TextComparer.AreEqual(Runtime2.FieldNameReader.GetText(Runtime2.FieldContextAccess.GetAsType(f)), "asString")) {
                // An empty date becomes an empty string and is not formatted, so a missing start
                // or end date leaves a blank in the sentence.
                string dateBegin = !Runtime2.DateValueCheck.IsEmpty(Runtime2.ExpertCategoryDates.GetDateBegin(this))
                            ? Runtime2.DateValueConverter.ToDateTime(Runtime2.ExpertCategoryDates.GetDateBegin(this)).ToString("dd.MM.yyyy")
                            : string.Empty;
                string dateEnd = !Runtime2.DateValueCheck.IsEmpty(Runtime2.ExpertCategoryDates.GetDateEnd(this))
                            ? Runtime2.DateValueConverter.ToDateTime(Runtime2.ExpertCategoryDates.GetDateEnd(this)).ToString("dd.MM.yyyy")
                            : string.Empty;
                // Speciality prefers the MedSpec name and falls back to the Specialty name. For
                // example, if MedSpec is null and Specialty is set, the Specialty name is used; if
                // both are null the part is empty.
                string speciality = (Runtime2.ExpertCategoryMedSpecAccess.GetMedSpec(this) != null)
                            ? Runtime2.StringFormatter.ToText(Runtime2.MedSpecAccess.GetName(Runtime2.ExpertCategoryMedSpecAccess.GetMedSpec(this)))
                            : (Runtime2.ExpertCategorySpecialtyAccess.GetSpecialty(this) != null)
                                ? Runtime2.StringFormatter.ToText(Runtime2.SpecialtyAccess.GetName(Runtime2.ExpertCategorySpecialtyAccess.GetSpecialty(this)))
                                : string.Empty;
                // The category text is the name of the linked Kvkat entry, or empty when none is
                // linked.
                string category = (Runtime2.ExpertCategoryKvkatAccess.GetKvkat(this) != null)
                            ? Runtime2.StringFormatter.ToText(Runtime2.KvkatAccess.GetName(Runtime2.ExpertCategoryKvkatAccess.GetKvkat(this)))
                            : string.Empty;
                // Series and number are converted to text twice, once for the emptiness check and
                // once for the value, and end up as empty strings when missing.
                string seria = !Runtime2.TextCheck.IsNullOrEmpty(Runtime2.StringFormatter.ToText(Runtime2.ExpertCategoryDocumentAccess.GetSeria(this)))
                            ? Runtime2.StringFormatter.ToText(Runtime2.ExpertCategoryDocumentAccess.GetSeria(this))
                            : string.Empty;
                string number = !Runtime2.TextCheck.IsNullOrEmpty(Runtime2.StringFormatter.ToText(Runtime2.ExpertCategoryDocumentAccess.GetNumber(this)))
                            ? Runtime2.StringFormatter.ToText(Runtime2.ExpertCategoryDocumentAccess.GetNumber(this))
                            : string.Empty;
                // Placeholders {3} and {4} have no separator, so series "AB" and number "123"
                // print as "AB123". Missing parts leave gaps, but the fixed wording is always
                // kept.
                string text = Runtime2.TextFormatter.Format("{0} присвоена {1} по специальности {2}, Удостоверение № {3}{4}, действительна до {5}", new object[] {
                            dateBegin,
                            category,
                            speciality,
                            seria,
                            number,
                            dateEnd});
                // The finished text is stored into the requested field context and is not
                // returned.
                Runtime2.ValueWriter.SetValue(f, text);
            }
            else {
                Runtime2.EntityTextWriter.WriteDefault(this, f, s);
            }
        }
        
        /// <summary>
        /// Builds the FieldName objects for every column once, before the type is first used.
        /// "asString" is the same name that WriteDisplayText checks for.
        /// </summary>
        static ExpertCategory() {
            expertKategoryIdColumn = new FieldNames.FieldName("ExpertKategoryID");
            kategoryColumn = new FieldNames.FieldName("Kategory");
            seriaColumn = new FieldNames.FieldName("Seria");
            numberColumn = new FieldNames.FieldName("Number");
            univerColumn = new FieldNames.FieldName("Univer");
            dateBeginColumn = new FieldNames.FieldName("DateBegin");
            dateEndColumn = new FieldNames.FieldName("DateEnd");
            expertSpecialityColumn = new FieldNames.FieldName("ExpertSpeciality");
            r011KvkatColumn = new FieldNames.FieldName("R011Kvkat");
            v015MedspecColumn = new FieldNames.FieldName("V015Medspec");
            v021MedSpecColumn = new FieldNames.FieldName("V021MedSpec");
            asStringColumn = new FieldNames.FieldName("asString");
        }
    }
}
