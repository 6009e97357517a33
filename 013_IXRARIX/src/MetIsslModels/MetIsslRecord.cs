/*
 * Provides the record type for the "IXRARIX.V029_MET_ISSL" definition. OpenDefault and OpenByKey
 * each branch on whether a Session was supplied and cast the helper's result to MetIsslRecord. The
 * five properties fetch their fields by string name on every read. The static constructor builds
 * matching FieldName keys once per type.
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

namespace MetIsslModels
{
    [Serializable]
    public partial class MetIsslRecord : PersistentObjectBase
    {
        /// <summary>
        /// The parameterless constructor binds the record to the "IXRARIX.V029_MET_ISSL"
        /// definition, and the open methods below use the same name, so both must change together.
        /// </summary>
        public MetIsslRecord() : base("IXRARIX.V029_MET_ISSL") { }
        /// <summary>
        /// Lets derived types name a different definition.
        /// </summary>
        protected MetIsslRecord(string DataName) : base(DataName) { }
        protected MetIsslRecord(ObjectDefinition od, Session apartment, object pkValue) : base(od, apartment, pkValue) { }
        protected MetIsslRecord(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }

        /// <summary>
        /// Ensures base-created instances are MetIsslRecord, which the open methods' casts rely on.
        /// </summary>
        protected override EntityInstance CreateFromParts(ObjectDefinition f, Session s, object ap) { return new MetIsslRecord(f, s, ap); }

        protected override EntityInstance CreateCopy() { return new MetIsslRecord(EntityHelper.osj(this)); }

        public static MetIsslRecord OpenDefault(bool inKey = true, Session s = null)
        {
            // inKey defaults to true. The cast throws if the helper returns another type.
            return s == null ?
                    (MetIsslRecord)EntityFactory.dffdc7d6626e4b2ab1668cda32eb71d1("IXRARIX.V029_MET_ISSL", inKey) :
                    (MetIsslRecord)EntityLoader.a3d150697eda48e7a22563eaa05ab009(s, "IXRARIX.V029_MET_ISSL", inKey);
        }


        public static MetIsslRecord OpenByKey(object inKeyValue, Session s = null)
        {
            // The key value is passed unchanged, with the session as the first argument when one
            // is given.
            return s == null ?
                    (MetIsslRecord)EntityCreator.osz("IXRARIX.V029_MET_ISSL", inKeyValue) :
                    (MetIsslRecord)EntityFinder.ffbfc478bcc8460195cfd426f769bd60(s, "IXRARIX.V029_MET_ISSL", inKeyValue);
        }
        public IdValue V029MetIsslID { get { return (IdValue)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "V029MetIsslID"); } }
        public CodeValue IDMET { get { return (CodeValue)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "IDMET"); } }
        public TextValue N_MET { get { return (TextValue)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "N_MET"); } }
        /// <summary>
        /// Unlike the other record types, these properties keep the stored names DATEBEG and
        /// DATEEND as their C# names.
        /// </summary>
        public DateValue DATEBEG { get { return (DateValue)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "DATEBEG"); } }
        public DateValue DATEEND { get { return (DateValue)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "DATEEND"); } }

        static MetIsslRecord()
        {
            // The key strings match those the properties pass, so a rename has to touch both.
            metIsslIdKey = new FieldName("V029MetIsslID");
            idMetKey = new FieldName("IDMET");
            nMetKey = new FieldName("N_MET");
            dateBegKey = new FieldName("DATEBEG");
            dateEndKey = new FieldName("DATEEND");
        }
    }
}
