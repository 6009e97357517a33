/*
 * Wraps one row of the IXRARIX.RAD_IST data as a persistent record that exposes its code, name,
 * tax number, contact details and id. Every reader follows the same route: EntityAccess.phc(this)
 * and a column name go into FieldAccessor, and the object that comes back is cast to CodeValue,
 * TextValue or IdValue. The static loaders choose a session-free or session-bound call by checking
 * whether session is null. The static constructor builds FieldName objects for the same eight
 * columns the readers use.
 */
namespace Institutions {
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
    public partial class InstitutionRecord : PersistentObjectBase {
        
        /// <summary>
        /// Data name IXRARIX.RAD_IST must stay identical to the literal used in Fetch and
        /// FetchByKey.
        /// </summary>
        public InstitutionRecord() : 
                base(@"IXRARIX.RAD_IST") {
        }
        
        /// <summary>
        /// Lets subclasses bind to another data name. The one-argument construction in CreateCopy
        /// also lands here.
        /// </summary>
        protected InstitutionRecord(string DataName) : 
                base(DataName) {
        }
        
        protected InstitutionRecord(ObjectDefinition od, Session apartment, object pkValue) : 
                base(od, apartment, pkValue) {
        }
        
        protected InstitutionRecord(SerializationInfo info, StreamingContext context) : 
                base(info, context) {
        }
        
        /// <summary>
        /// The base calls this whenever it needs a fresh instance for a definition, session and
        /// primary key. Returning InstitutionRecord keeps the result castable by Fetch and
        /// FetchByKey.
        /// </summary>
        protected override EntityInstance CreateWith(ObjectDefinition definition, Session session, object primaryKey) {
            return new InstitutionRecord(definition, session, primaryKey);
        }
        
        protected override EntityInstance CreateCopy() {
            // The copy goes through the string data-name constructor, with the value
            // EntityHelper.osj returns for this instance.
            return new InstitutionRecord(EntityHelper.osj(this));
        }
        
        /// <summary>
        /// CodeValue is unqualified here, so it binds through the imported namespaces. Changing
        /// those using directives can change the cast target.
        /// </summary>
        public CodeValue InstitutionCode() {
            return ((CodeValue)(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "COD_IST")));
        }
        
        public TextValue InstitutionName() {
            return ((TextValue)(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "NAME")));
        }
        
        /// <summary>
        /// INN is read as a CodeValue rather than TextValue. If the stored object is not a
        /// CodeValue, the cast throws.
        /// </summary>
        public CodeValue Inn() {
            return ((CodeValue)(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "INN")));
        }
        
        public TextValue Address() {
            return ((TextValue)(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "ADDRIST")));
        }
        
        public TextValue Phone() {
            return ((TextValue)(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "PHONEIST")));
        }
        
        public TextValue Fax() {
            return ((TextValue)(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "FAXIST")));
        }
        
        public TextValue Email() {
            return ((TextValue)(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "EMAILIST")));
        }
        
        public IdValue InstitutionId() {
            return ((IdValue)(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "ISTID")));
        }
        
        /// <summary>
        /// A null session picks EntityFactory with only the data name and flag. Any other session
        /// routes the same arguments through EntityLoader.
        /// </summary>
        public static InstitutionRecord Fetch(bool flag = true, Session session = null) {
            if ((session == null)) {
                return ((InstitutionRecord)(EntityFactory.dffdc7d6626e4b2ab1668cda32eb71d1("IXRARIX.RAD_IST", flag)));
            }
            else {
                return ((InstitutionRecord)(EntityLoader.a3d150697eda48e7a22563eaa05ab009(session, "IXRARIX.RAD_IST", flag)));
            }
        }
        
        /// <summary>
        /// Looks up by key through EntityCreator when session is null and through EntityFinder with
        /// the given session otherwise. A null result is returned as null.
        /// </summary>
        public static InstitutionRecord FetchByKey(object key, Session session = null) {
            if ((session == null)) {
                return ((InstitutionRecord)(EntityCreator.osz("IXRARIX.RAD_IST", key)));
            }
            else {
                return ((InstitutionRecord)(EntityFinder.ffbfc478bcc8460195cfd426f769bd60(session, "IXRARIX.RAD_IST", key)));
            }
        }
        
        /// <summary>
        /// Eight FieldName fields, one per reader column, set once when the type is first used.
        /// Each string must match its reader's literal.
        /// </summary>
        static InstitutionRecord() {
            nzs = new FieldName("COD_IST");
            nzt = new FieldName("NAME");
            nzu = new FieldName("INN");
            nzv = new FieldName("ADDRIST");
            nzw = new FieldName("PHONEIST");
            nzx = new FieldName("FAXIST");
            d4b4c3d81ce848ca8480af5367a50a69 = new FieldName("EMAILIST");
            nzy = new FieldName("ISTID");
        }
    }
}
