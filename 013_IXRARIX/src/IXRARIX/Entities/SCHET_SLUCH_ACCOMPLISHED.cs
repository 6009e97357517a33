/*
 * Defines a persisted data entity whose values live in the base object's Fields store, keyed by
 * the string constants below, and exposes them as typed fields, references to other entities and
 * child lists. The static GetInstance overloads create or load instances through a given Apartment
 * or through BaseObject. The kernel factory overrides let the base build more objects of this same
 * type. InternalValidate checks the summed sanctions in SchetSluchSanks against SUMV, and GetStyle
 * picks a colour name from child collections and the owning SCHET. GetRequiredAttributes lists the
 * paths those two read, and CalculateAttribute sums FineSum and RetentionSum from SchetActItems
 * when asked.
 */
namespace IXRARIX.Entities
{
#pragma warning disable
    using System;
    using System.Runtime.Serialization;
    using System.Security.Cryptography.X509Certificates;
    using GEst;
    using GEst.Common;
    using GEst.Common.Fields;
    using GEst.Common.Collections;
    using GEst.Description;
    using GEst.Expression;


    [Serializable]
    public partial class SCHET_SLUCH_ACCOMPLISHED : IESDataObject
    {
        #region Constants and Fields

        /// <summary>
        /// Each name constant is the key into Fields and the argument of the matching StepString
        /// further down. Prefix a goes with typed value fields, ch with ChoiceField, p with
        /// references to other entities, and c with ChildList collections.
        /// </summary>
        public const string aSchetSluchAccomplishedID = "SchetSluchAccomplishedID";
        public const string aIDCASE = "IDCASE";
        public const string aSANK_MEK = "SANK_MEK";
        public const string aSANK_MEE = "SANK_MEE";
        public const string aSANK_EKMP = "SANK_EKMP";
        public const string aNPR_DATE = "NPR_DATE";
        public const string aDATE_Z_1 = "DATE_Z_1";
        public const string aDATE_Z_2 = "DATE_Z_2";
        public const string aKD_Z = "KD_Z";
        public const string aVNOV_M = "VNOV_M";
        public const string aOS_SLUCH = "OS_SLUCH";
        public const string aVB_P = "VB_P";
        public const string aIDSP_HIDDEN = "IDSP_HIDDEN";
        public const string aSUMV = "SUMV";
        public const string aSUMP = "SUMP";
        public const string aSANK_IT = "SANK_IT";
        public const string aVBR = "VBR";
        public const string aP_OTK = "P_OTK";
        public const string aP_DISP2 = "P_DISP2";
        public const string aRSLT_D_HIDDEN = "RSLT_D_HIDDEN";
        public const string aTARIF = "TARIF";
        public const string aSANK_MEK_POVT = "SANK_MEK_POVT";
        public const string aRefundRetentionProcent = "RefundRetentionProcent";
        public const string aSumRefundMeans = "SumRefundMeans";
        public const string aErrorCodeMeans = "ErrorCodeMeans";
        public const string aNPR_NUM = "NPR_NUM";
        public const string chOPLATA = "OPLATA";
        public const string chCorrected = "Corrected";
        public const string chMedicalExpertiseStatus = "MedicalExpertiseStatus";
        public const string pUSL_OK = "USL_OK";
        public const string pVIDPOM = "VIDPOM";
        public const string pFOR_POM = "FOR_POM";
        public const string pNPR_MO = "NPR_MO";
        public const string pLPU = "LPU";
        public const string pRSLT = "RSLT";
        public const string pISHOD = "ISHOD";
        public const string pIDSP = "IDSP";
        public const string pSchetZap = "SchetZap";
        public const string pRSLT_D = "RSLT_D";
        public const string pOuterActItemConcat = "OuterActItemConcat";
        public const string pSchet = "Schet";
        public const string pSchetOplata = "SchetOplata";
        public const string cSchetSluchs = "SchetSluchs";
        public const string cSchetSluchSanks = "SchetSluchSanks";
        public const string cMedicalRequestItems = "MedicalRequestItems";
        public const string cSchetActItems = "SchetActItems";
        public const string cOuterActItems = "OuterActItems";
        public const string cMedicalExpertiseItems = "MedicalExpertiseItems";
        public const string cMedicalErrors = "MedicalErrors";
        public const string cPaymentsSluchs = "PaymentsSluchs";
        public const string cSmoActItems = "SmoActItems";
        /// <summary>
        /// FineSum and RetentionSum have no stored property here; CalculateAttribute computes both
        /// from SchetActItems.
        /// </summary>
        public const string aFineSum = "FineSum";
        public const string aRetentionSum = "RetentionSum";

