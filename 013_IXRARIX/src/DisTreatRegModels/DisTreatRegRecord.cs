/*
 * Exposes one persistent record bound to the "IXRARIX.V030_DIS_TREAT_REG" definition through
 * typed, read-only field accessors. Callers get instances from OpenDefault or OpenByKey. Each of
 * these calls a session-free helper when no Session is passed, or a session-taking helper
 * otherwise, then casts the result to this type. Every property looks its field up by a string
 * name on each read. The static constructor builds FieldName keys for the same names once, before
 * the type is first used.
 */
using System;
using Common.Data;
using Data2;
using Domain;
using EntityModels;
using FieldNames;
using Runtime2;
using Types;
using b1c603af8c644ee58514013cfeecb0ef;
using __ne48c0643124cfecc19c98cff;
using b48ed280d5714673a5a2285833469aac;

namespace DisTreatRegModels
{
    [Serializable]
    public partial class DisTreatRegRecord : PersistentObjectBase
    {
        /// <summary>
        /// The parameterless constructor binds the record to the "IXRARIX.V030_DIS_TREAT_REG"
        /// definition, which the open methods also name.
        /// </summary>
        public DisTreatRegRecord() : base("IXRARIX.V030_DIS_TREAT_REG") { }
        /// <summary>
        /// Lets a derived type bind to a definition name other than the default one.
        /// </summary>
        protected DisTreatRegRecord(string DataName) : base(DataName) { }
        /// <summary>
        /// CreateFromParts calls this constructor so the base machinery can build this type from a
        /// definition, a session and a primary key value.
        /// </summary>
        protected DisTreatRegRecord(ObjectDefinition od, Session apartment, object pkValue) : base(od, apartment, pkValue) { }
        /// <summary>
        /// Deserialization constructor; it passes the stored data on to the base class.
        /// </summary>
        protected DisTreatRegRecord(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }

        /// <summary>
        /// Without this override, instances the base creates would not come back as
        /// DisTreatRegRecord and the casts in the open methods would fail.
        /// </summary>
        protected override EntityInstance CreateFromParts(ObjectDefinition f, Session s, object ap) { return new DisTreatRegRecord(f, s, ap); }

        protected override EntityInstance CreateCopy() { return new DisTreatRegRecord(EntityHelper.osj(this)); }

        public static DisTreatRegRecord OpenDefault(bool inKey = true, Session s = null)
        {
            // inKey defaults to true and goes through unchanged. In both branches the cast throws
            // InvalidCastException if the returned object is not a DisTreatRegRecord.
            return s == null ?
                    (DisTreatRegRecord)EntityFactory.dffdc7d6626e4b2ab1668cda32eb71d1("IXRARIX.V030_DIS_TREAT_REG", inKey) :
                    (DisTreatRegRecord)EntityLoader.a3d150697eda48e7a22563eaa05ab009(s, "IXRARIX.V030_DIS_TREAT_REG", inKey);
        }


        public static DisTreatRegRecord OpenByKey(object inKeyValue, Session s = null)
        {
            // This uses the same split as OpenDefault. Without a session the key value goes to
            // EntityCreator.osz; with one, the session and key go to EntityFinder.
            return s == null ?
                    (DisTreatRegRecord)EntityCreator.osz("IXRARIX.V030_DIS_TREAT_REG", inKeyValue) :
                    (DisTreatRegRecord)EntityFinder.ffbfc478bcc8460195cfd426f769bd60(s, "IXRARIX.V030_DIS_TREAT_REG", inKeyValue);
        }
        /// <summary>
        /// These literals must match the definition's field names exactly. A null result casts to
        /// null, and an object of another value type throws.
        /// </summary>
        public IdValue V030DisTreatRegID { get { return (IdValue)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "V030DisTreatRegID"); } }
        public TextValue SchemCode { get { return (TextValue)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "SchemCode"); } }
        public TextValue Scheme { get { return (TextValue)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "Scheme"); } }
        public CodeValue DegreeSeverity { get { return (CodeValue)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "DegreeSeverity"); } }
        public TextValue COMMENT { get { return (TextValue)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "COMMENT"); } }
        /// <summary>
        /// The C# names differ from the field names here: DateBegin reads "DATEBEG" and DateEnd
        /// reads "DATEEND".
        /// </summary>
        public DateValue DateBegin { get { return (DateValue)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "DATEBEG"); } }
        public DateValue DateEnd { get { return (DateValue)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "DATEEND"); } }

        /// <summary>
        /// The strings here mirror the ones the properties pass, so renaming a field means changing
        /// both places.
        /// </summary>
        static DisTreatRegRecord()
        {
            v030DisTreatRegIdKey = new FieldName("V030DisTreatRegID");
            schemCodeKey = new FieldName("SchemCode");
            schemeKey = new FieldName("Scheme");
            degreeSeverityKey = new FieldName("DegreeSeverity");
            commentKey = new FieldName("COMMENT");
            dateBegKey = new FieldName("DATEBEG");
            dateEndKey = new FieldName("DATEEND");
        }
    }
}
