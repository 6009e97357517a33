/*
 * Defines COMPLAINT_ORGANIZATION, the organization a complaint is filed against, which sits
 * between a COMPLAINT and its COMPLAINT_ITEM children. It holds references to three possible kinds
 * of target from the F001, F002 and F003 sources, a reference to the parent complaint and a child
 * list of items. InternalValidate requires at least one item and exactly one target.
 * COMPLAINT_ITEM climbs through this class, by Complaint and then ComplaintOrganizations, to
 * compare its priority with its siblings, so the Complaint reference and the ComplaintItems list
 * are part of that check.
 */
namespace IXRARIX.Entities {
    using System;
    using System.Xml.Serialization;
    using System.Runtime.Serialization;
    using System.Security.Cryptography.X509Certificates;
    
    using RaldaVia.Common;
    using GEst;
    using GEst.Description;
    using GEst.Common;
    using GEst.Common.Fields;
    using GEst.Common.Collections;
    using GEst.Expression;
    
    // Организация на которую подается жалоба
    // Может быть либо ТФОМС, либо СМО, либо МО
    [System.Serializable()]
    [ReportUses(needField=COMPLAINT_ORGANIZATION.aComplaintOrganizationID, caption="COMPLAINT_ORGANIZATION", usings="IES.COMPLAINT_ITEM.ComplaintOrganization")] // SEND TO REPGEN
    public class COMPLAINT_ORGANIZATION : IESDataObject {
        
        /// <summary>
        /// Identifier marks ComplaintOrganizationID as the key field. ReportUses lists
        /// IES.COMPLAINT_ITEM.ComplaintOrganization as a using.
        /// </summary>
        [Identifier(aComplaintOrganizationID)]
        [FieldDescription("Идентификатор", "Идентификатор в базе данных")]
        public static readonly StepString siaComplaintOrganizationID = new StepString(aComplaintOrganizationID);
        
        // СМО
        [FieldSource(F002_SMO._Entity)]
        public static readonly StepString sipF002Smo = new StepString(pF002Smo);
        
        // МО
        [FieldSource("IXRARIX.F003_MO")]
        public static readonly StepString sipF003Mo = new StepString(pF003Mo);
        
        /// <summary>
        /// Step to the parent complaint. COMPLAINT_ITEM's priority path passes through it on the
        /// way to COMPLAINT.sicComplaintOrganizations.
        /// </summary>
        public static readonly StepString sipComplaint = new StepString(pComplaint);
        
        // Главный ТФОМС
        [Determination("Value", "$context(Scheme.RootVegaScheme=ies)", "Visible", true)]
        // Филиал ТФОМС
        [Determination("Value", "$context(Scheme.RootVegaScheme=tfoms)", "Visible", true)]
        [FieldSource(F001_TFOMS._Entity)]
        public static readonly StepString sipF001Tfoms = new StepString(pF001Tfoms);
        
        /// <summary>
        /// Items filed against this organization. InternalValidate rejects an empty list, and
        /// COMPLAINT_ITEM's priority check walks this list for every organization of the complaint.
        /// </summary>
        public static readonly StepString sicComplaintItems = new StepString(cComplaintItems);
        
        #region Constructor
        /// <summary>
        /// Creates a new object bound by name to the IES.COMPLAINT_ORGANIZATION entity.
        /// </summary>
        public COMPLAINT_ORGANIZATION() : 
                base(_Entity) {
        }
        #endregion
        
        #region RestoreAndConstructor
        public const string ObjectDescription = @"Организация на которую подается жалоба";
        public const string _Entity = @"IES.COMPLAINT_ORGANIZATION";
        
        protected COMPLAINT_ORGANIZATION(string DataName) : 
                base(DataName) {
        }
        
        protected COMPLAINT_ORGANIZATION(IObjectDescription od, Apartment apartment, object pkValue) : 
                base(od, apartment, pkValue) {
        }
        
        /// <summary> Конструктор для десериализации.</summary>
        protected COMPLAINT_ORGANIZATION(SerializationInfo info, StreamingContext context) : 
                base(info, context) {
        }
        
        /// <summary>
        /// The base calls this factory to create this concrete type from a description, an
        /// apartment and a primary key.
        /// </summary>
        protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue) {
            return new COMPLAINT_ORGANIZATION(od, apartment, pkValue);
        }
        
        protected override BaseObject KernelGetObject() {
            return new COMPLAINT_ORGANIZATION(this.DataName);
        }
        
        /// <summary>
        /// A call with no arguments binds to this overload. A null apartment sends the request to
        /// BaseObject.GetInstance, and any other apartment handles it itself.
        /// </summary>
        public static COMPLAINT_ORGANIZATION GetInstance(bool isNew = true, Apartment apartment = null) {
            if ((apartment == null)) {
                return ((COMPLAINT_ORGANIZATION)(BaseObject.GetInstance(_Entity, isNew)));
            }
            return ((COMPLAINT_ORGANIZATION)(apartment.GetInstance(_Entity, isNew)));
        }
        
