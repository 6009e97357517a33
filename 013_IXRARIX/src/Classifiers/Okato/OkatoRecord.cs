/*
 * Wraps one stored row of the object "IXRARIX.O002_OKATO" as a typed entity. Each read accessor
 * looks its column up by a literal name through Runtime2.FieldAccessor on every call and casts the
 * result to a declared value type. The column string and the cast type must both match the stored
 * definition, or the cast throws InvalidCastException. Create and Fetch take a session-free path
 * when no session is passed and a session-bound path otherwise. The static constructor builds one
 * FieldName per column from the same strings the accessors use.
 */
namespace Classifiers.Okato {
    using System;

    using RaldaVia.Entities;
    using RaldaVia.Expressions;
    using RaldaVia.SDProcessing;
    using System.Runtime.Serialization;

    [Serializable()]
    public partial class OkatoRecord : Common.Data.PersistentObjectBase {

        /// <summary>
        /// Binds a new instance to the stored object "IXRARIX.O002_OKATO"; Create and Fetch use the
        /// same name, so a rename must be made in all three.
        /// </summary>
        public OkatoRecord() : 
                base("IXRARIX.O002_OKATO") {
        }

        /// <summary>
        /// Lets the copy path and derived types bind an instance to a data name other than the
        /// default one.
        /// </summary>
        protected OkatoRecord(string DataName) : 
                base(DataName) {
        }

        /// <summary>
        /// Used by CreateFromRecord to build an instance tied to a definition, a session and a
        /// primary-key value.
        /// </summary>
        protected OkatoRecord(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : 
                base(od, apartment, pkValue) {
        }

        /// <summary>
        /// Deserialization constructor; all serialized state is handed to the base class unchanged.
        /// </summary>
        protected OkatoRecord(SerializationInfo info, StreamingContext context) : 
                base(info, context) {
        }

        /// <summary>
        /// Overrides the base factory so that instances built from a stored record are OkatoRecord
        /// and keep these accessors, rather than a bare EntityInstance.
        /// </summary>
        protected override EntityModels.EntityInstance CreateFromRecord(Data2.ObjectDefinition definition, Domain.Session session, object key) {
            return new OkatoRecord(definition, session, key);
        }

        /// <summary>
        /// The value from EntityHelper.osj(this) can only match the string constructor, so the copy
        /// is bound by a data name rather than by session and key.
        /// </summary>
        protected override EntityModels.EntityInstance CreateFromCopy() {
            return new OkatoRecord(Runtime2.EntityHelper.osj(this));
        }

        /// <summary>
        /// Each accessor takes its column name as a literal such as "OkatoID"; renaming a column
        /// means changing that string here and in the static constructor.
        /// </summary>
        public Types.IdValue OkatoId() {
            return ((Types.IdValue)((object)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "OkatoID"))));
        }

