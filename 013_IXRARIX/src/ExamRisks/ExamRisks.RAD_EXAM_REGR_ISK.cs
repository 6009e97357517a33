/*
 * Maps one row of the IXRARIX.RAD_EXAM_REGR_ISK data to a persistent record with three typed
 * column readers. Each reader hands this instance, through EntityAccess.phc, and a column name to
 * FieldAccessor, then casts the object it gets back. The static Fetch and FetchByKey use a
 * session-free call when session is null and a session-bound call otherwise, then cast the result
 * to this type. The base class builds new instances through CreateWith and CreateCopy, so both
 * return ExamRiskRecord.
 */
namespace ExamRisks {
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
    public partial class ExamRiskRecord : PersistentObjectBase {
        
        /// <summary>
        /// Creates a record bound to the IXRARIX.RAD_EXAM_REGR_ISK data name, the same string Fetch
        /// and FetchByKey pass, so the three must change together.
        /// </summary>
        public ExamRiskRecord() : 
                base(@"IXRARIX.RAD_EXAM_REGR_ISK") {
        }
        
        protected ExamRiskRecord(string DataName) : 
                base(DataName) {
        }
        
        protected ExamRiskRecord(ObjectDefinition od, Session apartment, object pkValue) : 
                base(od, apartment, pkValue) {
        }
        
        protected ExamRiskRecord(SerializationInfo info, StreamingContext context) : 
                base(info, context) {
        }
        
        /// <summary>
        /// Returning this concrete type means a record the base builds from a definition, session
        /// and primary key still has the typed readers.
        /// </summary>
        protected override EntityInstance CreateWith(ObjectDefinition definition, Session session, object primaryKey) {
            return new ExamRiskRecord(definition, session, primaryKey);
        }
        
        protected override EntityInstance CreateCopy() {
            // The only one-argument constructor takes a string data name, so the copy is built
            // from whatever string EntityHelper.osj returns for this record.
            return new ExamRiskRecord(EntityHelper.osj(this));
        }
        
        /// <summary>
        /// This reader and ExamRisk cast to two different CodeValue types from separate namespaces.
        /// A stored value of the other type makes the cast throw InvalidCastException, and a null
        /// result passes through as null.
        /// </summary>
        public b1c603af8c644ee58514013cfeecb0ef.CodeValue ExamRiskCode() {
            return ((b1c603af8c644ee58514013cfeecb0ef.CodeValue)(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "COD_EXAMREGRISK")));
        }
        
        public IdValue ExamRiskId() {
            return ((IdValue)(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "EXAMREGRISKID")));
        }
        
        public d750f4b30bed4173934c2a4d543d0eb1.CodeValue ExamRisk() {
            return ((d750f4b30bed4173934c2a4d543d0eb1.CodeValue)(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "EXAMREGRISK")));
        }
        
        /// <summary>
        /// With no session, flag goes to EntityFactory alone. With a session, EntityLoader gets
        /// both. A returned object of another type throws at the cast.
        /// </summary>
        public static ExamRiskRecord Fetch(bool flag = true, Session session = null) {
            if ((session == null)) {
                return ((ExamRiskRecord)(EntityFactory.dffdc7d6626e4b2ab1668cda32eb71d1("IXRARIX.RAD_EXAM_REGR_ISK", flag)));
            }
            else {
                return ((ExamRiskRecord)(EntityLoader.a3d150697eda48e7a22563eaa05ab009(session, "IXRARIX.RAD_EXAM_REGR_ISK", flag)));
            }
        }
        
        public static ExamRiskRecord FetchByKey(object key, Session session = null) {
            if ((session == null)) {
                return ((ExamRiskRecord)(EntityCreator.osz("IXRARIX.RAD_EXAM_REGR_ISK", key)));
            }
            else {
                return ((ExamRiskRecord)(EntityFinder.ffbfc478bcc8460195cfd426f769bd60(session, "IXRARIX.RAD_EXAM_REGR_ISK", key)));
            }
        }
        
        /// <summary>
        /// Runs once, before the type is first used. Each FieldName repeats the exact column string
        /// that its reader passes.
        /// </summary>
        static ExamRiskRecord() {
            nzn = new FieldName("COD_EXAMREGRISK");
            a0b3850c6fe14a6e9ea3e1e9dcd644ce = new FieldName("EXAMREGRISKID");
            nzo = new FieldName("EXAMREGRISK");
        }
    }
}
