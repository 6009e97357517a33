/*
 * Maps one stored record of data name "IXRARIX.VMP_DIRECT_CORRECT" onto typed properties. The
 * scalar fields (id, texts, dates, dictionary codes) are getter-only and return the field object
 * cast to its value type. Links to other entities go through ValueConverter.ToObject on read and
 * ValueWriter.SetValue on write. The static Create and FromKey choose between session-free and
 * session-bound helpers depending on whether a session is passed. The static FieldName members
 * repeat each property's field string for code that addresses fields by name.
 */
using System;
using System.Runtime.Serialization;
using Runtime2;
namespace VmpDirectCorrection
{
    /// <summary>
    /// Correction record for one referral, stored under the data name "IXRARIX.VMP_DIRECT_CORRECT".
    /// Every property reads its field through the record on each call, so no value is cached in the
    /// object.
    /// </summary>
    [Serializable]
    public class VmpDirectCorrect : Common.Data.PersistentObjectBase
    {
        /// <summary>
        /// The public constructor fixes the data name, while the protected string overload lets
        /// CreateClone pass in whatever data name the source object has.
        /// </summary>
        public VmpDirectCorrect() : base("IXRARIX.VMP_DIRECT_CORRECT")
        {
        }
        
        protected VmpDirectCorrect(string DataName) : base(DataName)
        {
        }
        
        protected VmpDirectCorrect(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : base(od, apartment, pkValue)
        {
        }
        
        /// <summary>
        /// Needed for [Serializable] deserialization; restoring state is left entirely to the base
        /// constructor.
        /// </summary>
        protected VmpDirectCorrect(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
        
        /// <summary>
        /// Override of the base factory hook, so objects built from a definition are this concrete
        /// type; definition, session and key are passed through in the same order.
        /// </summary>
        protected override EntityModels.EntityInstance CreateInstance(Data2.ObjectDefinition f, Domain.Session s, object ap)
        {
            return new VmpDirectCorrect(f, s, ap);
        }
        
        protected override EntityModels.EntityInstance CreateClone()
        {
            // Builds a new instance that carries the source object's data name, so a clone of an
            // object made under another data name keeps that name; this method copies no field
            // values itself.
            return new VmpDirectCorrect(EntityHelper.GetDataName(this));
        }
        
        public Types.IdValue VmpDirectCorrectId
        {
            get
            {
                // Returns the field object itself cast to IdValue, not an unwrapped value, and
                // exposes no setter; a field of another type makes the cast throw
                // InvalidCastException.
                return ((Types.IdValue)(FieldAccessor.GetField(EntityAccess.GetRecord(this), "VmpDirectCorrectID")));
            }
        }
        
        public TextTypes.TextValue PatientPhone1
        {
            get
            {
                // Property names and stored field names differ (PatientPhone1 reads
                // "PACIENT_PHONE1"), so match on the string, or on PatientPhone1Field, when
                // tracing where a value is stored.
                return ((TextTypes.TextValue)(FieldAccessor.GetField(EntityAccess.GetRecord(this), "PACIENT_PHONE1")));
            }
        }
        
        public TextTypes.TextValue PatientPhone2
        {
            get
            {
                return ((TextTypes.TextValue)(FieldAccessor.GetField(EntityAccess.GetRecord(this), "PACIENT_PHONE2")));
            }
        }
        
        public DateTypes.DateValue PlanDate
        {
            get
            {
                return ((DateTypes.DateValue)(FieldAccessor.GetField(EntityAccess.GetRecord(this), "DIRECT_PLAN_DATE")));
            }
        }
        
        public TextTypes.TextValue Ds1
        {
            get
            {
                return ((TextTypes.TextValue)(FieldAccessor.GetField(EntityAccess.GetRecord(this), "DIRECT_DS1")));
            }
        }
        
        public TextTypes.TextValue ResultCode
        {
            get
            {
                return ((TextTypes.TextValue)(FieldAccessor.GetField(EntityAccess.GetRecord(this), "DIRECT_RESULT_CODE")));
            }
        }
        
        public DateTypes.DateValue CorrectionDate
        {
            get
            {
                return ((DateTypes.DateValue)(FieldAccessor.GetField(EntityAccess.GetRecord(this), "CORRECTION_DATE")));
            }
        }
        
        public DictionaryCodes.CodeValue ResultSource
        {
            get
            {
                return ((DictionaryCodes.CodeValue)(FieldAccessor.GetField(EntityAccess.GetRecord(this), "DIRECT_RESULT_SOURCE")));
            }
        }
        
        public DictionaryCodes.CodeValue ResultReason
        {
            get
            {
                return ((DictionaryCodes.CodeValue)(FieldAccessor.GetField(EntityAccess.GetRecord(this), "DIRECT_RESULT_REASON")));
            }
        }
        
        public Profiles.Profile VmpProfile
        {
            get
            {
                // Unlike the scalar fields, reference fields are first passed through
                // ValueConverter.ToObject and then cast to the entity type. If the converter
                // yields null the property is null, and an object of another type makes the cast
                // throw.
                return ((Profiles.Profile)(ValueConverter.ToObject(FieldAccessor.GetField(EntityAccess.GetRecord(this), "DIRECT_VMP_PROFIL"))));
            }
            set
            {
                // Writes into the same named field the getter reads; the literal here, in the
                // getter and in VmpProfileField must stay identical.
                ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetRecord(this), "DIRECT_VMP_PROFIL"), value);
            }
        }
        
