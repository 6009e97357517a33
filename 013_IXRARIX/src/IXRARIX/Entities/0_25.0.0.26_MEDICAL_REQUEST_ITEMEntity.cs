/*
 * Defines the MEDICAL_REQUEST_ITEM entity on the GEst IESDataObject base. String constants and
 * StepString steps name its attributes, and typed properties fetch the matching field objects from
 * the inherited Fields collection. The static GetInstance overloads create or load instances
 * through either the base lookup or a given Apartment, and the protected constructors with the
 * KernelGetObject overrides let the framework build this subclass itself. Initialize zeroes the
 * three costs and clears the three flags. GetRequiredAttributes returns the attribute paths needed
 * for command validation or styling, GetStyle colours the item from those values, and
 * CalculateAttribute derives MedicalReqestSubitem, IsProcessed and ExpertPay, the last from dated
 * rates held by CompanySettingsHolder.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using GEst;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Expression;
using GEst.Common.Collections;
namespace IXRARIX.Entities
{
    [Serializable()]
    public partial class MEDICAL_REQUEST_ITEM : IESDataObject
    {

        /// <summary>
        /// Passes the same entity name as _Entity, so an object built with new describes the same
        /// entity as one obtained through GetInstance.
        /// </summary>
        public MEDICAL_REQUEST_ITEM()
            : base("IXRARIX.MEDICAL_REQUEST_ITEM")
        {
        }

        /// <summary>
        /// Keeps whatever data name it is given; KernelGetObject() uses it to produce a fresh
        /// object with this instance's DataName.
        /// </summary>
        protected MEDICAL_REQUEST_ITEM(string DataName)
            : base(DataName)
        {
        }

        /// <summary>
        /// Binds the new object to an object description, an apartment and a primary key value; the
        /// matching KernelGetObject override calls it.
        /// </summary>
        protected MEDICAL_REQUEST_ITEM(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue)
            : base(od, apartment, pkValue)
        {
        }

        /// <summary>
        /// Deserialization constructor for the [Serializable] type; all state is restored by the
        /// base constructor.
        /// </summary>
        protected MEDICAL_REQUEST_ITEM(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        /// <summary>
        /// Framework factory hook: returning this subclass rather than a base object keeps the
        /// overrides in this class active for objects the base code builds from a description and
        /// key.
        /// </summary>
        protected override BaseObject KernelGetObject(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue)
        {
            return new MEDICAL_REQUEST_ITEM(od, apartment, pkValue);

        }

        /// <summary>
        /// Parameterless factory hook that yields a new item carrying the current DataName.
        /// </summary>
        protected override BaseObject KernelGetObject()
        {
            return new MEDICAL_REQUEST_ITEM(DataName);

        }
        /// <summary>
        /// Attribute names used as keys into Fields and in CalculateAttribute's switch; as the
        /// properties below use them, ch names are choice fields, p names parent references and c
        /// names child collections.
        /// </summary>
        public const string aMedicalRequestItemID = "MedicalRequestItemID";
        public const string aMEEcost = "MEEcost";
        public const string aEKMPcost = "EKMPcost";
        public const string aIsMEE = "IsMEE";
        public const string aIsEKMP = "IsEKMP";
        public const string aFineSum = "FineSum";
        public const string aSMOFineSum = "SMOFineSum";
        public const string aComment = "Comment";
        public const string aSmoStrafOsn = "SmoStrafOsn";
        public const string aNumber = "Number";
        public const string aMulct = "Mulct";
        public const string aRetention = "Retention";
        public const string aMEKcost = "MEKcost";
        public const string aIsMEK = "IsMEK";
        public const string aEKMPFacts = "EKMPFacts";
        public const string aExpertConclusion = "ExpertConclusion";
        public const string chFineType = "FineType";
        public const string chExpertiseCoef = "ExpertiseCoef";
        public const string chDocCoef = "DocCoef";
        public const string chReExpCompareResult = "ReExpCompareResult";
        public const string pMedicalRequest = "MedicalRequest";
        public const string pLpuDoctor = "LpuDoctor";
        public const string pMedicalActMEE = "MedicalActMEE";
        public const string pMedicalActEKMP = "MedicalActEKMP";
        public const string pWorker = "Worker";
        public const string pSmoErrors = "SmoErrors";
        public const string pMedicalDescription = "MedicalDescription";
        public const string pSchetSluchAccomplished = "SchetSluchAccomplished";
        public const string pOsnOtkazSluch = "OsnOtkazSluch";
        public const string pMedicalActMEK = "MedicalActMEK";
        public const string pSmoActItem = "SmoActItem";
        public const string pMedicalExpertiseItem = "MedicalExpertiseItem";
        public const string pMedicalAct = "MedicalAct";
        public const string pF042Trekmp = "F042Trekmp";
        public const string pExpert = "Expert";
        public const string cMedicalErrors = "MedicalErrors";
        public const string cMedicalReqestSubitems = "MedicalReqestSubitems";
        public const string cQaulityQuestionAnswers = "QaulityQuestionAnswers";
        public const string cMDEKMPFacts = "MDEKMPFacts";
        public const string cMedicalDescriptions = "MedicalDescriptions";
        /// <summary>
        /// ExpertPay, MedicalReqestSubitem and IsProcessed get their values in CalculateAttribute,
        /// and QualityQuestionGroup is read through GetAttribute in the QualityQuestionGroup
        /// property.
        /// </summary>
        public const string aExpertPay = "ExpertPay";
        public const string pMedicalReqestSubitem = "MedicalReqestSubitem";
        public const string chIsProcessed = "IsProcessed";
        public const string pQualityQuestionGroup = "QualityQuestionGroup";
        /// <summary>
        /// Integer codes accepted by the FineType choice field.
        /// </summary>
        public static class _FineType
        {
            public const int _0 = 0;
            public const int _1 = 1;
            public const int _2 = 2;
        }
        /// <summary>
        /// Codes of the ExpertiseCoef choice; CalculateAttribute turns 0, 1 and 2 into the
        /// ExpertPay factor 0.05, 0.06 and 0.1.
        /// </summary>
        public static class _ExpertiseCoef
        {
            public const int _0 = 0;
            public const int _1 = 1;
            public const int _2 = 2;
        }
        /// <summary>
        /// Codes of the DocCoef choice; CalculateAttribute turns 0, 1 and 2 into the ExpertPay term
        /// 1.0, 1.3 and 1.5.
        /// </summary>
        public static class _DocCoef
        {
            public const int _0 = 0;
            public const int _1 = 1;
            public const int _2 = 2;
        }
        /// <summary>
        /// Codes of the ReExpCompareResult choice, which GetRequiredAttributes asks for in a
        /// command validation context.
        /// </summary>
        public static class _ReExpCompareResult
        {
            public const int _0 = 0;
            public const int _1 = 1;
            public const int _2 = 2;
            public const int _3 = 3;
            public const int _4 = 4;
        }
        /// <summary>
        /// Codes of the computed IsProcessed value: 0 while Worker is null, 1 once a worker is set.
        /// </summary>
        public static class _IsProcessed
        {
            public const int _0 = 0;
            public const int _1 = 1;
        }

        // defines static all steps with field MedicalRequestItemID
        public static readonly GEst.Expression.StepString siaMedicalRequestItemID = new GEst.Expression.StepString("MedicalRequestItemID");
        // defines static all steps with field MEEcost
        public static readonly GEst.Expression.StepString siaMEEcost = new GEst.Expression.StepString("MEEcost");
        // defines static all steps with field EKMPcost
        public static readonly GEst.Expression.StepString siaEKMPcost = new GEst.Expression.StepString("EKMPcost");
        // defines static all steps with field IsMEE
        public static readonly GEst.Expression.StepString siaIsMEE = new GEst.Expression.StepString("IsMEE");
        // defines static all steps with field IsEKMP
        public static readonly GEst.Expression.StepString siaIsEKMP = new GEst.Expression.StepString("IsEKMP");
        // defines static all steps with field FineSum
        public static readonly GEst.Expression.StepString siaFineSum = new GEst.Expression.StepString("FineSum");
        // defines static all steps with field SMOFineSum
        public static readonly GEst.Expression.StepString siaSMOFineSum = new GEst.Expression.StepString("SMOFineSum");
        // defines static all steps with field Comment
        public static readonly GEst.Expression.StepString siaComment = new GEst.Expression.StepString("Comment");
        // defines static all steps with field SmoStrafOsn
        public static readonly GEst.Expression.StepString siaSmoStrafOsn = new GEst.Expression.StepString("SmoStrafOsn");
        // defines static all steps with field Number
        public static readonly GEst.Expression.StepString siaNumber = new GEst.Expression.StepString("Number");
        // defines static all steps with field Mulct
        public static readonly GEst.Expression.StepString siaMulct = new GEst.Expression.StepString("Mulct");
        // defines static all steps with field Retention
        public static readonly GEst.Expression.StepString siaRetention = new GEst.Expression.StepString("Retention");
        // defines static all steps with field MEKcost
        public static readonly GEst.Expression.StepString siaMEKcost = new GEst.Expression.StepString("MEKcost");
        // defines static all steps with field IsMEK
        public static readonly GEst.Expression.StepString siaIsMEK = new GEst.Expression.StepString("IsMEK");
        // defines static all steps with field EKMPFacts
        public static readonly GEst.Expression.StepString siaEKMPFacts = new GEst.Expression.StepString("EKMPFacts");
        // defines static all steps with field ExpertConclusion
        public static readonly GEst.Expression.StepString siaExpertConclusion = new GEst.Expression.StepString("ExpertConclusion");
        // defines static all steps with field FineType
        public static readonly GEst.Expression.StepString sichFineType = new GEst.Expression.StepString("FineType");
        // defines static all steps with field ExpertiseCoef
        public static readonly GEst.Expression.StepString sichExpertiseCoef = new GEst.Expression.StepString("ExpertiseCoef");
        // defines static all steps with field DocCoef
        public static readonly GEst.Expression.StepString sichDocCoef = new GEst.Expression.StepString("DocCoef");
        // defines static all steps with field ReExpCompareResult
        public static readonly GEst.Expression.StepString sichReExpCompareResult = new GEst.Expression.StepString("ReExpCompareResult");
        // defines static all steps with field MedicalRequest
        public static readonly GEst.Expression.StepString sipMedicalRequest = new GEst.Expression.StepString("MedicalRequest");
        // defines static all steps with field LpuDoctor
        public static readonly GEst.Expression.StepString sipLpuDoctor = new GEst.Expression.StepString("LpuDoctor");
        // defines static all steps with field MedicalActMEE
        public static readonly GEst.Expression.StepString sipMedicalActMEE = new GEst.Expression.StepString("MedicalActMEE");
        // defines static all steps with field MedicalActEKMP
        public static readonly GEst.Expression.StepString sipMedicalActEKMP = new GEst.Expression.StepString("MedicalActEKMP");
        // defines static all steps with field Worker
        public static readonly GEst.Expression.StepString sipWorker = new GEst.Expression.StepString("Worker");
        // defines static all steps with field SmoErrors
        public static readonly GEst.Expression.StepString sipSmoErrors = new GEst.Expression.StepString("SmoErrors");
        // defines static all steps with field MedicalDescription
        public static readonly GEst.Expression.StepString sipMedicalDescription = new GEst.Expression.StepString("MedicalDescription");
        // defines static all steps with field SchetSluchAccomplished
        public static readonly GEst.Expression.StepString sipSchetSluchAccomplished = new GEst.Expression.StepString("SchetSluchAccomplished");
        // defines static all steps with field OsnOtkazSluch
        public static readonly GEst.Expression.StepString sipOsnOtkazSluch = new GEst.Expression.StepString("OsnOtkazSluch");
        // defines static all steps with field MedicalActMEK
        public static readonly GEst.Expression.StepString sipMedicalActMEK = new GEst.Expression.StepString("MedicalActMEK");
        // defines static all steps with field SmoActItem
        public static readonly GEst.Expression.StepString sipSmoActItem = new GEst.Expression.StepString("SmoActItem");
        // defines static all steps with field MedicalExpertiseItem
        public static readonly GEst.Expression.StepString sipMedicalExpertiseItem = new GEst.Expression.StepString("MedicalExpertiseItem");
        // defines static all steps with field MedicalAct
        public static readonly GEst.Expression.StepString sipMedicalAct = new GEst.Expression.StepString("MedicalAct");
        // defines static all steps with field F042Trekmp
        public static readonly GEst.Expression.StepString sipF042Trekmp = new GEst.Expression.StepString("F042Trekmp");
        // defines static all steps with field Expert
        public static readonly GEst.Expression.StepString sipExpert = new GEst.Expression.StepString("Expert");
        // defines static all steps with field MedicalErrors
        public static readonly GEst.Expression.StepString sicMedicalErrors = new GEst.Expression.StepString("MedicalErrors");
        // defines static all steps with field MedicalReqestSubitems
        public static readonly GEst.Expression.StepString sicMedicalReqestSubitems = new GEst.Expression.StepString("MedicalReqestSubitems");
        // defines static all steps with field QaulityQuestionAnswers
        public static readonly GEst.Expression.StepString sicQaulityQuestionAnswers = new GEst.Expression.StepString("QaulityQuestionAnswers");
        // defines static all steps with field MDEKMPFacts
        public static readonly GEst.Expression.StepString sicMDEKMPFacts = new GEst.Expression.StepString("MDEKMPFacts");
        // defines static all steps with field MedicalDescriptions
        public static readonly GEst.Expression.StepString sicMedicalDescriptions = new GEst.Expression.StepString("MedicalDescriptions");
        // defines static all steps with field ExpertPay
        public static readonly GEst.Expression.StepString siaExpertPay = new GEst.Expression.StepString("ExpertPay");
        // defines static all steps with field MedicalReqestSubitem
        public static readonly GEst.Expression.StepString sipMedicalReqestSubitem = new GEst.Expression.StepString("MedicalReqestSubitem");
        // defines static all steps with field IsProcessed
        public static readonly GEst.Expression.StepString sichIsProcessed = new GEst.Expression.StepString("IsProcessed");
        // defines static all steps with field QualityQuestionGroup
        public static readonly GEst.Expression.StepString sipQualityQuestionGroup = new GEst.Expression.StepString("QualityQuestionGroup");

        // Defines field MedicalRequestItemID
        public GEst.Common.Fields.GuidField MedicalRequestItemID
        {
            get
            {
                // Returns the field object, not its value, so callers read or assign Value and
                // test IsNull on it; the cast requires the entity description to declare this
                // attribute as a GUID field.
                return (((GuidField)(Fields["MedicalRequestItemID"])));
            }
        }

        // Defines field MEEcost
        public GEst.Common.Fields.DecimalField MEEcost
        {
            get
            {
                // Starts at zero through Initialize, so a new item never begins with an empty
                // cost.
                return (((DecimalField)(Fields["MEEcost"])));
            }
        }

        // Defines field EKMPcost
        public GEst.Common.Fields.DecimalField EKMPcost
        {
            get
            {
                return (((DecimalField)(Fields["EKMPcost"])));
            }
        }

        // Defines field IsMEE
        public GEst.Common.Fields.BoolField IsMEE
        {
            get
            {
                // Defaults to false; together with IsMEK and IsEKMP it can make GetStyle return
                // GREEN.
                return (((BoolField)(Fields["IsMEE"])));
            }
        }

        // Defines field IsEKMP
        public GEst.Common.Fields.BoolField IsEKMP
        {
            get
            {
                return (((BoolField)(Fields["IsEKMP"])));
            }
        }

        // Defines field FineSum
        public GEst.Common.Fields.DecimalField FineSum
        {
            get
            {
                // Like the other getters, the cast throws if the description gives this attribute
                // a different field type.
                return (((DecimalField)(Fields["FineSum"])));
            }
        }

        // Defines field SMOFineSum
        public GEst.Common.Fields.DecimalField SMOFineSum
        {
            get
            {
                return (((DecimalField)(Fields["SMOFineSum"])));
            }
        }

        // Defines field Comment
        public GEst.Common.Fields.StringField Comment
        {
            get
            {
                return (((StringField)(Fields["Comment"])));
            }
        }

        // Defines field SmoStrafOsn
        public GEst.Common.Fields.StringField SmoStrafOsn
        {
            get
            {
                return (((StringField)(Fields["SmoStrafOsn"])));
            }
        }

        // Defines field Number
        public GEst.Common.Fields.IntField Number
        {
            get
            {
                return (((IntField)(Fields["Number"])));
            }
        }

        // Defines field Mulct
        public GEst.Common.Fields.DecimalField Mulct
        {
            get
            {
                return (((DecimalField)(Fields["Mulct"])));
            }
        }

        // Defines field Retention
        public GEst.Common.Fields.DecimalField Retention
        {
            get
            {
                return (((DecimalField)(Fields["Retention"])));
            }
        }

        // Defines field MEKcost
        public GEst.Common.Fields.DecimalField MEKcost
        {
            get
            {
                return (((DecimalField)(Fields["MEKcost"])));
            }
        }

        // Defines field IsMEK
        public GEst.Common.Fields.BoolField IsMEK
        {
            get
            {
                return (((BoolField)(Fields["IsMEK"])));
            }
        }

        // Defines field ExpertConclusion
        public GEst.Common.Fields.StringField ExpertConclusion
        {
            get
            {
                return (((StringField)(Fields["ExpertConclusion"])));
            }
        }

        // Defines field FineType
        public GEst.Common.Fields.ChoiceField FineType
        {
            get
            {
                // Holds one of the _FineType codes.
                return (((ChoiceField)(Fields["FineType"])));
            }
        }

        // Defines field ExpertiseCoef
        public GEst.Common.Fields.ChoiceField ExpertiseCoef
        {
            get
            {
                // A null choice here makes ExpertPay 0; otherwise its code selects the factor ko.
                return (((ChoiceField)(Fields["ExpertiseCoef"])));
            }
        }

        // Defines field DocCoef
        public GEst.Common.Fields.ChoiceField DocCoef
        {
            get
            {
                // A null choice here makes ExpertPay 0; otherwise its code selects the term ktf.
                return (((ChoiceField)(Fields["DocCoef"])));
            }
        }

        // Defines field ReExpCompareResult
        public GEst.Common.Fields.ChoiceField ReExpCompareResult
        {
            get
            {
                return (((ChoiceField)(Fields["ReExpCompareResult"])));
            }
        }

        // Defines parent MedicalRequest
        public MEDICAL_REQUEST MedicalRequest
        {
            get
            {
                // Casts the field's value to the parent type; a field holding no object comes back
                // as null through the cast.
                return (MEDICAL_REQUEST)(Fields["MedicalRequest"].Value);
            }
            set
            {
                // Writes through the same field Value the getter reads, so the two stay in step.
                this.Fields["MedicalRequest"].Value = value;
            }
        }

        // Defines parent LpuDoctor
        public LPU_DOCTOR LpuDoctor
        {
            get
            {
                return (LPU_DOCTOR)(Fields["LpuDoctor"].Value);
            }
            set
            {
                this.Fields["LpuDoctor"].Value = value;
            }
        }

        // Defines parent MedicalActMEE
        public MEDICAL_ACT MedicalActMEE
        {
            get
            {
                return (MEDICAL_ACT)(Fields["MedicalActMEE"].Value);
            }
            set
            {
                this.Fields["MedicalActMEE"].Value = value;
            }
        }

        // Defines parent MedicalActEKMP
        public MEDICAL_ACT MedicalActEKMP
        {
            get
            {
                return (MEDICAL_ACT)(Fields["MedicalActEKMP"].Value);
            }
            set
            {
                this.Fields["MedicalActEKMP"].Value = value;
            }
        }

        // Defines parent Worker
        public WORKER Worker
        {
            get
            {
                // A null Worker makes CalculateAttribute report IsProcessed as 0.
                return (WORKER)(Fields["Worker"].Value);
            }
            set
            {
                this.Fields["Worker"].Value = value;
            }
        }

        // Defines parent SchetSluchAccomplished
        public SCHET_SLUCH_ACCOMPLISHED SchetSluchAccomplished
        {
            get
            {
                return (SCHET_SLUCH_ACCOMPLISHED)(Fields["SchetSluchAccomplished"].Value);
            }
            set
            {
                this.Fields["SchetSluchAccomplished"].Value = value;
            }
        }

        // Defines parent MedicalActMEK
        public MEDICAL_ACT MedicalActMEK
        {
            get
            {
                return (MEDICAL_ACT)(Fields["MedicalActMEK"].Value);
            }
            set
            {
                this.Fields["MedicalActMEK"].Value = value;
            }
        }

        // Defines parent SmoActItem
        public SMO_ACT_ITEM SmoActItem
        {
            get
            {
                return (SMO_ACT_ITEM)(Fields["SmoActItem"].Value);
            }
            set
            {
                this.Fields["SmoActItem"].Value = value;
            }
        }

        // Defines parent F042Trekmp
        public F042_TREKMP F042Trekmp
        {
            get
            {
                // ExpertPay is 0 while this reference is null.
                return (F042_TREKMP)(Fields["F042Trekmp"].Value);
            }
            set
            {
                this.Fields["F042Trekmp"].Value = value;
            }
        }

        // Defines collection MedicalErrors
        public GEst.Common.Collections.ChildList MedicalErrors
        {
            get
            {
                // Any element in this list makes GetStyle return PURPLE, whatever the flags say.
                return (((ChildList)(Fields[cMedicalErrors])));
            }
        }

        // Defines collection MedicalReqestSubitems
        public GEst.Common.Collections.ChildList MedicalReqestSubitems
        {
            get
            {
                // The element at index 0 becomes the computed MedicalReqestSubitem.
                return (((ChildList)(Fields[cMedicalReqestSubitems])));
            }
        }

        // Defines collection QaulityQuestionAnswers
        public GEst.Common.Collections.ChildList QaulityQuestionAnswers
        {
            get
            {
                return (((ChildList)(Fields[cQaulityQuestionAnswers])));
            }
        }

        // Defines collection MDEKMPFacts
        public GEst.Common.Collections.ChildList MDEKMPFacts
        {
            get
            {
                // A non-empty list counts like a set flag in GetStyle's GREEN test.
                return (((ChildList)(Fields[cMDEKMPFacts])));
            }
        }

        // Defines collection MedicalDescriptions
        public GEst.Common.Collections.ChildList MedicalDescriptions
        {
            get
            {
                return (((ChildList)(Fields[cMedicalDescriptions])));
            }
        }

        /// <summary>
        /// Without an apartment the base static lookup creates or fetches the object by _Entity;
        /// with one, that apartment is asked for it; isNew defaults to true.
        /// </summary>
        public static MEDICAL_REQUEST_ITEM GetInstance(bool isNew = true, GEst.Common.Apartment apartment = null)
        {
            if (apartment == null)
            {
                
                return (MEDICAL_REQUEST_ITEM)GetInstance(_Entity, isNew);
                
            }

            return (MEDICAL_REQUEST_ITEM)apartment.GetInstance(_Entity, isNew);
        }

        /// <summary>
        /// Loads by primary key along the same two routes; a bool argument always binds to the
        /// overload above, never to this one.
        /// </summary>
        public static MEDICAL_REQUEST_ITEM GetInstance(object primaryKey, GEst.Common.Apartment apartment = null)
        {
            if (apartment == null)
            {
                
                return (MEDICAL_REQUEST_ITEM)GetInstance(_Entity, primaryKey);
                
            }

            return (MEDICAL_REQUEST_ITEM)apartment.GetInstance(_Entity, primaryKey);
        }



		protected override void Initialize()
		{
		   // Base initialization runs first, so the defaults set below take precedence over
		   // anything it assigns to these fields.
		   base.Initialize();
		   // Costs start at 0 and the MEK, MEE and EKMP flags at false rather than empty.
		   MEKcost.Value = decimal.Zero;
		   MEEcost.Value = decimal.Zero;
		   EKMPcost.Value = decimal.Zero;
		   IsMEE.Value = false;
		   IsEKMP.Value = false;
		   IsMEK.Value = false;
		}

        /// <summary>
        /// Starts from the base collection and adds paths by context type: a command validation
        /// context gets data across parents and children, a style context gets only what GetStyle
        /// reads, and any other context gets the base set unchanged.
        /// </summary>
        public override GEst.Expression.PathsCollection GetRequiredAttributes(GEst.RequiredAttributeContext context)
        {
            var col = base.GetRequiredAttributes(context);
            

            if (context is CommandValidationContext)
            {
                // Each Path chains steps; this one runs from the item to MedicalRequest, on to its
                // MedicalExpertise and folder, ending at the folder's FolderType choice.
                col.Add(new GEst.Expression.Path(sipMedicalRequest, MEDICAL_REQUEST.sipMedicalExpertise, MEDICAL_EXPERTISE.sipMedicalExpertiseFolder, MEDICAL_EXPERTISE_FOLDER.sichFolderType));
                col.Add(new GEst.Expression.Path(sipMedicalRequest, MEDICAL_REQUEST.siaIsMultiEKMP));
    			col.Add(new GEst.Expression.Path(sipMedicalRequest, MEDICAL_REQUEST.siaDateActs));
    			col.Add(new GEst.Expression.Path(sipMedicalRequest, MEDICAL_REQUEST.siaDate));
				col.Add(new GEst.Expression.Path(sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.siaSUMP));
				col.Add(new GEst.Expression.Path(sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.siaDATE_Z_1));
				col.Add(new GEst.Expression.Path(sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.siaDATE_Z_2));
                // Paths may pass through collections: here through every SchetSluch of the
                // accomplished case to each of their errors' SanctionType.
                col.Add(new GEst.Expression.Path(sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, SCHET_SLUCH.sicMedicalErrors, MEDICAL_ERROR.sichSanctionType));
				col.Add(new GEst.Expression.Path(sipMedicalActEKMP, MEDICAL_ACT.siaIsConfirm));
                col.Add(new GEst.Expression.Path(sipMedicalActMEE, MEDICAL_ACT.siaIsConfirm));
                col.Add(new GEst.Expression.Path(sipMedicalActMEK, MEDICAL_ACT.siaIsConfirm));
                col.Add(new GEst.Expression.Path(sicMedicalErrors, MEDICAL_ERROR.sichSanctionType));
                col.Add(new GEst.Expression.Path(sicMedicalErrors, MEDICAL_ERROR.siaIsMainError));
                // Steps on this item itself are added directly, without wrapping them in a Path.
                col.Add(sicMDEKMPFacts);
                col.Add(siaIsMEK);
                col.Add(siaIsMEE);
                col.Add(siaIsEKMP);
                col.Add(sipWorker);
                col.Add(siaSmoStrafOsn);
                col.Add(sichReExpCompareResult);
                col.Add(sipF042Trekmp);
                col.Add(sipQualityQuestionGroup);
            }
            else if (context is GEst.StyleContext)
            {
                // Exactly the five members GetStyle reads: the MedicalErrors and MDEKMPFacts lists
                // and the three flags.
                col.Add(sicMedicalErrors);
                col.Add(sicMDEKMPFacts);
                col.Add(siaIsMEK);
                col.Add(siaIsMEE);
                col.Add(siaIsEKMP);
            }

            return col;
        }

        public override string GetStyle(string styleType, string context)
        {
            // Only the two colour style types are decided here; every other style type falls
            // through to the base.
            if (styleType.Equals("COLOR_TYPE") || styleType.Equals("COLOR_TYPE2"))
            {
                // Example: IsMEE true and no errors gives GREEN; one error gives PURPLE even with
                // every flag set; no flag, no facts and no errors gives null.
                if ((IsMEK.Value || IsMEE.Value || IsEKMP.Value || (MDEKMPFacts.Count > 0)) && MedicalErrors.Count == 0)
                    return "GREEN";
                else
                {
                    if (MedicalErrors.Count > 0)
                        return "PURPLE";
                    else
                        return null;
                }
            }

            return base.GetStyle(styleType, context);
        }



        protected override void CalculateAttribute(GEst.Common.IObjectField of, StepString step)
        {
            // Dispatches on the field's description name; only the three derived attributes are
            // handled here, the rest go to the base.
            switch (of.Description.Name)
            {
                case pMedicalReqestSubitem:
                    // An empty subitem list makes the attribute null rather than leaving an old
                    // value in place.
                    if (MedicalReqestSubitems.Count > 0)
                    {
                        of.Value = MedicalReqestSubitems[0];
                    }
                    else
                    {
                        of.IsNull = true;
                    }
                    break;
                case chIsProcessed:
                    // Processed means simply that a Worker is set; nothing else is checked.
                    if (Worker is null)
                    {
                        of.Value = _IsProcessed._0;
                    }
                    else
                    {
                        of.Value = _IsProcessed._1;
                    }
                    break;
                case aExpertPay:
                    {
                        // Any missing input (expertise date, F042Trekmp, either coefficient
                        // choice, the control type or its WorkCoef) makes the pay 0 before any
                        // rate lookup.
                        if (MedicalRequest.ExpertiseDate.IsNull || F042Trekmp == null || ExpertiseCoef.IsNull || DocCoef.IsNull || MedicalRequest.MedicalExpertise.F006ControlType == null || MedicalRequest.MedicalExpertise.F006ControlType.WorkCoef.IsNull)
                        {
                            of.Value = 0;
                        }
                        else
                        {
                            var date = MedicalRequest.ExpertiseDate.Value;
                            var mrot = 0m;
                            var corr = 0m;
                            // Keeps the Price of every entry dated on or before the expertise
                            // date, so the last qualifying entry in the storage's order wins; with
                            // entries in date order that is the rate in force on that date.
                            foreach (var mr in CompanySettingsHolder.CurrentHolder.PricesStorage.Mrot)
                            {
                                if (mr.Date <= date)
                                {
                                    mrot = mr.Price;
                                }
                            }
                            // Selects the correction coefficient by the same rule as the Mrot
                            // rate.
                            foreach (var cor in CompanySettingsHolder.CurrentHolder.PricesStorage.CorrectCoef)
                            {
                                if (cor.Date <= date)
                                {
                                    corr = cor.Price;
                                }
                            }
                            // If no entry of either list is dated on or before the expertise date,
                            // the pay is 0.
                            if (mrot == 0 || corr == 0)
                            {
                                of.Value = 0;
                            }
                            else
                            {
                                var ktf = 0.0m;
                                var ko = 0.0m;
                                // A code outside the three cases leaves ktf at 0.
                                switch (DocCoef.Value)
                                {
                                    case _DocCoef._0:
                                        ktf = 1.0m;
                                        break;
                                    case _DocCoef._1:
                                        ktf = 1.3m;
                                        break;
                                    case _DocCoef._2:
                                        ktf = 1.5m;
                                        break;
                                }
                                // A code outside the three cases leaves ko at 0, which makes the
                                // product 0.
                                switch (ExpertiseCoef.Value)
                                {
                                    case _ExpertiseCoef._0:
                                        ko = 0.05m;
                                        break;
                                    case _ExpertiseCoef._1:
                                        ko = 0.06m;
                                        break;
                                    case _ExpertiseCoef._2:
                                        ko = 0.1m;
                                        break;
                                }

                                var expert = (F004_EXPERT)GetAttribute(sipExpert);

                                if (expert != null)
                                {
                                    // The unboxing cast requires the expert's KvalKoef attribute
                                    // to hold a decimal.
                                    var kvalKoef = (decimal)expert.GetAttribute(F004_EXPERT.siaKvalKoef);
                                    // Example: mrot 100, ko 0.06, ktf 1.3, kvalKoef 0.5, WorkCoef
                                    // 2, corr 1.1 gives 100 × 0.06 × (1.3 + 0.5 × 2) × 1.1 = 6 ×
                                    // 2.3 × 1.1 = 15.18.
                                    of.Value = mrot * ko * (ktf + kvalKoef * MedicalRequest.MedicalExpertise.F006ControlType.WorkCoef.Value) * corr;
                                }


                            }
                        }
                        break;
                    }
                default:
                    {
                        // Every attribute not named above is computed by the base implementation.
                        base.CalculateAttribute(of, step);
                        break;
                    }
            }
        }


        public override void DefineCommands(GEst.Common.CommandCollection collection, GEst.Common.BaseObject bo, string context, GEst.CommandsRequestType requestType)
        {
            base.DefineCommands(collection, bo, context, requestType);
            // Removes the command named NewObjectCommandName from whatever the base added.
            collection.RemoveByName(NewObjectCommandName);

            // A null context counts as empty and adds nothing; the suffix test matches a context
            // ending in IXRARIX.MEDICAL_REQUEST but not one ending in
            // IXRARIX.MEDICAL_REQUEST_ITEM.
            if ((context ?? "").EndsWith("IXRARIX.MEDICAL_REQUEST"))
            {
                // Adds a menu command whose name is the WriteDescription constant.
                collection.AddToMenu(ProcessCommand.CreateForObject("Описание нарушения", WriteDescription), null, null);
            }
        }

        /// <summary>
        /// The as cast yields null when the attribute is empty or holds another type.
        /// </summary>
        public QUALITY_QUESTION_GROUP QualityQuestionGroup => GetAttribute(sipQualityQuestionGroup) as QUALITY_QUESTION_GROUP;

#region Описание объекта "Запись заявки"
        /// <summary>
        /// Display text for the entity.
        /// </summary>
        public const string ObjectDescription = "Запись заявки";
#endregion


        /// <summary>
        /// Command name used by DefineCommands.
        /// </summary>
        public const string WriteDescription = "WriteDescription";
        /// <summary>
        /// Entity name passed to every GetInstance call; it equals the name given by the public
        /// constructor.
        /// </summary>
        public const string _Entity = "IXRARIX.MEDICAL_REQUEST_ITEM";
    }
}
