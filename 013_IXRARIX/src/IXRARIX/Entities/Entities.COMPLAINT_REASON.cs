/*
 * Defines COMPLAINT_REASON, a classifier entry for complaint reasons with a numeric code, a name,
 * a regional code and a validity period from DateSince to DateAfter. COMPLAINT_ITEM refers to it
 * through its ComplaintReason reference. It uses the same construction pattern as the other
 * entities: restore constructors, KernelGetObject factories and GetInstance overloads routed
 * through an Apartment or through BaseObject. No step here carries an Identifier attribute, and
 * ReportUses names Code as the needed field. The class overrides neither Initialize nor
 * validation, so nothing in it ties DateSince to DateAfter.
 */
namespace IXRARIX.Entities {
    using System;
    using System.Xml.Serialization;
    using System.Runtime.Serialization;
    using System.Security.Cryptography.X509Certificates;
    
    using RaldaVia.Common;
    using GEst.Description;
    using GEst.Common;
    using GEst.Common.Fields;
    using GEst.Common.Collections;
    using GEst.Expression;
    
    // Классификатор причин жалоб
    [System.Serializable()]
    [ReportUses(needField=COMPLAINT_REASON.aCode, caption="COMPLAINT_REASON", usings="")] // SEND TO REPGEN
    public class COMPLAINT_REASON : IESDataObject {
        
        /// <summary>
        /// Code is an IntField while RegionalCode is a StringField, so regional codes are not
        /// limited to numbers.
        /// </summary>
        [FieldDescription("Код причины", "Код причины")]
        public static readonly StepString siaCode = new StepString(aCode);
        
        [FieldDescription("Наименование", "Наименование")]
        public static readonly StepString siaName = new StepString(aName);
        
        [FieldDescription("Региональный код причины", "Региональный код причины")]
        public static readonly StepString siaRegionalCode = new StepString(aRegionalCode);
        
        /// <summary>
        /// DateSince and DateAfter bound the period the entry applies to. Nothing in this class
        /// compares them or filters by them.
        /// </summary>
        [FieldDescription("Дата начала действия", "Дата начала действия")]
        public static readonly StepString siaDateSince = new StepString(aDateSince);
        
        [FieldDescription("Дата окончания действия", "Дата окончания действия")]
        public static readonly StepString siaDateAfter = new StepString(aDateAfter);
        
        #region Constructor
        /// <summary>
        /// Creates a new classifier entry bound by name to the IES.COMPLAINT_REASON entity.
        /// </summary>
        public COMPLAINT_REASON() : 
                base(_Entity) {
        }
        #endregion
        
        #region RestoreAndConstructor
        public const string ObjectDescription = @"Классификатор причин жалоб";
        public const string _Entity = @"IES.COMPLAINT_REASON";
        
        protected COMPLAINT_REASON(string DataName) : 
                base(DataName) {
        }
        
        protected COMPLAINT_REASON(IObjectDescription od, Apartment apartment, object pkValue) : 
                base(od, apartment, pkValue) {
        }
        
        /// <summary> Конструктор для десериализации.</summary>
        protected COMPLAINT_REASON(SerializationInfo info, StreamingContext context) : 
                base(info, context) {
        }
        
        /// <summary>
        /// The base calls this factory to create this concrete type from a description, an
        /// apartment and a primary key.
        /// </summary>
        protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue) {
            return new COMPLAINT_REASON(od, apartment, pkValue);
        }
        
        protected override BaseObject KernelGetObject() {
            return new COMPLAINT_REASON(this.DataName);
        }
        
        /// <summary>
        /// A call with no arguments binds to this overload, since the key overload needs
        /// primaryKey. A null apartment routes the request to BaseObject.GetInstance.
        /// </summary>
        public static COMPLAINT_REASON GetInstance(bool isNew = true, Apartment apartment = null) {
            if ((apartment == null)) {
                return ((COMPLAINT_REASON)(BaseObject.GetInstance(_Entity, isNew)));
            }
            return ((COMPLAINT_REASON)(apartment.GetInstance(_Entity, isNew)));
        }
        
        /// <summary>
        /// Looks up an existing entry by primary key, through the given apartment or through
        /// BaseObject when none is given.
        /// </summary>
        public static COMPLAINT_REASON GetInstance(object primaryKey, Apartment apartment = null) {
            if ((apartment == null)) {
                return ((COMPLAINT_REASON)(BaseObject.GetInstance(_Entity, primaryKey)));
            }
            return ((COMPLAINT_REASON)(apartment.GetInstance(_Entity, primaryKey)));
        }
        #endregion
        
        #region Fields
        /// <summary>
        /// Each accessor casts the Fields entry named by its constant, so a field of another type
        /// there throws InvalidCastException when accessed.
        /// </summary>
        public const string aCode = @"Code"; // @"Код причины";
        public IntField Code {
            get {
                return ((IntField)(this.Fields[aCode]));
            }
        }
        
        public const string aName = @"Name"; // @"Наименование";
        public StringField Name {
            get {
                return ((StringField)(this.Fields[aName]));
            }
        }
        
        public const string aRegionalCode = @"RegionalCode"; // @"Региональный код причины";
        public StringField RegionalCode {
            get {
                return ((StringField)(this.Fields[aRegionalCode]));
            }
        }
        
        public const string aDateSince = @"DateSince"; // @"Дата начала действия";
        public DateTimeField DateSince {
            get {
                return ((DateTimeField)(this.Fields[aDateSince]));
            }
        }
        
        public const string aDateAfter = @"DateAfter"; // @"Дата окончания действия";
        public DateTimeField DateAfter {
            get {
                return ((DateTimeField)(this.Fields[aDateAfter]));
            }
        }
        #region Processing children
        #endregion Processing children
        #endregion
    }
}
