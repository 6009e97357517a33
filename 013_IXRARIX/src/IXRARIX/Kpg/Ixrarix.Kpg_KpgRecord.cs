/*
 * Maps one row of IXRARIX.V026_KPG to a typed record: a group with code K_KPG, name N_KPG, cost
 * coefficient KOEF_Z and a validity period, whose columns are read by name through FieldAccessor.
 * Besides these read-only columns it carries a link, V006MedicalTerms, which is read through
 * ValueConverter.ovy and written through ValueWriter. That link is the only writable member here.
 * Open and OpenByKey produce records with or without a Session, and every factory call repeats the
 * data name used by the default constructor.
 */
namespace Ixrarix.Kpg {
    using System;
    using Common.Data;
    using EntityModels;
    using Data2;
    using FieldNames;
    using Domain;
    using Runtime2;
    using IxrarixMedicalTerms;
    using b48ed280d5714673a5a2285833469aac;

    /// <summary>
    /// Record of service groups with their cost coefficient, bound to IXRARIX.V026_KPG; unlike the
    /// other books it also links to the medical terms book.
    /// </summary>
    [Serializable()]
    public class KpgRecord : PersistentObjectBase {
        /// <summary>
        /// Конструктор по умолчанию
        /// </summary>
        public KpgRecord() : 
                base("IXRARIX.V026_KPG") {
        }
        
        /// <summary>
        /// Used by subclasses for another data name and by CreateCopy, whose single argument
        /// selects this overload.
        /// </summary>
        protected KpgRecord(string DataName) : 
                base(DataName) {
        }
        
        protected KpgRecord(ObjectDefinition od, Session apartment, object pkValue) : 
                base(od, apartment, pkValue) {
        }
        
        /// <summary>
        /// Forwards deserialization data to the base class; no fields of this class are restored
        /// here.
        /// </summary>
        protected KpgRecord(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : 
                base(info, context) {
        }
        
        protected override EntityInstance CreateWith(ObjectDefinition definition, Session session, object pkValue) {
            // Keeps instances built through this override typed as KpgRecord.
            return new KpgRecord(definition, session, pkValue);
        }
        
        protected override EntityInstance CreateCopy() {
            // EntityHelper.osj(this) supplies the copy's data name; no column values are handed
            // over in this method.
            return new KpgRecord(EntityHelper.osj(this));
        }
        
        public static FieldNames.FieldName KpgIdField = new FieldNames.FieldName("V026KpgID");
        
        /// <summary>
        /// Идентификатор записи
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName()]
        public Types.IdValue KpgId() {
            return ((Types.IdValue)(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "V026KpgID")));
        }
        
        public static FieldNames.FieldName KpgCodeField = new FieldNames.FieldName("K_KPG");
        
        /// <summary>
        /// Код КПГ
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName()]
        public __ne48c0643124cfecc19c98cff.TextValue KpgCode() {
            return ((__ne48c0643124cfecc19c98cff.TextValue)(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "K_KPG")));
        }
        
        public static FieldNames.FieldName KpgNameField = new FieldNames.FieldName("N_KPG");
        
        /// <summary>
        /// Наименование КПГ
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName()]
        public __ne48c0643124cfecc19c98cff.TextValue KpgName() {
            return ((__ne48c0643124cfecc19c98cff.TextValue)(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "N_KPG")));
        }
        
        public static FieldNames.FieldName KoefZField = new FieldNames.FieldName("KOEF_Z");
        
        /// <summary>
        /// Коэффициент затратоемкости КПГ
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName()]
        public __nc5b769568b2452f55dc268ed.MoneyValue KoefZ() {
            // The coefficient is typed as MoneyValue, so callers do arithmetic on it through that
            // type rather than a plain number.
            return ((__nc5b769568b2452f55dc268ed.MoneyValue)(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "KOEF_Z")));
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
        
        /// <summary>
        /// Справочник терминов
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName()]
        public MedicalTerm MedicalTerms() {
            // Unlike the plain columns, the raw value passes through ValueConverter.ovy before the
            // cast to MedicalTerm.
            return ((MedicalTerm)(ValueConverter.ovy(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "V006MedicalTerms"))));
        }
        
        /// <summary>
        /// Справочник терминов
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName()]
        public void SetMedicalTerms(MedicalTerm value) {
            // Hands the accessor for V006MedicalTerms and the new value to ValueWriter; the getter
            // reads from the accessor for the same literal.
            ValueWriter.d241e3c6622143849c6b468cb0d0662c(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "V006MedicalTerms"), value);
        }
        
        /// <summary>
        /// Declared after its accessors, unlike the other FieldName fields; the string must still
        /// match the literal both accessors use.
        /// </summary>
        public static FieldNames.FieldName MedicalTermsField = new FieldNames.FieldName("V006MedicalTerms");
        
        public static KpgRecord Open(bool flag = true, Session session = null) {
            if ((session == null)) {
                // Without a session the data name and flag go to EntityFactory; flag defaults to
                // true.
                return ((KpgRecord)(EntityFactory.dffdc7d6626e4b2ab1668cda32eb71d1("IXRARIX.V026_KPG", flag)));
            }
            else {
                // With a session the same pair goes to EntityLoader along with it.
                return ((KpgRecord)(EntityLoader.a3d150697eda48e7a22563eaa05ab009(session, "IXRARIX.V026_KPG", flag)));
            }
        }
        
        public static KpgRecord OpenByKey(object key, Session session = null) {
            if ((session == null)) {
                // The key is forwarded without checks, and the session decides between
                // EntityCreator.osz and EntityFinder. Either result is cast to KpgRecord, with
                // null staying null.
                return ((KpgRecord)(EntityCreator.osz("IXRARIX.V026_KPG", key)));
            }
            else {
                return ((KpgRecord)(EntityFinder.ffbfc478bcc8460195cfd426f769bd60(session, "IXRARIX.V026_KPG", key)));
            }
        }
    }
}
