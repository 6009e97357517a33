/*
 * Wraps one stored row of "IXRARIX.O004_OKFS" as a typed entity with six columns. Accessors
 * resolve their column by literal name on each call and cast the value. Create and Fetch choose a
 * session-bound path only when a session is given. Column strings must match between the accessors
 * and the static constructor.
 */
namespace Classifiers.Okfs {
    using System;

    using RaldaVia.Entities;
    using RaldaVia.Expressions;
    using RaldaVia.SDProcessing;
    using System.Runtime.Serialization;

    [Serializable()]
    public partial class OkfsRecord : Common.Data.PersistentObjectBase {

        /// <summary>
        /// Binds a new instance to "IXRARIX.O004_OKFS"; the same name is repeated in Create and
        /// Fetch.
        /// </summary>
        public OkfsRecord() : 
                base("IXRARIX.O004_OKFS") {
        }

        /// <summary>
        /// Used by CreateFromCopy to bind a copy by data name instead of by session and key.
        /// </summary>
        protected OkfsRecord(string DataName) : 
                base(DataName) {
        }

        protected OkfsRecord(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : 
                base(od, apartment, pkValue) {
        }

        protected OkfsRecord(SerializationInfo info, StreamingContext context) : 
                base(info, context) {
        }

        /// <summary>
        /// Makes instances built from a stored record come back as OkfsRecord, so callers can cast
        /// the result and use these accessors.
        /// </summary>
        protected override EntityModels.EntityInstance CreateFromRecord(Data2.ObjectDefinition definition, Domain.Session session, object key) {
            return new OkfsRecord(definition, session, key);
        }

        protected override EntityModels.EntityInstance CreateFromCopy() {
            // The copy is built through the string constructor, using the name that
            // EntityHelper.osj returns for this instance.
            return new OkfsRecord(Runtime2.EntityHelper.osj(this));
        }

        /// <summary>
        /// Each call reads "KOD" afresh through FieldAccessor; a stored value of another type makes
        /// the TextValue cast throw.
        /// </summary>
        public __ne48c0643124cfecc19c98cff.TextValue Kod() {
            return ((__ne48c0643124cfecc19c98cff.TextValue)((object)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "KOD"))));
        }

        public __ne48c0643124cfecc19c98cff.TextValue Name() {
            return ((__ne48c0643124cfecc19c98cff.TextValue)((object)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "NAME1"))));
        }

        public __ne48c0643124cfecc19c98cff.TextValue Algorithm() {
            return ((__ne48c0643124cfecc19c98cff.TextValue)((object)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "ALG"))));
        }

        public __ne48c0643124cfecc19c98cff.TextValue ActName() {
            return ((__ne48c0643124cfecc19c98cff.TextValue)((object)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "NOMAKT"))));
        }

        /// <summary>
        /// STATUS is read as a CodeValue here, not as the MoneyValue that OkatoRecord uses for its
        /// STATUS column.
        /// </summary>
        public b1c603af8c644ee58514013cfeecb0ef.CodeValue Status() {
            return ((b1c603af8c644ee58514013cfeecb0ef.CodeValue)((object)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "STATUS"))));
        }

        public b48ed280d5714673a5a2285833469aac.DateValue UpdatedAt() {
            return ((b48ed280d5714673a5a2285833469aac.DateValue)((object)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "DATA_UPD"))));
        }

        /// <summary>
        /// Without a session EntityFactory creates the entity from the name; with one, EntityLoader
        /// creates it in that session. init is passed through on both paths.
        /// </summary>
        public static OkfsRecord Create(bool init = true, Domain.Session session = null) {
            if ((session == null)) {
                return ((OkfsRecord)((object)(Runtime2.EntityFactory.dffdc7d6626e4b2ab1668cda32eb71d1("IXRARIX.O004_OKFS", init))));
            }
            return ((OkfsRecord)((object)(Runtime2.EntityLoader.a3d150697eda48e7a22563eaa05ab009(session, "IXRARIX.O004_OKFS", init))));
        }

        /// <summary>
        /// Looks the row up by key with EntityCreator.osz when session is null, otherwise with
        /// EntityFinder in the given session.
        /// </summary>
        public static OkfsRecord Fetch(object key, Domain.Session session = null) {
            if ((session == null)) {
                return ((OkfsRecord)((object)(Runtime2.EntityCreator.osz("IXRARIX.O004_OKFS", key))));
            }
            return ((OkfsRecord)((object)(Runtime2.EntityFinder.ffbfc478bcc8460195cfd426f769bd60(session, "IXRARIX.O004_OKFS", key))));
        }

        /// <summary>
        /// Creates the six FieldName objects once per type, spelled exactly as the accessor
        /// strings.
        /// </summary>
        static OkfsRecord() {
            db587b9514704abd8ecfedcb36d3e23b = new FieldNames.FieldName("KOD");
            jdf = new FieldNames.FieldName("NAME1");
            jdg = new FieldNames.FieldName("ALG");
            jdh = new FieldNames.FieldName("NOMAKT");
            jdi = new FieldNames.FieldName("STATUS");
            jdj = new FieldNames.FieldName("DATA_UPD");
        }
    }
}
