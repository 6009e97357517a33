/*
 * Holds one row of IXRARIX.RAD_PROSE_OFF as a persistent record with a code, contact details, a
 * type id and a comment. Every reader passes EntityAccess.phc(this) and a column name to
 * FieldAccessor and casts the returned object to CodeValue, TextValue or IdValue. The static Fetch
 * and FetchByKey use session-free loaders when session is null and session-bound loaders
 * otherwise, then cast to this type. The static constructor prepares FieldName objects for the
 * eight columns the readers use.
 */
namespace ProseOffices {
    using Data2;
    using EntityModels;
    using Domain;
    using Runtime2;
    using Common.Data;
    using Types;
    using FieldNames;
    using b1c603af8c644ee58514013cfeecb0ef;
    using __ne48c0643124cfecc19c98cff;
    using System.Runtime.Serialization;
    using System;
    
    
    [Serializable()]
    public partial class ProseOfficeRecord : PersistentObjectBase {
        
        /// <summary>
        /// Data name IXRARIX.RAD_PROSE_OFF is repeated as a literal in Fetch and FetchByKey and
        /// must stay in step.
        /// </summary>
        public ProseOfficeRecord() : 
                base(@"IXRARIX.RAD_PROSE_OFF") {
        }
        
        /// <summary>
        /// Allows binding to another data name. It is also what CreateCopy's one-argument
        /// construction resolves to.
        /// </summary>
        protected ProseOfficeRecord(string DataName) : 
                base(DataName) {
        }
        
        protected ProseOfficeRecord(ObjectDefinition od, Session apartment, object pkValue) : 
                base(od, apartment, pkValue) {
        }
        
        protected ProseOfficeRecord(SerializationInfo info, StreamingContext context) : 
                base(info, context) {
        }
        
        /// <summary>
        /// The base uses this to create instances for a definition, session and primary key.
        /// Returning ProseOfficeRecord keeps the casts in the static loaders valid.
        /// </summary>
        protected override EntityInstance CreateWith(ObjectDefinition definition, Session session, object primaryKey) {
            return new ProseOfficeRecord(definition, session, primaryKey);
        }
        
        protected override EntityInstance CreateCopy() {
            // The copy is built through the string constructor from the value EntityHelper.osj
            // returns for this record.
            return new ProseOfficeRecord(EntityHelper.osj(this));
        }
        
        /// <summary>
        /// CodeValue is unqualified and resolves through this file's using directives. A stored
        /// value of another type makes the cast throw InvalidCastException.
        /// </summary>
        public CodeValue ProseCode() {
            return ((CodeValue)(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "COD_PROSE")));
        }
        
        public TextValue ProseName() {
            return ((TextValue)(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "NAMPROSE_OFF")));
        }
        
        public TextValue ProseAddress() {
            return ((TextValue)(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "ADDRPROSE_OFF")));
        }
        
        public TextValue ProsePhone() {
            return ((TextValue)(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "PHONEPROSE_OFF")));
        }
        
        public TextValue ProseFax() {
            return ((TextValue)(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "FAXPROSE_OFF")));
        }
        
        public TextValue ProseEmail() {
            return ((TextValue)(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "EMAILPROSE_OFF")));
        }
        
        /// <summary>
        /// Returns the PROSEOFFTID column as an IdValue. A non-IdValue stored there throws at the
        /// cast.
        /// </summary>
        public IdValue ProseTypeId() {
            return ((IdValue)(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "PROSEOFFTID")));
        }
        
        /// <summary>
        /// The column name is written in mixed case, unlike the upper-case names above. This reader
        /// and the matching static FieldName both use that exact spelling.
        /// </summary>
        public TextValue Comment() {
            return ((TextValue)(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "Comment")));
        }
        
        /// <summary>
        /// Calling Fetch() with no arguments passes flag true and takes the EntityFactory branch.
        /// Supplying a session switches to EntityLoader with the same data name.
        /// </summary>
        public static ProseOfficeRecord Fetch(bool flag = true, Session session = null) {
            if ((session == null)) {
                return ((ProseOfficeRecord)(EntityFactory.dffdc7d6626e4b2ab1668cda32eb71d1("IXRARIX.RAD_PROSE_OFF", flag)));
            }
            else {
                return ((ProseOfficeRecord)(EntityLoader.a3d150697eda48e7a22563eaa05ab009(session, "IXRARIX.RAD_PROSE_OFF", flag)));
            }
        }
        
        /// <summary>
        /// The key is untyped and handed straight to EntityCreator or EntityFinder. Whichever runs,
        /// a null result is returned unchanged.
        /// </summary>
        public static ProseOfficeRecord FetchByKey(object key, Session session = null) {
            if ((session == null)) {
                return ((ProseOfficeRecord)(EntityCreator.osz("IXRARIX.RAD_PROSE_OFF", key)));
            }
            else {
                return ((ProseOfficeRecord)(EntityFinder.ffbfc478bcc8460195cfd426f769bd60(session, "IXRARIX.RAD_PROSE_OFF", key)));
            }
        }
        
        /// <summary>
        /// Runs once before first use of the type and builds eight FieldName objects. Each string
        /// equals the column literal in its reader, including the mixed-case Comment.
        /// </summary>
        static ProseOfficeRecord() {
            oaq = new FieldName("COD_PROSE");
            oar = new FieldName("NAMPROSE_OFF");
            ca7d2223b2524665a5810fc303d81b92 = new FieldName("ADDRPROSE_OFF");
            b3932ca704e64489ba45db30102a6be9 = new FieldName("PHONEPROSE_OFF");
            oas = new FieldName("FAXPROSE_OFF");
            oat = new FieldName("EMAILPROSE_OFF");
            oau = new FieldName("PROSEOFFTID");
            oav = new FieldName("Comment");
        }
    }
}