        public __ne48c0643124cfecc19c98cff.TextValue Code() {
            return ((__ne48c0643124cfecc19c98cff.TextValue)((object)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "CODE"))));
        }

        public __ne48c0643124cfecc19c98cff.TextValue Territory() {
            return ((__ne48c0643124cfecc19c98cff.TextValue)((object)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "TER"))));
        }

        public __ne48c0643124cfecc19c98cff.TextValue Kod1() {
            return ((__ne48c0643124cfecc19c98cff.TextValue)((object)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "KOD1"))));
        }

        public __ne48c0643124cfecc19c98cff.TextValue Kod2() {
            return ((__ne48c0643124cfecc19c98cff.TextValue)((object)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "KOD2"))));
        }

        public __ne48c0643124cfecc19c98cff.TextValue Kod3() {
            return ((__ne48c0643124cfecc19c98cff.TextValue)((object)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "KOD3"))));
        }

        public __ne48c0643124cfecc19c98cff.TextValue Section() {
            return ((__ne48c0643124cfecc19c98cff.TextValue)((object)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "RAZDEL"))));
        }

        public __ne48c0643124cfecc19c98cff.TextValue Name() {
            return ((__ne48c0643124cfecc19c98cff.TextValue)((object)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "NAME1"))));
        }

        public __ne48c0643124cfecc19c98cff.TextValue Centre() {
            return ((__ne48c0643124cfecc19c98cff.TextValue)((object)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "CENTRUM"))));
        }

        public __ne48c0643124cfecc19c98cff.TextValue Description() {
            return ((__ne48c0643124cfecc19c98cff.TextValue)((object)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "NOMDESCR"))));
        }

        public __ne48c0643124cfecc19c98cff.TextValue ActName() {
            return ((__ne48c0643124cfecc19c98cff.TextValue)((object)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "NOMAKT"))));
        }

        /// <summary>
        /// STATUS is cast to MoneyValue here, while OkfsRecord casts its STATUS to CodeValue; each
        /// cast must match what the stored definition yields for that object.
        /// </summary>
        public __nc5b769568b2452f55dc268ed.MoneyValue Status() {
            return ((__nc5b769568b2452f55dc268ed.MoneyValue)((object)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "STATUS"))));
        }

        public b48ed280d5714673a5a2285833469aac.DateValue UpdatedAt() {
            return ((b48ed280d5714673a5a2285833469aac.DateValue)((object)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "DATA_UPD"))));
        }

        /// <summary>
        /// With no session the entity is built by EntityFactory from the object name alone; with a
        /// session, EntityLoader builds it inside that session. init is forwarded unchanged on both
        /// paths.
        /// </summary>
        public static OkatoRecord Create(bool init = true, Domain.Session session = null) {
            if ((session == null)) {
                return ((OkatoRecord)((object)(Runtime2.EntityFactory.dffdc7d6626e4b2ab1668cda32eb71d1("IXRARIX.O002_OKATO", init))));
            }
            return ((OkatoRecord)((object)(Runtime2.EntityLoader.a3d150697eda48e7a22563eaa05ab009(session, "IXRARIX.O002_OKATO", init))));
        }

        /// <summary>
        /// key is passed as given to either lookup: EntityCreator.osz when no session is supplied,
        /// otherwise EntityFinder inside that session.
        /// </summary>
        public static OkatoRecord Fetch(object key, Domain.Session session = null) {
            if ((session == null)) {
                return ((OkatoRecord)((object)(Runtime2.EntityCreator.osz("IXRARIX.O002_OKATO", key))));
            }
            return ((OkatoRecord)((object)(Runtime2.EntityFinder.ffbfc478bcc8460195cfd426f769bd60(session, "IXRARIX.O002_OKATO", key))));
        }

        /// <summary>
        /// Runs once before the type is first used and creates thirteen FieldName objects, one per
        /// column, with the same strings the accessors pass.
        /// </summary>
        static OkatoRecord() {
            jbt = new FieldNames.FieldName("OkatoID");
            ccf539bcfe8442daa97f885217dedce5 = new FieldNames.FieldName("CODE");
            a1bd3e9f91f24694a0ac5ac20e03ae44 = new FieldNames.FieldName("TER");
            jbu = new FieldNames.FieldName("KOD1");
            b2e4b527ad544837ac9901bb6ec960ee = new FieldNames.FieldName("KOD2");
            jbv = new FieldNames.FieldName("KOD3");
            jbw = new FieldNames.FieldName("RAZDEL");
            e620099f0a984e409186176aa9f70fb6 = new FieldNames.FieldName("NAME1");
            jbx = new FieldNames.FieldName("CENTRUM");
            jby = new FieldNames.FieldName("NOMDESCR");
            jbz = new FieldNames.FieldName("NOMAKT");
            a95818289e0944d284f3a85763248271 = new FieldNames.FieldName("STATUS");
            jca = new FieldNames.FieldName("DATA_UPD");
        }
    }
}
