/*
 * Wraps the persistent record for the "IXRARIX.V032_DRUG_GR_REG" definition. Instances come from
 * OpenDefault or OpenByKey, which pick a helper by whether a Session was given and cast its
 * result. Properties read fields by string name on every access. One pair of methods gets and sets
 * a DisTreatRegRecord through the "SchemCode" field, so this type depends on the DisTreatRegModels
 * namespace. The static constructor prepares FieldName keys for all six names the accessors use.
 */
using System;
using Common.Data;
using Data2;
using Domain;
using EntityModels;
using FieldNames;
using Runtime2;
using Types;
using __ne48c0643124cfecc19c98cff;
using b48ed280d5714673a5a2285833469aac;
using DisTreatRegModels;

namespace DrugGroupRegModels
{
    [Serializable]
    public partial class DrugGroupRegRecord : PersistentObjectBase
    {
        /// <summary>
        /// The parameterless constructor binds the record to the "IXRARIX.V032_DRUG_GR_REG"
        /// definition, which the open methods also use.
        /// </summary>
        public DrugGroupRegRecord() : base("IXRARIX.V032_DRUG_GR_REG") { }
        /// <summary>
        /// Protected so that only derived types can bind to a different definition name.
        /// </summary>
        protected DrugGroupRegRecord(string DataName) : base(DataName) { }
        /// <summary>
        /// CreateFromParts builds instances through this constructor when the base supplies the
        /// definition, session and key.
        /// </summary>
        protected DrugGroupRegRecord(ObjectDefinition od, Session apartment, object pkValue) : base(od, apartment, pkValue) { }
        protected DrugGroupRegRecord(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }

        /// <summary>
        /// Returning the concrete type here is what lets the casts in OpenDefault and OpenByKey
        /// succeed.
        /// </summary>
        protected override EntityInstance CreateFromParts(ObjectDefinition f, Session s, object ap) { return new DrugGroupRegRecord(f, s, ap); }

        protected override EntityInstance CreateCopy() { return new DrugGroupRegRecord(EntityHelper.osj(this)); }

        public static DrugGroupRegRecord OpenDefault(bool inKey = true, Session s = null)
        {
            // With a null session the call needs only the definition name and inKey; otherwise the
            // session is passed first. A returned object of another type makes the cast throw.
            return s == null ?
                    (DrugGroupRegRecord)EntityFactory.dffdc7d6626e4b2ab1668cda32eb71d1("IXRARIX.V032_DRUG_GR_REG", inKey) :
                    (DrugGroupRegRecord)EntityLoader.a3d150697eda48e7a22563eaa05ab009(s, "IXRARIX.V032_DRUG_GR_REG", inKey);
        }


        public static DrugGroupRegRecord OpenByKey(object inKeyValue, Session s = null)
        {
            // The null check on s selects EntityCreator.osz or EntityFinder; the key value is
            // passed unchanged in both cases.
            return s == null ?
                    (DrugGroupRegRecord)EntityCreator.osz("IXRARIX.V032_DRUG_GR_REG", inKeyValue) :
                    (DrugGroupRegRecord)EntityFinder.ffbfc478bcc8460195cfd426f769bd60(s, "IXRARIX.V032_DRUG_GR_REG", inKeyValue);
        }
        /// <summary>
        /// Each read makes a new lookup by literal name, with no caching; a mismatched name or
        /// value type shows up only at run time.
        /// </summary>
        public IdValue V032DrugGrRegID { get { return (IdValue)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "V032DrugGrRegID"); } }
        public TextValue ScheDrugGrCd { get { return (TextValue)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "ScheDrugGrCd"); } }
        public TextValue Name { get { return (TextValue)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "Name"); } }
        public DateValue DateBegin { get { return (DateValue)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "DATEBEG"); } }
        public DateValue DateEnd { get { return (DateValue)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "DATEEND"); } }
        /// <summary>
        /// Reads the "SchemCode" field, converts it with ValueConverter.ovy and casts the result to
        /// DisTreatRegRecord, which has a SchemCode field of its own. A converted value of another
        /// type throws InvalidCastException.
        /// </summary>
        public DisTreatRegRecord GetDisTreatRegLink() { return (DisTreatRegRecord)ValueConverter.ovy(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "SchemCode")); }
        /// <summary>
        /// Writes through the same "SchemCode" lookup as the getter, so both methods must keep
        /// using one field name.
        /// </summary>
        public void SetDisTreatRegLink(DisTreatRegRecord value) { ValueWriter.d241e3c6622143849c6b468cb0d0662c(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "SchemCode"), value); }

        static DrugGroupRegRecord()
        {
            // The last key, "SchemCode", covers the field that the link methods read and write
            // rather than a plain property.
            drugGrRegIdKey = new FieldName("V032DrugGrRegID");
            scheDrugGrCdKey = new FieldName("ScheDrugGrCd");
            nameKey = new FieldName("Name");
            dateBegKey = new FieldName("DATEBEG");
            dateEndKey = new FieldName("DATEEND");
            schemCodeKey = new FieldName("SchemCode");
        }
    }
}
