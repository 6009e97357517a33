/*
 * Models one row of IXRARIX.RAD_PROC as a persistent record with a code, an id and a procedure
 * value. Readers fetch a column by name through EntityAccess.phc(this) and FieldAccessor, then
 * cast it. Static loaders pick a session-free path when session is null and a session-bound path
 * otherwise. The base class creates instances through the CreateWith and CreateCopy overrides.
 */
namespace Procedures {
    using Data2;
    using EntityModels;
    using Domain;
    using Runtime2;
    using Common.Data;
    using Types;
    using FieldNames;
    using System.Runtime.Serialization;
    using System;
    
    
    [Serializable()]
    public partial class ProcedureRecord : PersistentObjectBase {
        
        /// <summary>
        /// Data name IXRARIX.RAD_PROC must match the literal in both static loaders.
        /// </summary>
        public ProcedureRecord() : 
                base(@"IXRARIX.RAD_PROC") {
        }
        
        /// <summary>
        /// Subclass hook for binding to a different data name. It is also the constructor the copy
        /// path reaches.
        /// </summary>
        protected ProcedureRecord(string DataName) : 
                base(DataName) {
        }
        
        protected ProcedureRecord(ObjectDefinition od, Session apartment, object pkValue) : 
                base(od, apartment, pkValue) {
        }
        
        protected ProcedureRecord(SerializationInfo info, StreamingContext context) : 
                base(info, context) {
        }
        
        /// <summary>
        /// Called by the base to materialise a record for a definition, session and primary key,
        /// returning this concrete type.
        /// </summary>
        protected override EntityInstance CreateWith(ObjectDefinition definition, Session session, object primaryKey) {
            return new ProcedureRecord(definition, session, primaryKey);
        }
        
        protected override EntityInstance CreateCopy() {
            // A single-argument call can only match the string constructor, so
            // EntityHelper.osj(this) must supply the data name for the copy.
            return new ProcedureRecord(EntityHelper.osj(this));
        }
        
        /// <summary>
        /// ProcedureCode and Procedure cast to CodeValue types from two different namespaces. They
        /// are written fully qualified because this file imports neither namespace.
        /// </summary>
        public b1c603af8c644ee58514013cfeecb0ef.CodeValue ProcedureCode() {
            return ((b1c603af8c644ee58514013cfeecb0ef.CodeValue)(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "COD_PROC")));
        }
        
        public IdValue ProcedureId() {
            return ((IdValue)(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "PROCID")));
        }
        
        public d750f4b30bed4173934c2a4d543d0eb1.CodeValue Procedure() {
            return ((d750f4b30bed4173934c2a4d543d0eb1.CodeValue)(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "PROC")));
        }
        
        /// <summary>
        /// Takes the EntityFactory path when no session is given and the EntityLoader path
        /// otherwise. Both use the same data name literal as the constructor.
        /// </summary>
        public static ProcedureRecord Fetch(bool flag = true, Session session = null) {
            if ((session == null)) {
                return ((ProcedureRecord)(EntityFactory.dffdc7d6626e4b2ab1668cda32eb71d1("IXRARIX.RAD_PROC", flag)));
            }
            else {
                return ((ProcedureRecord)(EntityLoader.a3d150697eda48e7a22563eaa05ab009(session, "IXRARIX.RAD_PROC", flag)));
            }
        }
        
        /// <summary>
        /// EntityCreator handles the session-free lookup and EntityFinder the session-bound one. A
        /// non-matching returned type throws at the cast.
        /// </summary>
        public static ProcedureRecord FetchByKey(object key, Session session = null) {
            if ((session == null)) {
                return ((ProcedureRecord)(EntityCreator.osz("IXRARIX.RAD_PROC", key)));
            }
            else {
                return ((ProcedureRecord)(EntityFinder.ffbfc478bcc8460195cfd426f769bd60(session, "IXRARIX.RAD_PROC", key)));
            }
        }
        
        /// <summary>
        /// Sets the three static FieldName fields on first use of the type. Each string matches a
        /// reader's column.
        /// </summary>
        static ProcedureRecord() {
            oal = new FieldName("COD_PROC");
            aa0c65998a3546baa4002e2b8132ae26 = new FieldName("PROCID");
            oam = new FieldName("PROC");
        }
    }
}
