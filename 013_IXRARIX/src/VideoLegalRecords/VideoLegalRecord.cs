/*
 * Maps a row of "IXRARIX.RAD_VID_LEG" to a typed object with a key code, an identifier and a
 * reference-coded value, each read from the instance's data by its column string. Fetch and
 * FetchById pick a sessionless or a session-bound lookup by whether a Session is given and cast
 * the result to VideoLegalRecord. Its layout is the same as VideoDocRecord's, with LEG in place of
 * DOC in the names.
 */
namespace VideoLegalRecords {
    using System;
    using Common.Data;
    using Data2;
    using Domain;
    using EntityModels;
    using FieldNames;
    using Runtime2;
    using Types;
    
    
    /// <summary>
    /// Persistent record bound to "IXRARIX.RAD_VID_LEG"; the constructor and both fetch methods
    /// repeat this name.
    /// </summary>
    [Serializable()]
    public class VideoLegalRecord : PersistentObjectBase {
        
        public VideoLegalRecord() : 
                base("IXRARIX.RAD_VID_LEG") {
        }
        
        protected VideoLegalRecord(string DataName) : 
                base(DataName) {
        }
        
        /// <summary>
        /// CreateInstance calls this constructor with the definition, session and key of a row
        /// being materialized.
        /// </summary>
        protected VideoLegalRecord(ObjectDefinition od, Session apartment, object pkValue) : 
                base(od, apartment, pkValue) {
        }
        
        protected VideoLegalRecord(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : 
                base(info, context) {
        }
        
        protected override EntityInstance CreateInstance(ObjectDefinition definition, Session session, object primaryKey) {
            return new VideoLegalRecord(definition, session, primaryKey);
        }
        
        protected override EntityInstance MyDataCreate() {
            // The copy takes this instance's data name, so it stays bound to the same definition.
            return new VideoLegalRecord(EntityHelper.GetDataName(this));
        }
        
        public KeyTypes.CodeValue Code() {
            // Key code read as KeyTypes.CodeValue from "COD_VIDLEG"; the cast throws
            // InvalidCastException if the field holds another type.
            return ((KeyTypes.CodeValue)(FieldAccessor.GetField(EntityAccess.GetData(this), "COD_VIDLEG")));
        }
        
        public IdValue VideoLegalId() {
            return ((IdValue)(FieldAccessor.GetField(EntityAccess.GetData(this), "VIDLEGID")));
        }
        
        public ReferenceTypes.CodeValue VideoLegal() {
            // Unlike Code, this field is cast to ReferenceTypes.CodeValue.
            return ((ReferenceTypes.CodeValue)(FieldAccessor.GetField(EntityAccess.GetData(this), "VIDLEG")));
        }
        
        public static VideoLegalRecord Fetch(bool flag = true, Session session = null) {
            if (((object)session == null)) {
                return ((VideoLegalRecord)(EntityFactory.Fetch("IXRARIX.RAD_VID_LEG", flag)));
            }
            return ((VideoLegalRecord)(EntityLoader.Fetch(session, "IXRARIX.RAD_VID_LEG", flag)));
        }
        
        /// <summary>
        /// The id goes unchecked to EntityCreator when no session is given, or to EntityFinder
        /// within the given session.
        /// </summary>
        public static VideoLegalRecord FetchById(object id, Session session = null) {
            if (((object)session == null)) {
                return ((VideoLegalRecord)(EntityCreator.FetchById("IXRARIX.RAD_VID_LEG", id)));
            }
            return ((VideoLegalRecord)(EntityFinder.FetchById(session, "IXRARIX.RAD_VID_LEG", id)));
        }
        
        /// <summary>
        /// Each FieldName below must carry the same string as its accessor above.
        /// </summary>
        public static FieldName CodeField = new FieldName("COD_VIDLEG");
        
        public static FieldName VideoLegalIdField = new FieldName("VIDLEGID");
        
        public static FieldName VideoLegalField = new FieldName("VIDLEG");
    }
}
