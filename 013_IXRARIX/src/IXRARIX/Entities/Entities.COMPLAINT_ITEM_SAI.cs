/*
 * Defines COMPLAINT_ITEM_SAI, a link record that joins one COMPLAINT_ITEM to one SMO_ACT_ITEM
 * through two reference fields and has its own GUID identifier. It follows the same pattern as the
 * other entities here. StepString members name the paths, typed accessors sit over the base Fields
 * collection, restore constructors and KernelGetObject factories serve the base, and the
 * GetInstance overloads go through an Apartment when one is given and through BaseObject
 * otherwise. It overrides neither Initialize nor InternalValidate, so it adds no defaults or rules
 * of its own for the pair.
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
    
    // Таблица СВЯЗЬ между Составляющей жалобы и Актом от СМО
    [System.Serializable()]
    [ReportUses(needField=COMPLAINT_ITEM_SAI.aComplaintItemSaiID, caption="COMPLAINT_ITEM_SAI", usings="")] // SEND TO REPGEN
    public class COMPLAINT_ITEM_SAI : IESDataObject {
        
        /// <summary>
        /// Identifier marks ComplaintItemSaiID as the key field, and ReportUses names it as the
        /// needed field, with an empty usings list.
        /// </summary>
        [Identifier(aComplaintItemSaiID)]
        [FieldDescription("Идентификатор", "Идентификатор в базе данных")]
        public static readonly StepString siaComplaintItemSaiID = new StepString(aComplaintItemSaiID);
        
        /// <summary>
        /// Step names for the two ends of the link. Unlike the identifier, they carry no
        /// attributes.
        /// </summary>
        public static readonly StepString sipComplaintItem = new StepString(pComplaintItem);
        
        public static readonly StepString sipSmoActItem = new StepString(pSmoActItem);
        
        #region Constructor
        /// <summary>
        /// Creates a new link object bound by name to the IES.COMPLAINT_ITEM_SAI entity.
        /// </summary>
        public COMPLAINT_ITEM_SAI() : 
                base(_Entity) {
        }
        #endregion
        
        #region RestoreAndConstructor
        public const string ObjectDescription = @"Связка Элементов акта от СМО с Составляющей жалобы";
        public const string _Entity = @"IES.COMPLAINT_ITEM_SAI";
        
        protected COMPLAINT_ITEM_SAI(string DataName) : 
                base(DataName) {
        }
        
        protected COMPLAINT_ITEM_SAI(IObjectDescription od, Apartment apartment, object pkValue) : 
                base(od, apartment, pkValue) {
        }
        
        /// <summary> Конструктор для десериализации.</summary>
        protected COMPLAINT_ITEM_SAI(SerializationInfo info, StreamingContext context) : 
                base(info, context) {
        }
        
        /// <summary>
        /// The base calls this factory to create this concrete type from a description, an
        /// apartment and a primary key.
        /// </summary>
        protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue) {
            return new COMPLAINT_ITEM_SAI(od, apartment, pkValue);
        }
        
        protected override BaseObject KernelGetObject() {
            return new COMPLAINT_ITEM_SAI(this.DataName);
        }
        
        /// <summary>
        /// A call with no arguments binds to this overload. A null apartment routes the request to
        /// BaseObject.GetInstance, and the result is cast to this type.
        /// </summary>
        public static COMPLAINT_ITEM_SAI GetInstance(bool isNew = true, Apartment apartment = null) {
            if ((apartment == null)) {
                return ((COMPLAINT_ITEM_SAI)(BaseObject.GetInstance(_Entity, isNew)));
            }
            return ((COMPLAINT_ITEM_SAI)(apartment.GetInstance(_Entity, isNew)));
        }
        
        public static COMPLAINT_ITEM_SAI GetInstance(object primaryKey, Apartment apartment = null) {
            if ((apartment == null)) {
                return ((COMPLAINT_ITEM_SAI)(BaseObject.GetInstance(_Entity, primaryKey)));
            }
            return ((COMPLAINT_ITEM_SAI)(apartment.GetInstance(_Entity, primaryKey)));
        }
        #endregion
        
        #region Fields
        public const string aComplaintItemSaiID = @"ComplaintItemSaiID"; // @"Идентификатор";
        public GuidField ComplaintItemSaiID {
            get {
                return ((GuidField)(this.Fields[aComplaintItemSaiID]));
            }
        }
        
        /// <summary>
        /// The ReportUses attribute on COMPLAINT_ITEM lists IES.COMPLAINT_ITEM_SAI.ComplaintItem,
        /// which is this field.
        /// </summary>
        public const string pComplaintItem = @"ComplaintItem"; // @"Составляющая жалобы";
        public COMPLAINT_ITEM ComplaintItem {
            get {
                return ((COMPLAINT_ITEM)(this.Fields[pComplaintItem].Value));
            }
            set {
                this.Fields[pComplaintItem].Value = value;
            }
        }
        
        /// <summary>
        /// The setter stores the act item in the field's Value, and the getter casts it back.
        /// </summary>
        public const string pSmoActItem = @"SmoActItem"; // @"Элемент акта от СМО";
        public SMO_ACT_ITEM SmoActItem {
            get {
                return ((SMO_ACT_ITEM)(this.Fields[pSmoActItem].Value));
            }
            set {
                this.Fields[pSmoActItem].Value = value;
            }
        }
        #region Processing children
        #endregion Processing children
        #endregion
    }
}