        public const string ObjectDescription = "Законченный случай";

        /// <summary>
        /// The base constructor and both GetInstance overloads look this type up by this entity
        /// name, so changing it breaks both creation paths.
        /// </summary>
        public const string _Entity = "IES.SCHET_SLUCH_ACCOMPLISHED";
        public const string EntityName = _Entity;

        /// <summary>
        /// Per-instance lock taken only by CalculateAttribute, so two sum calculations on the same
        /// object run one after the other; no other member takes it.
        /// </summary>
        private object lockobject = new object();


        #endregion

        #region Constructors

        /// <summary>
        /// Creates an object under the fixed entity name _Entity.
        /// </summary>
        public SCHET_SLUCH_ACCOMPLISHED() : base(_Entity)
        {
        }

        /// <summary>
        /// Accepts any data name, which lets the parameterless KernelGetObject copy this instance's
        /// DataName instead of falling back to _Entity.
        /// </summary>
        protected SCHET_SLUCH_ACCOMPLISHED(string DataName) : base(DataName)
        {
        }

        /// <summary>
        /// Binds the new object to a description, an apartment and a primary key value;
        /// KernelGetObject(od, apartment, pkValue) calls it.
        /// </summary>
        protected SCHET_SLUCH_ACCOMPLISHED(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue)
        {
        }

