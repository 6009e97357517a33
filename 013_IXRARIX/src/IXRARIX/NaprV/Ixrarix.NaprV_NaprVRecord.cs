/*
 * Maps one row of IXRARIX.V028_NAPR_V to a typed record: a record identifier, a direction code
 * IDVN read as CodeValue, its name and a validity period, each fetched by column name through
 * FieldAccessor and cast. Open and OpenByKey are the static ways to obtain records and branch on
 * whether a Session is passed. CreateWith and CreateCopy let the base class make further instances
 * of this type.
 */
namespace Ixrarix.NaprV {
    using System;
    using Common.Data;
    using EntityModels;
    using Data2;
    using FieldNames;
    using Domain;
    using Runtime2;
    using b48ed280d5714673a5a2285833469aac;

    /// <summary>
    /// Record of the referral-direction reference book, bound to IXRARIX.V028_NAPR_V, which all
    /// factory calls below repeat.
    /// </summary>
    [Serializable()]
    public class NaprVRecord : PersistentObjectBase {
        /// <summary>
        /// Конструктор по умолчанию
        /// </summary>
        public NaprVRecord() : 
                base("IXRARIX.V028_NAPR_V") {
        }
        
        /// <summary>
        /// Subclasses can bind these accessors to another data name; CreateCopy also resolves to
        /// this overload.
        /// </summary>
        protected NaprVRecord(string DataName) : 
                base(DataName) {
        }
        
        /// <summary>
        /// Receives the definition, Session and primary key value that CreateWith is given.
        /// </summary>
        protected NaprVRecord(ObjectDefinition od, Session apartment, object pkValue) : 
                base(od, apartment, pkValue) {
        }
        
        protected NaprVRecord(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : 
                base(info, context) {
        }
        
        protected override EntityInstance CreateWith(ObjectDefinition definition, Session session, object pkValue) {
            return new NaprVRecord(definition, session, pkValue);
        }
        
        protected override EntityInstance CreateCopy() {
            // The copy is named by EntityHelper.osj(this); no column values move across in this
            // method.
            return new NaprVRecord(EntityHelper.osj(this));
        }
        
        /// <summary>
        /// The literal V028NaprVID is repeated in NaprVId, so renaming the column means changing
        /// both.
        /// </summary>
        public static FieldNames.FieldName NaprVIdField = new FieldNames.FieldName("V028NaprVID");
        
        /// <summary>
        /// Идентификатор
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName()]
        public Types.IdValue NaprVId() {
            return ((Types.IdValue)(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "V028NaprVID")));
        }
        
        public static FieldNames.FieldName VnIdentifierField = new FieldNames.FieldName("IDVN");
        
        /// <summary>
        /// Идентификатор направления
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName()]
        public b1c603af8c644ee58514013cfeecb0ef.CodeValue VnIdentifier() {
            // IDVN is read as CodeValue while its name N_VN is a TextValue; a stored object of
            // another type makes either cast throw InvalidCastException.
            return ((b1c603af8c644ee58514013cfeecb0ef.CodeValue)(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "IDVN")));
        }
        
        public static FieldNames.FieldName VnNameField = new FieldNames.FieldName("N_VN");
        
        /// <summary>
        /// Наименование направления
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName()]
        public __ne48c0643124cfecc19c98cff.TextValue VnName() {
            return ((__ne48c0643124cfecc19c98cff.TextValue)(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "N_VN")));
        }
        
        public static FieldNames.FieldName DateBeginField = new FieldNames.FieldName("DATEBEG");
        
        /// <summary>
        /// Дата начала действия записи
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName()]
        public DateValue DateBegin() {
            // Dates are returned as stored; this class does not compare them or check them against
            // today.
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
        
        public static NaprVRecord Open(bool flag = true, Session session = null) {
            if ((session == null)) {
                // A null session goes to EntityFactory with only the data name and flag; the
                // default flag is true.
                return ((NaprVRecord)(EntityFactory.dffdc7d6626e4b2ab1668cda32eb71d1("IXRARIX.V028_NAPR_V", flag)));
            }
            else {
                // Given a session, EntityLoader receives it first, then the same data name and
                // flag.
                return ((NaprVRecord)(EntityLoader.a3d150697eda48e7a22563eaa05ab009(session, "IXRARIX.V028_NAPR_V", flag)));
            }
        }
        
        public static NaprVRecord OpenByKey(object key, Session session = null) {
            if ((session == null)) {
                // The key reaches EntityCreator.osz, or EntityFinder when a session is given,
                // unchanged; a null result stays null through the cast to NaprVRecord.
                return ((NaprVRecord)(EntityCreator.osz("IXRARIX.V028_NAPR_V", key)));
            }
            else {
                return ((NaprVRecord)(EntityFinder.ffbfc478bcc8460195cfd426f769bd60(session, "IXRARIX.V028_NAPR_V", key)));
            }
        }
    }
}
