/*
 * Represents one row of IXRARIX.RAD_LEG_NORM as a persistent record with an id, a norm label and
 * its full text. The three readers each read a named column through EntityAccess.phc and
 * FieldAccessor and cast the result. Fetch and FetchByKey switch between session-free and
 * session-bound loading depending on whether a session is given. CreateWith and CreateCopy let the
 * base produce new LegalNormRecord instances.
 */
namespace LegalNorms {
    using Data2;
    using EntityModels;
    using Domain;
    using Runtime2;
    using Common.Data;
    using Types;
    using FieldNames;
    using __ne48c0643124cfecc19c98cff;
    using System.Runtime.Serialization;
    using System;
    
    
    [Serializable()]
    public partial class LegalNormRecord : PersistentObjectBase {
        
        /// <summary>
        /// Binds the record to IXRARIX.RAD_LEG_NORM, which Fetch and FetchByKey repeat as a
        /// literal.
        /// </summary>
        public LegalNormRecord() : 
                base(@"IXRARIX.RAD_LEG_NORM") {
        }
        
        protected LegalNormRecord(string DataName) : 
                base(DataName) {
        }
        
        protected LegalNormRecord(ObjectDefinition od, Session apartment, object pkValue) : 
                base(od, apartment, pkValue) {
        }
        
        protected LegalNormRecord(SerializationInfo info, StreamingContext context) : 
                base(info, context) {
        }
        
        /// <summary>
        /// The override ensures that records created by the base from a definition, session and key
        /// are LegalNormRecord. Otherwise the casts in the static loaders would fail.
        /// </summary>
        protected override EntityInstance CreateWith(ObjectDefinition definition, Session session, object primaryKey) {
            return new LegalNormRecord(definition, session, primaryKey);
        }
        
        protected override EntityInstance CreateCopy() {
            // Goes through the one-argument string constructor, passing what EntityHelper.osj
            // yields for this record.
            return new LegalNormRecord(EntityHelper.osj(this));
        }
        
        public IdValue LegalNormId() {
            return ((IdValue)(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "LEGNORMID")));
        }
        
        /// <summary>
        /// LegalNorm and LegalNormText both return TextValue but read different columns, LEGNORM
        /// and TEXTLEGNORM. Swapping the strings would silently swap the values.
        /// </summary>
        public TextValue LegalNorm() {
            return ((TextValue)(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "LEGNORM")));
        }
        
        public TextValue LegalNormText() {
            return ((TextValue)(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "TEXTLEGNORM")));
        }
        
        /// <summary>
        /// Optional arguments mean Fetch() passes flag true with no session, which takes the
        /// EntityFactory branch.
        /// </summary>
        public static LegalNormRecord Fetch(bool flag = true, Session session = null) {
            if ((session == null)) {
                return ((LegalNormRecord)(EntityFactory.dffdc7d6626e4b2ab1668cda32eb71d1("IXRARIX.RAD_LEG_NORM", flag)));
            }
            else {
                return ((LegalNormRecord)(EntityLoader.a3d150697eda48e7a22563eaa05ab009(session, "IXRARIX.RAD_LEG_NORM", flag)));
            }
        }
        
        /// <summary>
        /// key is passed untyped, so its form is only checked by the called loader. The result is
        /// cast to LegalNormRecord, and a null passes through.
        /// </summary>
        public static LegalNormRecord FetchByKey(object key, Session session = null) {
            if ((session == null)) {
                return ((LegalNormRecord)(EntityCreator.osz("IXRARIX.RAD_LEG_NORM", key)));
            }
            else {
                return ((LegalNormRecord)(EntityFinder.ffbfc478bcc8460195cfd426f769bd60(session, "IXRARIX.RAD_LEG_NORM", key)));
            }
        }
        
        /// <summary>
        /// Builds the three FieldName objects once per type. Their strings are the same columns the
        /// readers use.
        /// </summary>
        static LegalNormRecord() {
            oag = new FieldName("LEGNORMID");
            oah = new FieldName("LEGNORM");
            oai = new FieldName("TEXTLEGNORM");
        }
    }
}