        /// <summary>
        /// Deserialization constructor; it only forwards to the base, so any restore of field
        /// values happens there.
        /// </summary>
        protected SCHET_SLUCH_ACCOMPLISHED(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        #endregion

        #region kernel methods

        /// <summary>
        /// Factory override that returns this concrete type for a description, apartment and key,
        /// so objects built this way keep the typed properties below.
        /// </summary>
        protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
        {
            return new SCHET_SLUCH_ACCOMPLISHED(od, apartment, pkValue);
        }

        /// <summary>
        /// Keeps this instance's DataName rather than _Entity, so a different data name carries
        /// over to the new object.
        /// </summary>
        protected override BaseObject KernelGetObject()
        {
            return new SCHET_SLUCH_ACCOMPLISHED(this.DataName);
        }

        #endregion

        #region Attributes

        /// <summary>
        /// Each accessor casts the shared Fields entry to its field type and returns the field
        /// object itself, so callers read and write through Value and test IsNull; a stored field
        /// of another type throws InvalidCastException on the cast.
        /// </summary>
        public GuidField SchetSluchAccomplishedID
        {
            get { return (GuidField)this.Fields[aSchetSluchAccomplishedID]; }
        }

        public StringField IDCASE
        {
            get { return (StringField)this.Fields[aIDCASE]; }
        }

        public DecimalField SANK_MEK
        {
            get { return (DecimalField)this.Fields[aSANK_MEK]; }
        }

        public DecimalField SANK_MEE
        {
            get { return (DecimalField)this.Fields[aSANK_MEE]; }
        }

        public DecimalField SANK_EKMP
        {
            get { return (DecimalField)this.Fields[aSANK_EKMP]; }
        }

        public DateTimeField NPR_DATE
        {
            get { return (DateTimeField)this.Fields[aNPR_DATE]; }
        }

        public DateTimeField DATE_Z_1
        {
            get { return (DateTimeField)this.Fields[aDATE_Z_1]; }
        }

        public DateTimeField DATE_Z_2
        {
            get { return (DateTimeField)this.Fields[aDATE_Z_2]; }
        }

        public IntField KD_Z
        {
            get { return (IntField)this.Fields[aKD_Z]; }
        }

        public IntField VNOV_M
        {
            get { return (IntField)this.Fields[aVNOV_M]; }
        }

        public StringField OS_SLUCH
        {
            get { return (StringField)this.Fields[aOS_SLUCH]; }
        }

        public IntField VB_P
        {
            get { return (IntField)this.Fields[aVB_P]; }
        }

        public IntField IDSP_HIDDEN
        {
            get { return (IntField)this.Fields[aIDSP_HIDDEN]; }
        }

        public DecimalField SUMV
        {
            get { return (DecimalField)this.Fields[aSUMV]; }
        }

        public DecimalField SUMP
        {
            get { return (DecimalField)this.Fields[aSUMP]; }
        }

        public DecimalField SANK_IT
        {
            get { return (DecimalField)this.Fields[aSANK_IT]; }
        }

        public BoolField VBR
        {
            get { return (BoolField)this.Fields[aVBR]; }
        }

        public BoolField P_OTK
        {
            get { return (BoolField)this.Fields[aP_OTK]; }
        }

        public IntField P_DISP2
        {
            get { return (IntField)this.Fields[aP_DISP2]; }
        }

        public IntField RSLT_D_HIDDEN
        {
            get { return (IntField)this.Fields[aRSLT_D_HIDDEN]; }
        }

        public DecimalField TARIF
        {
            get { return (DecimalField)this.Fields[aTARIF]; }
        }

        public DecimalField SANK_MEK_POVT
        {
            get { return (DecimalField)this.Fields[aSANK_MEK_POVT]; }
        }

        public DecimalField RefundRetentionProcent
        {
            get { return (DecimalField)this.Fields[aRefundRetentionProcent]; }
        }

        public DecimalField SumRefundMeans
        {
            get { return (DecimalField)this.Fields[aSumRefundMeans]; }
        }

        public StringField ErrorCodeMeans
        {
            get { return (StringField)this.Fields[aErrorCodeMeans]; }
        }

        public StringField NPR_NUM
        {
            get { return (StringField)this.Fields[aNPR_NUM]; }
        }

        /// <summary>
        /// OPLATA and Corrected hold int codes from _OPLATA and _Corrected at the end of the class;
        /// Initialize sets Corrected to _Corrected._0.
        /// </summary>
        public ChoiceField OPLATA
        {
            get { return (ChoiceField)this.Fields[chOPLATA]; }
        }

        public ChoiceField Corrected
        {
            get { return (ChoiceField)this.Fields[chCorrected]; }
        }

        /// <summary>
        /// Reference properties read and write the linked object through Fields[...].Value; the
        /// getter casts, so an unset link comes back as null.
        /// </summary>
        public V006_MEDICAL_TERMS USL_OK { get { return (V006_MEDICAL_TERMS)(this.Fields[pUSL_OK].Value); } set { this.Fields[pUSL_OK].Value = value; } }

        public V008_MEDICAL_TYPE VIDPOM { get { return (V008_MEDICAL_TYPE)(this.Fields[pVIDPOM].Value); } set { this.Fields[pVIDPOM].Value = value; } }

        public V014_MEDICAL_FORM FOR_POM { get { return (V014_MEDICAL_FORM)(this.Fields[pFOR_POM].Value); } set { this.Fields[pFOR_POM].Value = value; } }

        public F003_MO NPR_MO { get { return (F003_MO)(this.Fields[pNPR_MO].Value); } set { this.Fields[pNPR_MO].Value = value; } }

        public F003_MO LPU { get { return (F003_MO)(this.Fields[pLPU].Value); } set { this.Fields[pLPU].Value = value; } }

        public V009_RESULT RSLT { get { return (V009_RESULT)(this.Fields[pRSLT].Value); } set { this.Fields[pRSLT].Value = value; } }

        public V012_OUTCOME ISHOD { get { return (V012_OUTCOME)(this.Fields[pISHOD].Value); } set { this.Fields[pISHOD].Value = value; } }

        /// <summary>
        /// GetStyle looks here first for the owning SCHET and only falls back to the first
        /// SchetSluchs item when this is null.
        /// </summary>
        public SCHET_ZAP SchetZap { get { return (SCHET_ZAP)(this.Fields[pSchetZap].Value); } set { this.Fields[pSchetZap].Value = value; } }

        public OUTER_ACT_ITEM_CONCAT OuterActItemConcat { get { return (OUTER_ACT_ITEM_CONCAT)(this.Fields[pOuterActItemConcat].Value); } set { this.Fields[pOuterActItemConcat].Value = value; } }

        public SCHET Schet { get { return (SCHET)(this.Fields[pSchet].Value); } set { this.Fields[pSchet].Value = value; } }

        public SCHET_OPLATA SchetOplata { get { return (SCHET_OPLATA)(this.Fields[pSchetOplata].Value); } set { this.Fields[pSchetOplata].Value = value; } }

        /// <summary>
        /// The child collections are the ones GetStyle, InternalValidate and CalculateAttribute
        /// count and enumerate.
        /// </summary>
        public ChildList SchetSluchs
        {
            get { return (ChildList)this.Fields[cSchetSluchs]; }
        }

        public ChildList SchetSluchSanks
        {
            get { return (ChildList)this.Fields[cSchetSluchSanks]; }
        }

        public ChildList MedicalRequestItems
        {
            get { return (ChildList)this.Fields[cMedicalRequestItems]; }
        }

        public ChildList SchetActItems
        {
            get { return (ChildList)this.Fields[cSchetActItems]; }
        }

        public ChildList OuterActItems
        {
            get { return (ChildList)this.Fields[cOuterActItems]; }
        }

        public ChildList MedicalExpertiseItems
        {
            get { return (ChildList)this.Fields[cMedicalExpertiseItems]; }
        }

        public ChildList MedicalErrors
        {
            get { return (ChildList)this.Fields[cMedicalErrors]; }
        }

        public ChildList PaymentsSluchs
        {
            get { return (ChildList)this.Fields[cPaymentsSluchs]; }
        }

        public ChildList SmoActItems
        {
            get { return (ChildList)this.Fields[cSmoActItems]; }
        }
        #endregion

        #region Getting Object

        /// <summary>
        /// Получение экземпляра объекта.
        /// </summary>
        /// <param name="isNew">Новый экземпляр - <c>true</c>. 
        /// Экземпляр из базы - <c>false</c>.</param>
        /// <returns>Возвращает экземпляр объекта. Если <c>isNew == true</c>,
        /// то вернется пустой (еще не записанный в базу) объект.
        /// Если <c>isNew == false</c> и изза указанных критериев 
        /// ни один объект не был найден, то возвращается <c>null</c>.</returns>
        public static SCHET_SLUCH_ACCOMPLISHED GetInstance(
            bool isNew = true, Apartment apartment = null)
        {
            // A non-null apartment creates or loads the object inside that apartment; otherwise
            // the static BaseObject factory does it. With isNew false and nothing found, the null
            // result passes through the cast, so callers must check it.
            if (apartment != null)
            {
                return (SCHET_SLUCH_ACCOMPLISHED)
                    apartment.GetInstance(_Entity, isNew);
            }
            else
            {
                return (SCHET_SLUCH_ACCOMPLISHED)
                    BaseObject.GetInstance(_Entity, isNew);
            }
        }

        /// <summary>
        /// Получение экземпляра объекта.
        /// </summary>
        /// <param name="primaryKey">Значение первичного ключа искомого
        /// объекта.</param>
        /// <param name="apartment">Пакет, в котором будет создан объект.
        /// Для создания объекта в вакууме - <c>null</c>.</param>
        /// <returns>Запрошенный объект, <c>null</c> если объект не был найден.
        /// </returns>
        public static SCHET_SLUCH_ACCOMPLISHED GetInstance(object primaryKey,
                                                             Apartment apartment = null)
        {
            // Routes by apartment in the same way but looks the object up by primary key; a key
            // that is not found gives null.
            if (apartment != null)
            {
                return (SCHET_SLUCH_ACCOMPLISHED)
                    apartment.GetInstance(_Entity, primaryKey);
            }
            else
            {
                return (SCHET_SLUCH_ACCOMPLISHED)
                    BaseObject.GetInstance(_Entity, primaryKey);
            }
        }

        #endregion

        #region get required attributes methods

        public override PathsCollection GetRequiredAttributes(RequiredAttributeContext context)
        {
            // Starts from the base list and adds the paths that this context's later reads need,
            // so they can be loaded together.
            PathsCollection retValue = base.GetRequiredAttributes(context);
            if (context is GEst.ValidationContext)
            {
                // Validation compares summed sanctions against SUMV, so SUMV is requested.
                retValue.Add(new Path(siaSUMV));
            }
            else if (context is GEst.StyleContext)
            {
                // Both style branches need the owning SCHET, which GetStyle reaches through
                // SchetZap or, failing that, through the first SchetSluchs item's SchetZap.
                retValue.Add(new Path(sipSchetZap, SCHET_ZAP.sipSchet));
                retValue.Add(new Path(sicSchetSluchs, SCHET_SLUCH.sipSchetZap, SCHET_ZAP.sipSchet));
                // COLOR_TYPE2 walks MedicalExpertiseItems, so it requests each item's IsTaking
                // flag, its expertise schet and expertise, and the same data on the item's error
                // children.
                if (((GEst.StyleContext)context).StyleType == "COLOR_TYPE2")
                {
                    retValue.Add(new Path(sicMedicalExpertiseItems, MEDICAL_EXPERTISE_ITEM.siaIsTaking));
                    retValue.Add(new Path(sicMedicalExpertiseItems, MEDICAL_EXPERTISE_ITEM.sipMedicalExpertiseSchet));
                    retValue.Add(new Path(sicMedicalExpertiseItems, MEDICAL_EXPERTISE_ITEM.sipMedicalExpertise));
                    retValue.Add(new Path(sicMedicalExpertiseItems, MEDICAL_EXPERTISE_ITEM.sicMedicalExpertiseErrors, MEDICAL_EXPERTISE_ERROR.siaIsTaking));
                    retValue.Add(new Path(sicMedicalExpertiseItems, MEDICAL_EXPERTISE_ITEM.sicMedicalExpertiseErrors, MEDICAL_EXPERTISE_ERROR.sipMedicalExpertise));
                }
                else
                {
                    // Any other style type gets the COLOR_TYPE data: Corrected, outer act items,
                    // IsAddToAct on act items, RealType of the SCHET taken as IES.MTR_SCHET_OUT,
                    // and each sluch's main result with its accepted case, taken as
                    // IES.MTR_SCHET_SLUCH. StepAs narrows a step to that entity name.
                    retValue.Add(new Path(sichCorrected));
                    retValue.Add(new Path(sicOuterActItems));
                    retValue.Add(new Path(sicSchetActItems, SCHET_ACT_ITEM.siaIsAddToAct));
                    retValue.Add(new Path(sicSchetSluchs, SCHET_SLUCH.sipSchetZap, SCHET_ZAP.sipSchet, new StepAs("IES.MTR_SCHET_OUT"), MTR_SCHET_OUT.sichRealType));
                    retValue.Add(new Path(sicSchetSluchs, new StepAs("IES.MTR_SCHET_SLUCH"), MTR_SCHET_SLUCH.silSchetResultsSluchMain, SCHET_RESULTS.sipSchetSluchAccepted));
                }
            }
            else if (context is GEst.CommandValidationContext)
            {
                // Command validation needs the owning SCHET's Status and each act item's
                // IsAddToAct flag.
                retValue.Add(new Path(sipSchetZap, SCHET_ZAP.sipSchet, SCHET.sichStatus));
                retValue.Add(new Path(sicSchetActItems, SCHET_ACT_ITEM.siaIsAddToAct));
            }

            return retValue;
        }

        #endregion

        #region Get_Style
        public override string GetStyle(string styleType, string context)
        {
            // Resolves the owning SCHET: first SchetZap.Schet, else the SchetZap of the first
            // SchetSluchs item. When neither exists, h stays null and the MTR_SCHET checks below
            // are false.
            SCHET h = null;
            if (SchetZap != null) h = SchetZap.Schet;
            else if (SchetSluchs.Count > 0)
                h = ((SCHET_SLUCH)SchetSluchs[0]!).SchetZap.Schet;
            // COLOR_TYPE returns null when no rule matches and never falls through to the base
            // style.
            if (styleType == "COLOR_TYPE")
            {
                if (SchetSluchs.Count > 0 && h is MTR_SCHET)
                {
                    // Outer act items take precedence over act items and over the BLUE check.
                    if (OuterActItems.Count > 0)
                    {
                        // The foreach casts each SchetSluchs element to MTR_SCHET_SLUCH.
                        foreach (MTR_SCHET_SLUCH ms in SchetSluchs)
                        {
                            // GREEN as soon as one sluch's main result points to an accepted case
                            // with a different primary key. For example, an accepted key B against
                            // this object's key A gives GREEN, while results that all point to A
                            // or to nothing end in RED.
                            if (ms.SchetResultsSluchMain != null && ms.SchetResultsSluchMain.SchetSluchAccepted != null
                                && !ms.SchetResultsSluchMain.SchetSluchAccepted.PrimaryKey.Equals(this.PrimaryKey))
                                return "GREEN";
                        }
                        return "RED";
                    }
                    // With no outer act items, any act items decide the colour: RED when
                    // Utils.HavingActItemError reports an error for this object, otherwise GREEN.
                    if (SchetActItems.Count > 0)
                        return Utils.HavingActItemError(this) ? "RED" : "GREEN";
                    // Reached only with no outer or act items. BLUE when h is MTR_SCHET_OUT with
                    // RealType 1 and Corrected is not _Corrected._0: RealType 1 with Corrected 3
                    // gives BLUE, and RealType 2 ends in null.
                    MTR_SCHET_OUT? mo = h as MTR_SCHET_OUT;
                    if (mo != null)
                    {
                        if (mo.RealType.Value == 1 && this.Corrected.Value !=
                            (int)SCHET_SLUCH_ACCOMPLISHED._Corrected._0)
                            return "BLUE";
                    }
                }
                else if (SchetActItems.Count > 0)
                    return Utils.HavingActItemError(this) ? "RED" : "GREEN";
                // Outside the MTR branch (no sluchs, or a SCHET that is not MTR_SCHET), act items
                // alone decide the colour as above; with none, the result is null.
                return null;
            }
            else if (styleType == "COLOR_TYPE2")
            {
                // COLOR_TYPE2 gives RED when the items link to more than one distinct
                // MedicalExpertiseSchet, and BLUE when they share one schet and at least one has
                // IsTaking set. Otherwise it falls to the base style.
                if (MedicalExpertiseItems.Count > 0)
                {
                    bool isTaking = false;
                    // The Hashtable serves as a set of distinct MedicalExpertiseSchetID values;
                    // the stored true is never read.
                    System.Collections.Hashtable HT = new();
                    foreach (MEDICAL_EXPERTISE_ITEM mi in MedicalExpertiseItems)
                    {
                        // Items without a schet are skipped entirely, so neither their ID nor
                        // their IsTaking flag counts.
                        if (mi.MedicalExpertiseSchet == null) continue;
                        object b = mi.GetAttribute(MEDICAL_EXPERTISE_ITEM.siaIsTaking);
                        HT[mi.MedicalExpertiseSchet.MedicalExpertiseSchetID.Value] = true;
                        // Tested after each insert, so the second distinct ID returns RED at once.
                        // With IDs X, X, Y, the third item makes Count 2 and returns RED, whatever
                        // the IsTaking flags say.
                        if (HT.Count > 1)
                            return "RED";
                        // The flag is read before the count test but applied only after it passes.
                        if ((bool)b) isTaking = true;
                    }
                    if (isTaking)
                        return "BLUE";
                }
            }
            // COLOR_TYPE2 with no expertise items or no IsTaking, and every style type other than
            // the two above, use the base style.
            return base.GetStyle(styleType, context);
        }
        #endregion

        #region  кастомная валидация
        protected override ValidateErrorsCollection InternalValidate(ValidationContext context)
        {
            // The base result is extended and returned, so base errors are kept alongside this
            // check.
            ValidateErrorsCollection veccoll = base.InternalValidate(context);
            decimal detSumV = 0;
            // Null S_SUM values are skipped, so an empty or all-null sanction list sums to 0.
            foreach (SCHET_SLUCH_SANK ss in SchetSluchSanks)
            {
                if (!ss.S_SUM.IsNull) detSumV = detSumV + ss.S_SUM.Value;
            }
            // Fails when sanctions are positive while SUMV is null, or when they exceed SUMV.
            // Sanctions of 300 and 250 against SUMV 500 give 550 and fail; a sum of exactly 500
            // passes, and a sum of 0 passes even with SUMV null.
            if ((detSumV > 0 && SUMV.IsNull) || !SUMV.IsNull && detSumV > SUMV.Value)
            {
                // The error is attached to this object's SchetSluchSanks collection rather than to
                // SUMV.
                veccoll[this, sicSchetSluchSanks] = ("Сумма санкций не может превышать сумму выставленную");
            }
            return veccoll;
        }
        #endregion

        # region Custom Methods

        protected override void Initialize()
        {
            // Base initialization runs first, then the defaults are set. Corrected starts at
            // _Corrected._0, so a new case does not meet GetStyle's BLUE test on Corrected.
            base.Initialize();
            this.Corrected.Value = (int)SCHET_SLUCH_ACCOMPLISHED._Corrected._0;
            this.VBR.Value = false;
            this.P_OTK.Value = false;
        }

        protected override void CalculateAttribute(IObjectField of, StepString step)
        {
            // Both sums are computed under lockobject, and the base fallback is too.
            lock (lockobject)
            {
                switch (of.Description.Name)
                {
                    // Sums FineSum over the child act items, skipping nulls. Values 100, null and
                    // 50 give 150, and no items give 0 rather than null.
                    case aFineSum:
                        decimal fineSum = 0;
                        foreach (SCHET_ACT_ITEM sai in SchetActItems)
                        {
                            if (!sai.FineSum.IsNull)
                            {
                                fineSum = fineSum + sai.FineSum.Value;
                            }
                        }
                        of.Value = fineSum;
                        break;
                    // Same summation for RetentionSum; an empty SchetActItems also yields 0.
                    case aRetentionSum:
                        decimal retentionSum = 0;
                        foreach (SCHET_ACT_ITEM sai in SchetActItems)
                        {
                            if (!sai.RetentionSum.IsNull)
                            {
                                retentionSum = retentionSum + sai.RetentionSum.Value;
                            }
                        }
                        of.Value = retentionSum;
                        break;
                    default:
                        // Any other field name goes to the base calculation.
                        base.CalculateAttribute(of, step);
                        break;
                } 
            }
        }
        #endregion

        #region Описание констант

        /// <summary>
        /// StepString wrappers of the name constants, used as path steps in GetRequiredAttributes
        /// and as attribute keys such as the IsTaking read in GetStyle. The sia, sich, sip and sic
        /// prefixes follow the constants' prefixes.
        /// </summary>
        public static readonly StepString
            siaSchetSluchAccomplishedID = new StepString(aSchetSluchAccomplishedID);

        public static readonly StepString
            siaIDCASE = new StepString(aIDCASE);

        /// <summary>
        /// Объем финансовых санкций, принятых медико-экономической комиссией
        /// (МЭК)
        /// </summary> 
        public static readonly StepString
            siaSANK_MEK = new StepString(aSANK_MEK);

        /// <summary>
        /// Стоимость удержаний по результатам проведения экспертиз качества
        /// медицинской помощи (руб.).
        /// </summary> 
        public static readonly StepString
            siaSANK_MEE = new StepString(aSANK_MEE);

        /// <summary>
        /// Объем финансовых санкций, принятых по результатам проведенного
        /// контроля качества медицинской
        /// помощи
        /// Территориальным фондом ОМС
        /// (руб.).
        /// </summary> 
        public static readonly StepString
            siaSANK_EKMP = new StepString(aSANK_EKMP);

        public static readonly StepString
            siaNPR_DATE = new StepString(aNPR_DATE);

        public static readonly StepString
            siaDATE_Z_1 = new StepString(aDATE_Z_1);

        public static readonly StepString
            siaDATE_Z_2 = new StepString(aDATE_Z_2);

        public static readonly StepString
            siaKD_Z = new StepString(aKD_Z);

        public static readonly StepString
            siaVNOV_M = new StepString(aVNOV_M);

        public static readonly StepString
            siaOS_SLUCH = new StepString(aOS_SLUCH);

        public static readonly StepString
            siaVB_P = new StepString(aVB_P);

        public static readonly StepString
            siaIDSP_HIDDEN = new StepString(aIDSP_HIDDEN);

        /// <summary>
        /// Сумма по счету (руб.)
        /// </summary> 
        public static readonly StepString
            siaSUMV = new StepString(aSUMV);

        /// <summary>
        /// Объем оплаты в счете по случаю
        /// </summary> 
        public static readonly StepString
            siaSUMP = new StepString(aSUMP);

        /// <summary>
        /// Объем финансовых санкций за нарушение требований по
        /// ведению медицинской документации (руб.)
        /// </summary> 
        public static readonly StepString
            siaSANK_IT = new StepString(aSANK_IT);

        public static readonly StepString
            siaVBR = new StepString(aVBR);

        public static readonly StepString
            siaP_OTK = new StepString(aP_OTK);

        public static readonly StepString
            siaP_DISP2 = new StepString(aP_DISP2);

        public static readonly StepString
            siaRSLT_D_HIDDEN = new StepString(aRSLT_D_HIDDEN);

        public static readonly StepString
            siaTARIF = new StepString(aTARIF);

        public static readonly StepString
            siaSANK_MEK_POVT = new StepString(aSANK_MEK_POVT);

        public static readonly StepString
            siaRefundRetentionProcent = new StepString(aRefundRetentionProcent);

        public static readonly StepString
            siaSumRefundMeans = new StepString(aSumRefundMeans);

        public static readonly StepString
            siaErrorCodeMeans = new StepString(aErrorCodeMeans);

        public static readonly StepString
            siaNPR_NUM = new StepString(aNPR_NUM);

        public static readonly StepString
            sichOPLATA = new StepString(chOPLATA);

        public static readonly StepString
            sichCorrected = new StepString(chCorrected);

        public static readonly StepString
            sichMedicalExpertiseStatus = new StepString(chMedicalExpertiseStatus);

        public static readonly StepString
            sipUSL_OK = new StepString(pUSL_OK);

        public static readonly StepString
            sipVIDPOM = new StepString(pVIDPOM);

        public static readonly StepString
            sipFOR_POM = new StepString(pFOR_POM);

        public static readonly StepString
            sipNPR_MO = new StepString(pNPR_MO);

        public static readonly StepString
            sipLPU = new StepString(pLPU);

        public static readonly StepString
            sipRSLT = new StepString(pRSLT);

        public static readonly StepString
            sipISHOD = new StepString(pISHOD);

        public static readonly StepString
            sipIDSP = new StepString(pIDSP);

        public static readonly StepString
            sipSchetZap = new StepString(pSchetZap);

        public static readonly StepString
            sipRSLT_D = new StepString(pRSLT_D);

        public static readonly StepString
            sipOuterActItemConcat = new StepString(pOuterActItemConcat);

        public static readonly StepString
            sipSchet = new StepString(pSchet);

        public static readonly StepString
            sipSchetOplata = new StepString(pSchetOplata);

        public static readonly StepString
            sicSchetSluchs = new StepString(cSchetSluchs);

        public static readonly StepString
            sicSchetSluchSanks = new StepString(cSchetSluchSanks);

        public static readonly StepString
            sicMedicalRequestItems = new StepString(cMedicalRequestItems);

        public static readonly StepString
            sicSchetActItems = new StepString(cSchetActItems);

        public static readonly StepString
            sicOuterActItems = new StepString(cOuterActItems);

        public static readonly StepString
            sicMedicalExpertiseItems = new StepString(cMedicalExpertiseItems);

        public static readonly StepString
            sicMedicalErrors = new StepString(cMedicalErrors);

        public static readonly StepString
            sicPaymentsSluchs = new StepString(cPaymentsSluchs);

        public static readonly StepString
            sicSmoActItems = new StepString(cSmoActItems);

        public static readonly StepString
            siaFineSum = new StepString(aFineSum);

        public static readonly StepString
            siaRetentionSum = new StepString(aRetentionSum);

        /// <summary>
        /// Int codes stored in the Corrected choice field; there is no code 2. Only _0 is used
        /// here, as the initial value and in GetStyle's BLUE comparison.
        /// </summary>
        public static class _Corrected
        {
            public const int
                _0 = 0,
                _1 = 1,
                _3 = 3,
                _4 = 4,
                _5 = 5;
        }
        /// <summary>
        /// Int codes for the MedicalExpertiseStatus choice field, which has only its name constant
        /// and StepString here and no typed property.
        /// </summary>
        public static class _MedicalExpertiseStatus
        {
            public const int
                _0 = 0,
                _1 = 1,
                _2 = 2;
        }
        /// <summary>
        /// Int codes for the OPLATA choice field exposed by the OPLATA property.
        /// </summary>
        public static class _OPLATA
        {
            public const int
                _0 = 0,
                _1 = 1,
                _2 = 2,
                _3 = 3;
        }
        #endregion
    }
}
#pragma warning restore
