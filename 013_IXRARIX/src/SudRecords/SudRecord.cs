/*
 * Maps a row of "IXRARIX.RAD_SUD" to a typed object exposing a key code, an identifier and six
 * text fields, each read from the instance's data by a fixed column string. Fetch and FetchById
 * choose a sessionless or a session-bound lookup by whether a Session is given and cast the result
 * to SudRecord. Unlike DocumentMain and DocumentAttachment, this class does not override
 * InitializeChange, so it keeps whatever the base class does there. A static FieldName exists for
 * every accessor, holding the same column string.
 */
namespace SudRecords {
    using System;
    using Common.Data;
    using Data2;
    using Domain;
    using EntityModels;
    using FieldNames;
    using Runtime2;
    using TextTypes;
    using Types;
    
    
    /// <summary>
    /// Persistent record bound to the data name "IXRARIX.RAD_SUD"; every fetch below uses the same
    /// name, so a rename must change all of them together.
    /// </summary>
    [Serializable()]
    public class SudRecord : PersistentObjectBase {
        
        public SudRecord() : 
                base("IXRARIX.RAD_SUD") {
        }
        
        /// <summary>
        /// Lets MyDataCreate or a subclass bind the record to a data name other than the default.
        /// </summary>
        protected SudRecord(string DataName) : 
                base(DataName) {
        }
        
        protected SudRecord(ObjectDefinition od, Session apartment, object pkValue) : 
                base(od, apartment, pkValue) {
        }
        
        /// <summary>
        /// Deserialization constructor; the state goes straight to the base class.
        /// </summary>
        protected SudRecord(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : 
                base(info, context) {
        }
        
        protected override EntityInstance CreateInstance(ObjectDefinition definition, Session session, object primaryKey) {
            return new SudRecord(definition, session, primaryKey);
        }
        
        protected override EntityInstance MyDataCreate() {
            // Copies keep the data name of this instance, not the hardcoded default.
            return new SudRecord(EntityHelper.GetDataName(this));
        }
        
        public KeyTypes.CodeValue Code() {
            // Read as KeyTypes.CodeValue, the same key type the video records use for their codes;
            // a field of another type makes the direct cast throw InvalidCastException.
            return ((KeyTypes.CodeValue)(FieldAccessor.GetField(EntityAccess.GetData(this), "COD_SUD")));
        }
        
        public TextValue Name() {
            // The text accessors differ only in their column string, and a typo in one is not
            // caught by the compiler.
            return ((TextValue)(FieldAccessor.GetField(EntityAccess.GetData(this), "NAMSUD")));
        }
        
        public TextValue Address() {
            return ((TextValue)(FieldAccessor.GetField(EntityAccess.GetData(this), "ADDRSUD")));
        }
        
        public TextValue Phone() {
            return ((TextValue)(FieldAccessor.GetField(EntityAccess.GetData(this), "PHONESUD")));
        }
        
        public TextValue Fax() {
            return ((TextValue)(FieldAccessor.GetField(EntityAccess.GetData(this), "FAXSUD")));
        }
        
        public TextValue Email() {
            return ((TextValue)(FieldAccessor.GetField(EntityAccess.GetData(this), "EMAILSUD")));
        }
        
        public TextValue Site() {
            return ((TextValue)(FieldAccessor.GetField(EntityAccess.GetData(this), "SITESUD")));
        }
        
        public IdValue SudId() {
            // The identifier comes from "SUDID", a separate column from the code in "COD_SUD".
            return ((IdValue)(FieldAccessor.GetField(EntityAccess.GetData(this), "SUDID")));
        }
        
        /// <summary>
        /// flag is forwarded unchanged to whichever loader is chosen: a null session selects
        /// EntityFactory, any other selects EntityLoader.
        /// </summary>
        public static SudRecord Fetch(bool flag = true, Session session = null) {
            if (((object)session == null)) {
                return ((SudRecord)(EntityFactory.Fetch("IXRARIX.RAD_SUD", flag)));
            }
            return ((SudRecord)(EntityLoader.Fetch(session, "IXRARIX.RAD_SUD", flag)));
        }
        
        /// <summary>
        /// The id object is passed on without checks; a null session goes to EntityCreator,
        /// otherwise EntityFinder is asked within that session.
        /// </summary>
        public static SudRecord FetchById(object id, Session session = null) {
            if (((object)session == null)) {
                return ((SudRecord)(EntityCreator.FetchById("IXRARIX.RAD_SUD", id)));
            }
            return ((SudRecord)(EntityFinder.FetchById(session, "IXRARIX.RAD_SUD", id)));
        }
        
        /// <summary>
        /// Each static below mirrors the string of one accessor above, so a column rename has to
        /// change both.
        /// </summary>
        public static FieldName CodeField = new FieldName("COD_SUD");
        
        public static FieldName NameField = new FieldName("NAMSUD");
        
        public static FieldName AddressField = new FieldName("ADDRSUD");
        
        public static FieldName PhoneField = new FieldName("PHONESUD");
        
        public static FieldName FaxField = new FieldName("FAXSUD");
        
        public static FieldName EmailField = new FieldName("EMAILSUD");
        
        public static FieldName SiteField = new FieldName("SITESUD");
        
        public static FieldName SudIdField = new FieldName("SUDID");
    }
}
