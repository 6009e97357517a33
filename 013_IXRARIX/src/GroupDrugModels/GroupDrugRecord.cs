/*
 * Represents a record of the "IXRARIX.V031_GROUP_DRUG" definition, reached through OpenDefault or
 * OpenByKey. Each of these hands the definition name to a session-free helper when s is null, or
 * to a session-bound helper otherwise. Typed properties then read the fields by string name,
 * including a FlagValue field next to code, text and date fields. The static constructor sets up a
 * FieldName key for each accessed name before the type is first used.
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
using __n3bc8671d28339bdca1440b46;

namespace GroupDrugModels
{
    [Serializable]
    public partial class GroupDrugRecord : PersistentObjectBase
    {
        /// <summary>
        /// The parameterless constructor binds the record to the "IXRARIX.V031_GROUP_DRUG"
        /// definition, the same name the open methods pass.
        /// </summary>
        public GroupDrugRecord() : base("IXRARIX.V031_GROUP_DRUG") { }
        /// <summary>
        /// Used by derived types that bind to another definition name.
        /// </summary>
        protected GroupDrugRecord(string DataName) : base(DataName) { }
        protected GroupDrugRecord(ObjectDefinition od, Session apartment, object pkValue) : base(od, apartment, pkValue) { }
        protected GroupDrugRecord(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }

        /// <summary>
        /// Keeps instances made by the base class typed as GroupDrugRecord.
        /// </summary>
        protected override EntityInstance CreateFromParts(ObjectDefinition f, Session s, object ap) { return new GroupDrugRecord(f, s, ap); }

        protected override EntityInstance CreateCopy() { return new GroupDrugRecord(EntityHelper.osj(this)); }

        public static GroupDrugRecord OpenDefault(bool inKey = true, Session s = null)
        {
            // Omitting s selects the EntityFactory path, and passing a session selects
            // EntityLoader. A result that is not a GroupDrugRecord throws on the cast.
            return s == null ?
                    (GroupDrugRecord)EntityFactory.dffdc7d6626e4b2ab1668cda32eb71d1("IXRARIX.V031_GROUP_DRUG", inKey) :
                    (GroupDrugRecord)EntityLoader.a3d150697eda48e7a22563eaa05ab009(s, "IXRARIX.V031_GROUP_DRUG", inKey);
        }


        public static GroupDrugRecord OpenByKey(object inKeyValue, Session s = null)
        {
            // The key value reaches EntityCreator.osz or EntityFinder unchanged, and the choice
            // depends only on whether s is null.
            return s == null ?
                    (GroupDrugRecord)EntityCreator.osz("IXRARIX.V031_GROUP_DRUG", inKeyValue) :
                    (GroupDrugRecord)EntityFinder.ffbfc478bcc8460195cfd426f769bd60(s, "IXRARIX.V031_GROUP_DRUG", inKeyValue);
        }
        public IdValue V031GroupDrugID { get { return (IdValue)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "V031GroupDrugID"); } }
        public CodeValue DrugGroupCode { get { return (CodeValue)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "DrugGroupCode"); } }
        public TextValue DrugGroup { get { return (TextValue)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "DrugGroup"); } }
        /// <summary>
        /// ManIndMNN is the only FlagValue accessor among these records; the cast fails if the
        /// field holds another value type.
        /// </summary>
        public FlagValue ManIndMNN { get { return (FlagValue)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "ManIndMNN"); } }
        /// <summary>
        /// The property names differ from the stored names "DATEBEG" and "DATEEND", which the keys
        /// below also use.
        /// </summary>
        public DateValue DateBegin { get { return (DateValue)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "DATEBEG"); } }
        public DateValue DateEnd { get { return (DateValue)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "DATEEND"); } }

        static GroupDrugRecord()
        {
            // Each key string must match the literal its property passes.
            groupDrugIdKey = new FieldName("V031GroupDrugID");
            drugGroupCodeKey = new FieldName("DrugGroupCode");
            drugGroupKey = new FieldName("DrugGroup");
            manIndMnnKey = new FieldName("ManIndMNN");
            dateBegKey = new FieldName("DATEBEG");
            dateEndKey = new FieldName("DATEEND");
        }
    }
}
