/*
 * Wraps one stored row of "IXRARIX.O003_OKVED" as a typed entity that, besides scalar columns,
 * links to another OkvedRecord through ParentID and exposes a Children collection. Scalar
 * accessors read a column by literal name and cast it directly. Parent instead runs the raw field
 * through ValueConverter.ovy before casting, and SetParent writes the same ParentID field through
 * ValueWriter. Create and Fetch switch to session-bound calls only when a session is passed. The
 * static constructor registers a FieldName for every column, including the two relation fields.
 */
namespace Classifiers.Okved {
    using System;

    using RaldaVia.Entities;
    using RaldaVia.Expressions;
    using RaldaVia.SDProcessing;
    using System.Runtime.Serialization;

    [Serializable()]
    public partial class OkvedRecord : Common.Data.PersistentObjectBase {

        /// <summary>
        /// Binds a new instance to "IXRARIX.O003_OKVED"; Create and Fetch repeat this name and must
        /// stay in step with it.
        /// </summary>
        public OkvedRecord() : 
                base("IXRARIX.O003_OKVED") {
        }

        /// <summary>
        /// Used by CreateFromCopy to bind a copy by data name instead of by session and key.
        /// </summary>
        protected OkvedRecord(string DataName) : 
                base(DataName) {
        }

        protected OkvedRecord(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : 
                base(od, apartment, pkValue) {
        }

        protected OkvedRecord(SerializationInfo info, StreamingContext context) : 
                base(info, context) {
        }

        /// <summary>
        /// Returns OkvedRecord, so entities built from a stored record support Parent, Children and
        /// the other accessors here.
        /// </summary>
        protected override EntityModels.EntityInstance CreateFromRecord(Data2.ObjectDefinition definition, Domain.Session session, object key) {
            return new OkvedRecord(definition, session, key);
        }

        protected override EntityModels.EntityInstance CreateFromCopy() {
            // The copy goes through the string constructor, using the name EntityHelper.osj yields
            // for this instance.
            return new OkvedRecord(Runtime2.EntityHelper.osj(this));
        }

        public __ne48c0643124cfecc19c98cff.TextValue Kod() {
            return ((__ne48c0643124cfecc19c98cff.TextValue)((object)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "KOD"))));
        }

        /// <summary>
        /// LeftIndex, RightIndex and TreeLevel all come back as CodeValue; changing one column's
        /// stored type means changing its cast here as well.
        /// </summary>
        public b1c603af8c644ee58514013cfeecb0ef.CodeValue LeftIndex() {
            return ((b1c603af8c644ee58514013cfeecb0ef.CodeValue)((object)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "LeftIndex"))));
        }

        public b1c603af8c644ee58514013cfeecb0ef.CodeValue RightIndex() {
            return ((b1c603af8c644ee58514013cfeecb0ef.CodeValue)((object)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "RightIndex"))));
        }

        public b1c603af8c644ee58514013cfeecb0ef.CodeValue TreeLevel() {
            return ((b1c603af8c644ee58514013cfeecb0ef.CodeValue)((object)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "TreeLevel"))));
        }

        public __ne48c0643124cfecc19c98cff.TextValue Name() {
            return ((__ne48c0643124cfecc19c98cff.TextValue)((object)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "NAME1"))));
        }

        public __ne48c0643124cfecc19c98cff.TextValue Description() {
            return ((__ne48c0643124cfecc19c98cff.TextValue)((object)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "NOMDESCR"))));
        }

        public __ne48c0643124cfecc19c98cff.TextValue ActName() {
            return ((__ne48c0643124cfecc19c98cff.TextValue)((object)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "NOMAKT"))));
        }

        /// <summary>
        /// DATA_UPD is cast to TextValue here, while OkatoRecord and OkfsRecord cast their DATA_UPD
        /// to DateValue; the cast must match this object's stored definition.
        /// </summary>
        public __ne48c0643124cfecc19c98cff.TextValue UpdatedAt() {
            return ((__ne48c0643124cfecc19c98cff.TextValue)((object)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "DATA_UPD"))));
        }

        /// <summary>
        /// This CodeValue is declared in a different namespace from the one used for LeftIndex,
        /// RightIndex and TreeLevel, so the two types are distinct and not interchangeable.
        /// </summary>
        public d750f4b30bed4173934c2a4d543d0eb1.CodeValue Status() {
            return ((d750f4b30bed4173934c2a4d543d0eb1.CodeValue)((object)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "STATUS"))));
        }

        /// <summary>
        /// Unlike the scalar accessors, the ParentID field is passed through ValueConverter.ovy
        /// first, and only that converted result is cast to OkvedRecord.
        /// </summary>
        public OkvedRecord Parent() {
            return ((OkvedRecord)(Runtime2.ValueConverter.ovy(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "ParentID"))));
        }

        /// <summary>
        /// Writes through the same ParentID field that Parent reads, passing value as given to
        /// ValueWriter.
        /// </summary>
        public void SetParent(OkvedRecord value) {
            Runtime2.ValueWriter.d241e3c6622143849c6b468cb0d0662c(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "ParentID"), value);
        }

        /// <summary>
        /// Reads the "Children" field as an EntityCollection on each call; its contents are not
        /// filtered or typed here.
        /// </summary>
        public __nef40760483bc017dbaefce9e.EntityCollection Children() {
            return ((__nef40760483bc017dbaefce9e.EntityCollection)((object)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "Children"))));
        }

        /// <summary>
        /// A null session sends creation to EntityFactory by name; otherwise EntityLoader creates
        /// the entity inside that session. init is forwarded on both paths.
        /// </summary>
        public static OkvedRecord Create(bool init = true, Domain.Session session = null) {
            if ((session == null)) {
                return ((OkvedRecord)((object)(Runtime2.EntityFactory.dffdc7d6626e4b2ab1668cda32eb71d1("IXRARIX.O003_OKVED", init))));
            }
            return ((OkvedRecord)((object)(Runtime2.EntityLoader.a3d150697eda48e7a22563eaa05ab009(session, "IXRARIX.O003_OKVED", init))));
        }

        /// <summary>
        /// key goes unchanged to EntityCreator.osz when no session is given, or to EntityFinder
        /// within the session.
        /// </summary>
        public static OkvedRecord Fetch(object key, Domain.Session session = null) {
            if ((session == null)) {
                return ((OkvedRecord)((object)(Runtime2.EntityCreator.osz("IXRARIX.O003_OKVED", key))));
            }
            return ((OkvedRecord)((object)(Runtime2.EntityFinder.ffbfc478bcc8460195cfd426f769bd60(session, "IXRARIX.O003_OKVED", key))));
        }

        /// <summary>
        /// Creates eleven FieldName objects once per type, nine for scalar columns plus ParentID
        /// and Children, each spelled as in the accessors.
        /// </summary>
        static OkvedRecord() {
            jck = new FieldNames.FieldName("KOD");
            jcl = new FieldNames.FieldName("LeftIndex");
            jcm = new FieldNames.FieldName("RightIndex");
            jcn = new FieldNames.FieldName("TreeLevel");
            jco = new FieldNames.FieldName("NAME1");
            jcp = new FieldNames.FieldName("NOMDESCR");
            jcq = new FieldNames.FieldName("NOMAKT");
            jcr = new FieldNames.FieldName("DATA_UPD");
            jcs = new FieldNames.FieldName("STATUS");
            b05d8e13a9474d9593a8fe0a35afd0fe = new FieldNames.FieldName("ParentID");
            jct = new FieldNames.FieldName("Children");
        }
    }
}
