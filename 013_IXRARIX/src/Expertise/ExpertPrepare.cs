/*
 * Persistent entity bound to the data name IES.EXPERT_PREPARE that exposes its stored fields as
 * typed values looked up by name, along with getter and setter pairs for three linked reference
 * entities. Static loaders create or find instances either without a session or inside a given
 * Session. The BuildCertificateText override computes the asString field as a one-line certificate
 * description and hands every other requested field to the default field loader.
 */
namespace Expertise
{
    using System;
    using System.Runtime.Serialization;
    using Common.Data;
    using DateValues;
    using Ies.MedSpecs;
    using SpecialityExperts;
    using Runtime2;
    using App.Specialties;
    using EntityModels;
    using Data2;
    using FieldContexts;
    using FieldNames;
    using Domain;
    using TextValues;
    using Types;

    [Serializable]
    public partial class ExpertPrepare : Common.Data.PersistentObjectBase
    {
        /// <summary>
        /// Parameterless construction binds the instance to the IES.EXPERT_PREPARE data name; the
        /// protected overloads serve subclasses, the factory override below and deserialization.
        /// </summary>
        public ExpertPrepare() : base("IES.EXPERT_PREPARE")
        {
        }

        protected ExpertPrepare(string DataName) : base(DataName)
        {
        }

        protected ExpertPrepare(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : base(od, apartment, pkValue)
        {
        }

        protected ExpertPrepare(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        /// <summary>
        /// Factory hook: f is the object definition, s the session and ap the primary key value,
        /// all passed straight to the protected constructor.
        /// </summary>
        protected override EntityModels.EntityInstance CreateWith(Data2.ObjectDefinition f, Domain.Session s, object ap)
        {
            return new ExpertPrepare(f, s, ap);
        }

        protected override EntityModels.EntityInstance CreateCopy()
        {
            // The copy takes this instance's own data name rather than the fixed
            // IES.EXPERT_PREPARE constant, so an instance created under another data name keeps
            // it.
            return new ExpertPrepare(EntityHelper.GetDataName(this));
        }

        public IdValue ExpertPrepareId()
        {
            // Each accessor resolves the field by its stored name on every call and casts it; the
            // string has to match the stored field name, and the cast fails if the field holds
            // another value type.
            return (IdValue) FieldAccessor.GetField(EntityAccess.GetFields(this), "ExpertPrepareID");
        }

        public TextValue Seria()
        {
            return (TextValue) FieldAccessor.GetField(EntityAccess.GetFields(this), "Seria");
        }

        public TextValue Number()
        {
            return (TextValue) FieldAccessor.GetField(EntityAccess.GetFields(this), "Number");
        }

        public TextValue Speciality()
        {
            return (TextValue) FieldAccessor.GetField(EntityAccess.GetFields(this), "Speciality");
        }

        public TextValue Univer()
        {
            return (TextValue) FieldAccessor.GetField(EntityAccess.GetFields(this), "Univer");
        }

        public DateValue DateBegin()
        {
            return (DateValue) FieldAccessor.GetField(EntityAccess.GetFields(this), "DateBegin");
        }

        public DateValue DateEnd()
        {
            return (DateValue) FieldAccessor.GetField(EntityAccess.GetFields(this), "DateEnd");
        }

        public TextValue Prepare()
        {
            return (TextValue) FieldAccessor.GetField(EntityAccess.GetFields(this), "Prepare");
        }

        public ExpertSpeciality GetExpertSpeciality()
        {
            // The stored reference is turned into an entity and cast, so a referenced entity of
            // another type makes the cast throw.
            return (ExpertSpeciality) ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "ExpertSpeciality"));
        }