        public App.VmpTypes.VmpType VmpId
        {
            get
            {
                return ((App.VmpTypes.VmpType)(ValueConverter.ToObject(FieldAccessor.GetField(EntityAccess.GetRecord(this), "DIRECT_VMP_VID"))));
            }
            set
            {
                ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetRecord(this), "DIRECT_VMP_VID"), value);
            }
        }
        
        public VmpMethodModel.VmpMethod VmpMethod
        {
            get
            {
                return ((VmpMethodModel.VmpMethod)(ValueConverter.ToObject(FieldAccessor.GetField(EntityAccess.GetRecord(this), "DIRECT_VMP_METOD"))));
            }
            set
            {
                ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetRecord(this), "DIRECT_VMP_METOD"), value);
            }
        }
        
        public global::VmpDirect.VmpDirectRecord VmpDirect
        {
            get
            {
                // Inside this class the bare name VmpDirect would resolve to this property rather
                // than the namespace, which is why the type is written with global::.
                return ((global::VmpDirect.VmpDirectRecord)(ValueConverter.ToObject(FieldAccessor.GetField(EntityAccess.GetRecord(this), "VmpDirect"))));
            }
            set
            {
                ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetRecord(this), "VmpDirect"), value);
            }
        }
        
        public VmpDirectLists.VmpDirectList VmpDirectList
        {
            get
            {
                // Stored under "VmpDirectList", the same field name VmpDirectListFile.DirectList
                // uses.
                return ((VmpDirectLists.VmpDirectList)(ValueConverter.ToObject(FieldAccessor.GetField(EntityAccess.GetRecord(this), "VmpDirectList"))));
            }
            set
            {
                ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetRecord(this), "VmpDirectList"), value);
            }
        }
        
        public static VmpDirectCorrect Create(bool f = true, Domain.Session s = null)
        {
            // With no session the entity is made through EntityFactory.Create, and with one
            // through EntityLoader.Create bound to that session. f is passed on unchanged in both
            // branches, e.g. Create() calls EntityFactory.Create("IXRARIX.VMP_DIRECT_CORRECT",
            // true).
            return s == null
                       ? (VmpDirectCorrect)
                         EntityFactory.Create("IXRARIX.VMP_DIRECT_CORRECT", f)
                       : (VmpDirectCorrect)EntityLoader.Create(s, "IXRARIX.VMP_DIRECT_CORRECT", f);
        }
        
        public static VmpDirectCorrect FromKey(object f, Domain.Session s = null)
        {
            // Mirrors Create: EntityCreator.Load without a session, EntityFinder.Find within one,
            // with f passed on as the key. If the helper returns null, so does this method.
            return s == null
                       ? (VmpDirectCorrect)EntityCreator.Load("IXRARIX.VMP_DIRECT_CORRECT", f)
                       : (VmpDirectCorrect)EntityFinder.Find(s, "IXRARIX.VMP_DIRECT_CORRECT", f);
        }
        
        /// <summary>
        /// Each constant and its property hold separate copies of the same literal, and nothing
        /// ties them together, so renaming a field means editing both.
        /// </summary>
        public static readonly FieldNames.FieldName VmpDirectCorrectIdField = new FieldNames.FieldName("VmpDirectCorrectID");
        public static readonly FieldNames.FieldName PatientPhone1Field = new FieldNames.FieldName("PACIENT_PHONE1");
        public static readonly FieldNames.FieldName PatientPhone2Field = new FieldNames.FieldName("PACIENT_PHONE2");
        public static readonly FieldNames.FieldName PlanDateField = new FieldNames.FieldName("DIRECT_PLAN_DATE");
        public static readonly FieldNames.FieldName Ds1Field = new FieldNames.FieldName("DIRECT_DS1");
        public static readonly FieldNames.FieldName ResultCodeField = new FieldNames.FieldName("DIRECT_RESULT_CODE");
        public static readonly FieldNames.FieldName CorrectionDateField = new FieldNames.FieldName("CORRECTION_DATE");
        public static readonly FieldNames.FieldName ResultSourceField = new FieldNames.FieldName("DIRECT_RESULT_SOURCE");
        public static readonly FieldNames.FieldName ResultReasonField = new FieldNames.FieldName("DIRECT_RESULT_REASON");
        public static readonly FieldNames.FieldName VmpProfileField = new FieldNames.FieldName("DIRECT_VMP_PROFIL");
        public static readonly FieldNames.FieldName VmpIdField = new FieldNames.FieldName("DIRECT_VMP_VID");
        public static readonly FieldNames.FieldName VmpMethodField = new FieldNames.FieldName("DIRECT_VMP_METOD");
        public static readonly FieldNames.FieldName VmpDirectField = new FieldNames.FieldName("VmpDirect");
        public static readonly FieldNames.FieldName VmpDirectListField = new FieldNames.FieldName("VmpDirectList");
    }
}
