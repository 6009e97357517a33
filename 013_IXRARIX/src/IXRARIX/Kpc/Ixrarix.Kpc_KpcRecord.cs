/*
 * Maps one row of IXRARIX.V025_KPC to a typed record: the record identifier V025KpcID, the book
 * identifier IDPC, its name N_PC and a validity period from DATEBEG to DATEEND, each read by
 * column name through FieldAccessor. Records come from Open, which takes a flag, or OpenByKey,
 * which takes a key. Both use a Session only when one is passed.
 */
namespace Ixrarix.Kpc {
    using System;
    using Common.Data;
    using EntityModels;
    using Data2;
    using FieldNames;
    using Domain;
    using Runtime2;
    using b48ed280d5714673a5a2285833469aac;

    /// <summary>
    /// Record of the price-list reference book, bound to the data name IXRARIX.V025_KPC, which the
    /// factory calls below must keep matching.
    /// </summary>
    [Serializable()]
    public class KpcRecord : PersistentObjectBase {
        /// <summary>
        /// Конструктор по умолчанию
        /// </summary>
        public KpcRecord() : 
                base("IXRARIX.V025_KPC") {
        }
        
        /// <summary>
        /// Protected, so only subclasses can choose another data name; CreateCopy calls it with the
        /// result of EntityHelper.osj(this).
        /// </summary>
        protected KpcRecord(string DataName) : 
                base(DataName) {
        }
        
        /// <summary>
        /// Called from CreateWith; od and apartment are the definition and Session handed to that
        /// override.
        /// </summary>
        protected KpcRecord(ObjectDefinition od, Session apartment, object pkValue) : 
                base(od, apartment, pkValue) {
        }
        
        protected KpcRecord(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : 
                base(info, context) {
        }
        
        protected override EntityInstance CreateWith(ObjectDefinition definition, Session session, object pkValue) {
            // Returning KpcRecord here keeps instances created by the base class castable to this
            // type.
            return new KpcRecord(definition, session, pkValue);
        }
        
        protected override EntityInstance CreateCopy() {
            return new KpcRecord(EntityHelper.osj(this));
        }
        
        public static FieldNames.FieldName KpcIdField = new FieldNames.FieldName("V025KpcID");
        
        /// <summary>
        /// Идентификатор записи
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName()]
        public Types.IdValue KpcId() {
            return ((Types.IdValue)(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "V025KpcID")));
        }
        
        /// <summary>
        /// IDPC is the identifier taken from the reference book, stored as text and distinct from
        /// the V025KpcID record key above.
        /// </summary>
        public static FieldNames.FieldName PcIdField = new FieldNames.FieldName("IDPC");
        
        /// <summary>
        /// Идентификатор записи из справочника
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName()]
        public __ne48c0643124cfecc19c98cff.TextValue PcId() {
            // The cast throws InvalidCastException if the stored object is not a TextValue.
            return ((__ne48c0643124cfecc19c98cff.TextValue)(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "IDPC")));
        }
        
        public static FieldNames.FieldName PcNameField = new FieldNames.FieldName("N_PC");
        
        /// <summary>
        /// Наименование
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName()]
        public __ne48c0643124cfecc19c98cff.TextValue PcName() {
            return ((__ne48c0643124cfecc19c98cff.TextValue)(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "N_PC")));
        }
        
        public static FieldNames.FieldName DateBeginField = new FieldNames.FieldName("DATEBEG");
        
        /// <summary>
        /// Дата начала действия записи
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName()]
        public DateValue DateBegin() {
            // The period columns are only read; this class does not test whether a record is in
            // force on a given date.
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
        
        public static KpcRecord Open(bool flag = true, Session session = null) {
            if ((session == null)) {
                // flag travels unchanged to EntityFactory here and to EntityLoader in the session
                // branch.
                return ((KpcRecord)(EntityFactory.dffdc7d6626e4b2ab1668cda32eb71d1("IXRARIX.V025_KPC", flag)));
            }
            else {
                return ((KpcRecord)(EntityLoader.a3d150697eda48e7a22563eaa05ab009(session, "IXRARIX.V025_KPC", flag)));
            }
        }
        
        public static KpcRecord OpenByKey(object key, Session session = null) {
            if ((session == null)) {
                // A null session sends the data name and key to EntityCreator.osz; otherwise
                // EntityFinder searches inside the given session. Either result passes through a
                // cast to KpcRecord, which keeps null as null.
                return ((KpcRecord)(EntityCreator.osz("IXRARIX.V025_KPC", key)));
            }
            else {
                return ((KpcRecord)(EntityFinder.ffbfc478bcc8460195cfd426f769bd60(session, "IXRARIX.V025_KPC", key)));
            }
        }
    }
}