        public void SetExpertSpeciality(ExpertSpeciality value)
        {
            // Assigns the entity to the same named field the getter reads.
            ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "ExpertSpeciality"), value);
        }

        public MedicalSpecialty GetV015Medspec()
        {
            return (MedicalSpecialty) ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "V015Medspec"));
        }

        public void SetV015Medspec(MedicalSpecialty value)
        {
            ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "V015Medspec"), value);
        }

        public MedSpec GetV021MedSpec()
        {
            return (MedSpec) ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "V021MedSpec"));
        }

        public void SetV021MedSpec(MedSpec value)
        {
            ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "V021MedSpec"), value);
        }

        public static ExpertPrepare LoadPrepare(bool f = true, Session s = null)
        {
            // Without a session the entity comes from the session-free factory, and with one it is
            // created inside that session; f is forwarded unchanged to either call.
            if (s == null)
            {
                return (ExpertPrepare) EntityFactory.Create("IES.EXPERT_PREPARE", f);
            }
            return (ExpertPrepare) EntityLoader.Create(s, "IES.EXPERT_PREPARE", f);
        }

        public static ExpertPrepare LoadPrepareFrom(object f, Session s = null)
        {
            // f is the key to look up; the null-session branch searches without a session, the
            // other inside s.
            if (s == null)
            {
                return (ExpertPrepare) EntityCreator.Find("IES.EXPERT_PREPARE", f);
            }
            return (ExpertPrepare) EntityFinder.Find(s, "IES.EXPERT_PREPARE", f);
        }

        protected override void BuildCertificateText(FieldContexts.FieldContext f, FieldName s)
        {
            // Only the computed asString field is built here; every other field is loaded by
            // FieldLoader in the else branch.
            if (TextComparison.AreEqual(NameReader.GetName(ContextReader.GetField(f)), "asString"))
            {
                // A missing begin or end date becomes an empty string; otherwise it prints as
                // day.month.year with a two-digit day and month, so day 5 of month 3 gives 05.03.
                // followed by the four-digit year.
                string strDate = !NullChecker.IsNull(PrepareDates.GetBeginDate(this)) ? DateConverter.ToDateTime(PrepareDates.GetBeginDate(this)).ToString("dd.MM.yyyy") : string.Empty;
                string strEndDate = !NullChecker.IsNull(PrepareDates.GetEndDate(this)) ? DateConverter.ToDateTime(PrepareDates.GetEndDate(this)).ToString("dd.MM.yyyy") : string.Empty;
                // The speciality comes from the first available source: the Speciality text if it
                // is not empty, else the ExpertSpeciality name, else the V015Medspec name, else
                // empty. For example, a blank Speciality and no ExpertSpeciality but a V015Medspec
                // present yields the V015Medspec name.
                string strSpeciality = !TextChecker.IsEmpty(StringFormatter.ToText(PrepareTexts.GetSpeciality(this))) ? StringFormatter.ToText(PrepareTexts.GetSpeciality(this)) : ((PrepareReferences.GetExpertSpeciality(this) != null) ? StringFormatter.ToText(SpecialityReader.GetName(PrepareReferences.GetExpertSpeciality(this))) : ((PrepareMedspecs.GetV015Medspec(this) != null) ? StringFormatter.ToText(MedspecReader.GetName(PrepareMedspecs.GetV015Medspec(this))) : string.Empty));
                // Placeholders take, in order, Seria, Number, begin date, speciality, Univer and
                // end date; an absent value leaves its slot blank but keeps the surrounding fixed
                // words.
                string text = TextFormatter.Format("Сертификат {0} {1} {2} присвоена специальность {3} {4}, действителен до {5}", new object[] { StringFormatter.ToText(PrepareTexts.GetSeria(this)), StringFormatter.ToText(PrepareTexts.GetNumber(this)), strDate, strSpeciality, StringFormatter.ToText(PrepareTexts.GetUniver(this)), strEndDate });
                // The text is written into the requested field context rather than returned.
                ValueWriter.SetValue(f, text);
            }
            else
            {
                FieldLoader.LoadField(this, f, s);
            }
        }

        static ExpertPrepare()
        {
            // Runs once before the type is first used and sets the static FieldName values; each
            // name string matches one the accessors pass, and asString names the computed
            // certificate field.
            ExpertPrepareIdName = new FieldName("ExpertPrepareID");
            SeriaName = new FieldName("Seria");
            NumberName = new FieldName("Number");
            SpecialityName = new FieldName("Speciality");
            UniverName = new FieldName("Univer");
            DateBeginName = new FieldName("DateBegin");
            DateEndName = new FieldName("DateEnd");
            PrepareName = new FieldName("Prepare");
            ExpertSpecialityName = new FieldName("ExpertSpeciality");
            V015MedspecName = new FieldName("V015Medspec");
            V021MedSpecName = new FieldName("V021MedSpec");
            AsStringName = new FieldName("asString");
        }
    }
}
