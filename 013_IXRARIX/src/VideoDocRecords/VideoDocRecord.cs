/*
 * Maps a row of "IXRARIX.RAD_VID_DOC" to a typed object with a key code, an identifier and a
 * reference-coded value, each read from the instance's data by column string. Fetch and FetchById
 * route through a sessionless or a session-bound lookup depending on the Session argument and cast
 * the result to VideoDocRecord. The class matches VideoLegalRecord member for member and differs
 * only in its data name and column strings.
 */
namespace VideoDocRecords {
    using System;
    using Common.Data;
    using Data2;
    using Domain;
    using EntityModels;
    using FieldNames;
    using Runtime2;
    using Types;
    
    
    /// <summary>
    /// Persistent record bound to "IXRARIX.RAD_VID_DOC"; the constructor and both fetch methods
    /// repeat this name.
    /// </summary>
    [Serializable()]
    public class VideoDocRecord : PersistentObjectBase {
        
        public VideoDocRecord() : 
                base("IXRARIX.RAD_VID_DOC") {
        }
        
        protected VideoDocRecord(string DataName) : 
                base(DataName) {
        }
        
        protected VideoDocRecord(ObjectDefinition od, Session apartment, object pkValue) : 
                base(od, apartment, pkValue) {
        }
        
        protected VideoDocRecord(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : 
                base(info, context) {
        }
        
        /// <summary>
        /// Framework hook that returns this concrete type for loaded rows.
        /// </summary>
        protected override EntityInstance CreateInstance(ObjectDefinition definition, Session session, object primaryKey) {
            return new VideoDocRecord(definition, session, primaryKey);
        }
        
        protected override EntityInstance MyDataCreate() {
            // Keeps this instance's data name rather than falling back to the default.
            return new VideoDocRecord(EntityHelper.GetDataName(this));
        }
        
        public KeyTypes.CodeValue Code() {
            // Code is a KeyTypes.CodeValue, while VideoDoc below is a ReferenceTypes.CodeValue;
            // the two types are distinct and their casts are not interchangeable.
            return ((KeyTypes.CodeValue)(FieldAccessor.GetField(EntityAccess.GetData(this), "COD_VIDDOC")));
        }
        
        public IdValue VideoDocId() {
            return ((IdValue)(FieldAccessor.GetField(EntityAccess.GetData(this), "VIDDOCID")));
        }
        
        public ReferenceTypes.CodeValue VideoDoc() {
            // A field value of any other type makes this direct cast throw InvalidCastException.
            return ((ReferenceTypes.CodeValue)(FieldAccessor.GetField(EntityAccess.GetData(this), "VIDDOC")));
        }
        
        /// <summary>
        /// A null session uses EntityFactory, any other uses EntityLoader; flag is passed through
        /// as is.
        /// </summary>
        public static VideoDocRecord Fetch(bool flag = true, Session session = null) {
            if (((object)session == null)) {
                return ((VideoDocRecord)(EntityFactory.Fetch("IXRARIX.RAD_VID_DOC", flag)));
            }
            return ((VideoDocRecord)(EntityLoader.Fetch(session, "IXRARIX.RAD_VID_DOC", flag)));
        }
        
        public static VideoDocRecord FetchById(object id, Session session = null) {
            if (((object)session == null)) {
                return ((VideoDocRecord)(EntityCreator.FetchById("IXRARIX.RAD_VID_DOC", id)));
            }
            return ((VideoDocRecord)(EntityFinder.FetchById(session, "IXRARIX.RAD_VID_DOC", id)));
        }
        
        /// <summary>
        /// These strings match the accessors above one for one.
        /// </summary>
        public static FieldName CodeField = new FieldName("COD_VIDDOC");
        
        public static FieldName VideoDocIdField = new FieldName("VIDDOCID");
        
        public static FieldName VideoDocField = new FieldName("VIDDOC");
    }
}