        public static COMPLAINT_ORGANIZATION GetInstance(object primaryKey, Apartment apartment = null) {
            if ((apartment == null)) {
                return ((COMPLAINT_ORGANIZATION)(BaseObject.GetInstance(_Entity, primaryKey)));
            }
            return ((COMPLAINT_ORGANIZATION)(apartment.GetInstance(_Entity, primaryKey)));
        }
        #endregion
        
        #region Fields
        /// <summary>
        /// The scalar accessors cast the named Fields entry, and the reference accessors cast or
        /// assign that entry's Value.
        /// </summary>
        public const string aComplaintOrganizationID = @"ComplaintOrganizationID"; // @"Идентификатор";
        public GuidField ComplaintOrganizationID {
            get {
                return ((GuidField)(this.Fields[aComplaintOrganizationID]));
            }
        }
        
        public const string pF002Smo = @"F002Smo"; // @"СМО";
        public F002_SMO F002Smo {
            get {
                return ((F002_SMO)(this.Fields[pF002Smo].Value));
            }
            set {
                this.Fields[pF002Smo].Value = value;
            }
        }
        
        /// <summary>
        /// The FieldSource on this step gives the literal name IXRARIX.F003_MO, where the other two
        /// targets use an _Entity constant.
        /// </summary>
        public const string pF003Mo = @"F003Mo"; // @"МО";
        public F003_MO F003Mo {
            get {
                return ((F003_MO)(this.Fields[pF003Mo].Value));
            }
            set {
                this.Fields[pF003Mo].Value = value;
            }
        }
        
        public const string pComplaint = @"Complaint"; // @"Жалоба";
        public COMPLAINT Complaint {
            get {
                return ((COMPLAINT)(this.Fields[pComplaint].Value));
            }
            set {
                this.Fields[pComplaint].Value = value;
            }
        }
        
        /// <summary>
        /// The two Determination attributes on this step pair the scheme context values ies and
        /// tfoms each with Visible true.
        /// </summary>
        public const string pF001Tfoms = @"F001Tfoms"; // @"ТФОМС";
        public F001_TFOMS F001Tfoms {
            get {
                return ((F001_TFOMS)(this.Fields[pF001Tfoms].Value));
            }
            set {
                this.Fields[pF001Tfoms].Value = value;
            }
        }
        
        public const string cComplaintItems = @"ComplaintItems"; // @"Составляющие жалоб";
        public ChildList ComplaintItems {
            get {
                return ((ChildList)(this.Fields[cComplaintItems]));
            }
        }
        #region Processing children
        #endregion Processing children
        #endregion
        
        /// <summary>
        /// Builds on the base errors. The checks below run in sequence and each only adds messages.
        /// </summary>
        protected override ValidateErrorsCollection InternalValidate(ValidationContext context) {
            ValidateErrorsCollection result = base.InternalValidate(context);
            // A count of 0 flags the list, and one or more items pass.
            if (ComplaintItems.Count == 0) {
                result[this, sicComplaintItems] = "Должна быть указана хотябы одна жалоба";
            }
            // With no target at all, the same message is put on each of the three reference
            // fields.
            if (this.F003Mo == null && this.F002Smo == null && this.F001Tfoms == null) { 
                result[this, sipF001Tfoms] = "Нужно указать организацию, на которую подается жалоба";
                result[this, sipF002Smo] = "Нужно указать организацию, на которую подается жалоба";
                result[this, sipF003Mo] = "Нужно указать организацию, на которую подается жалоба";
            }

            // Together, the three pair checks allow at most one target, and each conflicting pair
            // flags both of its fields. For example, TFOMS and MO set with SMO empty trips only
            // the last check, while all three set trips every pair check.
            if (this.F001Tfoms != null && this.F002Smo != null) { 
                result[this, sipF001Tfoms] = "Нельзя указать ТФОМС и СМО одновременно";
                result[this, sipF002Smo] = "Нельзя указать ТФОМС и СМО одновременно";
            }

            if (this.F003Mo != null && this.F002Smo != null) { 
                result[this, sipF002Smo] = "Нельзя указать СМО и МО одновременно";
                result[this, sipF003Mo] = "Нельзя указать СМО и МО одновременно";
            }
            
            if (this.F001Tfoms != null && this.F003Mo != null) { 
                result[this, sipF001Tfoms] = "Нельзя указать ТФОМС и МО одновременно";
                result[this, sipF003Mo] = "Нельзя указать ТФОМС и МО одновременно";
            }

            return result;
        }
    }
}
