/*
 * Maps one row of IXRARIX.V027_C_ZAB to a typed record: each column is read by its name through
 * FieldAccessor and cast to a value type, and Open and OpenByKey build records with or without a
 * Session. Every literal is written more than once: the data name in the default constructor and
 * in four factory calls, and each column name in its FieldName field and in its accessor. A rename
 * must therefore touch every copy.
 */
namespace Ixrarix.CZab {
    using System;
    using Common.Data;
    using EntityModels;
    using Data2;
    using FieldNames;
    using Domain;
    using Runtime2;
    using b48ed280d5714673a5a2285833469aac;

    /// <summary>
    /// Record of the disease-category reference book, bound to IXRARIX.V027_C_ZAB, which all
    /// factory calls below repeat.
    /// </summary>
    [Serializable()]
    public class ZabRecord : PersistentObjectBase {
        /// <summary>
        /// Конструктор по умолчанию
        /// </summary>
        public ZabRecord() : 
                base("IXRARIX.V027_C_ZAB") {
        }
        
        /// <summary>
        /// Lets a subclass bind these accessors to another data name; CreateCopy also lands here,
        /// since this is the only one-argument constructor.
        /// </summary>
        protected ZabRecord(string DataName) : 
                base(DataName) {
        }
        
        protected ZabRecord(ObjectDefinition od, Session apartment, object pkValue) : 
                base(od, apartment, pkValue) {
        }
        
        protected ZabRecord(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : 
                base(info, context) {
        }
        
        protected override EntityInstance CreateInstance(ObjectDefinition definition, Session session, object pkValue) {
            // Returns the concrete type, so records the base class creates through this override
            // can be cast to ZabRecord.
            return new ZabRecord(definition, session, pkValue);
        }
        
        protected override EntityInstance CreateCopy() {
            // The result of EntityHelper.osj(this) becomes the new record's data name; this method
            // hands over no field values itself.
            return new ZabRecord(EntityHelper.osj(this));
        }
        
        public static FieldNames.FieldName CzabIdField = new FieldNames.FieldName("V027CZabID");
        
        /// <summary>
        /// Идентификатор записи
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName()]
        public Types.IdValue CzabId() {
            // A stored object of another type makes this cast throw InvalidCastException; the same
            // holds for every accessor below.
            return ((Types.IdValue)(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "V027CZabID")));
        }
        
        public static FieldNames.FieldName CzIdentifierField = new FieldNames.FieldName("IDCZ");
        
        [System.Runtime.CompilerServices.SpecialName()]
        public b1c603af8c644ee58514013cfeecb0ef.CodeValue CzIdentifier() {
            // Typed as CodeValue, unlike the TextValue name column that follows.
            return ((b1c603af8c644ee58514013cfeecb0ef.CodeValue)(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "IDCZ")));
        }
        
        public static FieldNames.FieldName CzNameField = new FieldNames.FieldName("N_CZ");
        
        /// <summary>
        /// Наименование
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName()]
        public __ne48c0643124cfecc19c98cff.TextValue CzName() {
            return ((__ne48c0643124cfecc19c98cff.TextValue)(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "N_CZ")));
        }
        
        public static FieldNames.FieldName DateBeginField = new FieldNames.FieldName("DATEBEG");
        
        /// <summary>
        /// Дата начала действия записи
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName()]
        public DateValue DateBegin() {
            return ((DateValue)(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "DATEBEG")));
        }
        
        public static FieldNames.FieldName DateEndField = new FieldNames.FieldName("DATEEND");
        
        /// <summary>
        /// Дата окончания действия записи
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName()]
        public DateValue DateEnd() {
            return ((DateValue)(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "DATEEND")));
        }
        
        public static ZabRecord Open(bool flag = true, Session session = null) {
            if ((session == null)) {
                // A null session sends the data name to EntityFactory; flag is passed through
                // unchanged in both branches.
                return ((ZabRecord)(EntityFactory.dffdc7d6626e4b2ab1668cda32eb71d1("IXRARIX.V027_C_ZAB", flag)));
            }
            else {
                return ((ZabRecord)(EntityLoader.a3d150697eda48e7a22563eaa05ab009(session, "IXRARIX.V027_C_ZAB", flag)));
            }
        }
        
        public static ZabRecord OpenByKey(object key, Session session = null) {
            if ((session == null)) {
                // The key is forwarded without checks; a null result stays null through the cast,
                // since ZabRecord is a class.
                return ((ZabRecord)(EntityCreator.osz("IXRARIX.V027_C_ZAB", key)));
            }
            else {
                return ((ZabRecord)(EntityFinder.ffbfc478bcc8460195cfd426f769bd60(session, "IXRARIX.V027_C_ZAB", key)));
            }
        }
    }
}
