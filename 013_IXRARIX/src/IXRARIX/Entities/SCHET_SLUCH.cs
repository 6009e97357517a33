/*
 * Defines the invoice case entity "IES.SCHET_SLUCH" on top of the IESDataObject field model. Every
 * stored value is reached through the inherited Fields collection, keyed by the name constants
 * declared first. The StepString statics wrap those same names so they can be chained into
 * attribute paths for GetAttribute and GetRequiredAttributes. GetRequiredAttributes declares which
 * related paths to load for each context, and GetStyle later reads exactly those paths to pick a
 * row colour. CalculateAttribute fills the derived and pseudo members under a per-instance lock.
 * Initialize gives new cases their starting Corrected and IsToExpertise values.
 */
using System;

namespace IXRARIX.Entities
{
    [Serializable]
    public partial class SCHET_SLUCH : IESDataObject
    {
        #region Identifiers
        /// <summary>
        /// Names of plain attributes. Each string is the key used both by Fields[...] in the typed
        /// properties below and by the matching sia... StepString, so changing a value changes
        /// which stored field every accessor and path resolves to. Some names, such as IDCASE, LPU
        /// and VNOV_M, have no Fields property and are read only through GetAttribute in the
        /// calculated properties.
        /// </summary>
        public const string aSchetSluchID = "SchetSluchID";
        /// <summary>
        /// Read through GetAttribute(siaIDCASE) by the IDCASE property rather than through a Fields
        /// accessor.
        /// </summary>
        public const string aIDCASE = "IDCASE";
        public const string aNHISTORY= "NHISTORY";
        public const string aDATE_1 = "DATE_1";
        public const string aDATE_2 = "DATE_2";
        public const string aDS0 = "DS0";
        public const string aDS1 = "DS1";
        public const string aDS2 = "DS2";
        public const string aCODE_MES1 = "CODE_MES1";
        public const string aCODE_MES2 = "CODE_MES2";
        public const string aED_COL = "ED_COL";
        public const string aTARIF = "TARIF";
        public const string aSUMV = "SUMV";
        public const string aSUMP = "SUMP";
        public const string aSANK_MEK = "SANK_MEK";
        public const string aSANK_MEE = "SANK_MEE";
        public const string aSANK_EKMP = "SANK_EKMP";
        public const string aCOMENTSL = "COMENTSL";
        public const string aLPU = "LPU";
        public const string aOurPrice = "OurPrice";
        public const string aVNOV_M = "VNOV_M";
        public const string aSANK_IT = "SANK_IT";
        public const string aREAB = "REAB";
        public const string aSL_ID = "SL_ID";
        public const string aKD = "KD";
        public const string aVERS_SPEC = "VERS_SPEC";
        public const string aTAL_D = "TAL_D";
        public const string aDS_ONK = "DS_ONK";
        public const string aSANK_MEK_POVT = "SANK_MEK_POVT";
        public const string aIsToExpertise = "IsToExpertise";
        public const string aHoldDate = "HoldDate";
        public const string aOurTarifComment = "OurTarifComment";
        public const string aWEI = "WEI";
        public const string aPROFIL_M = "PROFIL_M";
        public const string aLPU_1 = "LPU_1";
        public const string aTariffCoefficientType = "TariffCoefficientType";

        /// <summary>
        /// Names of choice (coded integer) fields. The codes each one accepts are listed in the
        /// matching nested static class under Choice lists, for example _DET for DET.
        /// </summary>
        public const string chDET = "DET";
        public const string chOPLATA = "OPLATA";
        public const string chEXTR = "EXTR";
        public const string chCorrected = "Corrected";
        public const string chDN = "DN";

        /// <summary>
        /// Names of pointer fields that reference another entity. Not every name here has a typed
        /// property in this class: USL_OK, VIDPOM, RSLT, ISHOD, IDSP and FOR_POM are read from
        /// SchetSluchAccomplished instead of from this object.
        /// </summary>
        public const string pUSL_OK = "USL_OK";
        public const string pVIDPOM = "VIDPOM";
        public const string pPROFIL = "PROFIL";
        public const string pRSLT = "RSLT";
        public const string pISHOD = "ISHOD";
        public const string pPRVS = "PRVS";
        public const string pIDSP = "IDSP";
        /// <summary>
        /// Pointer to the parent record. The command validation path reaches the invoice status
        /// through it.
        /// </summary>
        public const string pSchetZap = "SchetZap";
        public const string pSchetSluchMain = "SchetSluchMain";
        public const string pMes = "Mes";
        public const string pMkb = "Mkb";
        public const string pPRVS2 = "PRVS2";
        public const string pFOR_POM = "FOR_POM";
        public const string pVID_HMP = "VID_HMP";
        public const string pMETOD_HMP = "METOD_HMP";
        public const string pV019VmpMethodPrev = "V019VmpMethodPrev";
        public const string pV018VmpTypePrev = "V018VmpTypePrev";
        public const string pPeople = "People";
        public const string pP_CEL = "P_CEL";
        public const string pPRVS3 = "PRVS3";
        /// <summary>
        /// Pointer that most calculated properties, style rules and the PaymentsSluchs calculation
        /// go through.
        /// </summary>
        public const string pSchetSluchAccomplished = "SchetSluchAccomplished";
        public const string pPROFIL_K = "PROFIL_K";
        public const string pC_ZAB = "C_ZAB";
        public const string pMtrSchetLpu = "MtrSchetLpu";
        public const string pV022Modpac = "V022Modpac";
        public const string pSchetOplata = "SchetOplata";
        public const string pMOP = "MOP";
        public const string pF033Spmo = "F033Spmo";

        /// <summary>
        /// Names of link fields. Their properties have the same get/set shape as pointers but sit
        /// in a separate group.
        /// </summary>
        public const string lSchetActItem = "SchetActItem";
        public const string lSchetSluchCorrect = "SchetSluchCorrect";
        public const string lRfSluch = "RfSluch";
        public const string lSchetSluchPay = "SchetSluchPay";
        public const string lKsgKpg = "KsgKpg";
        public const string lSchetSluchOnk = "SchetSluchOnk";

        /// <summary>
        /// Names of child collections. cPaymentsSluchs has no ChildList property here; its content
        /// is produced in CalculateAttribute from SchetSluchAccomplished.
        /// </summary>
        public const string cSchetUsls = "SchetUsls";
        public const string cSchetSluchs = "SchetSluchs";
        public const string cSchetSluchSums = "SchetSluchSums";
        public const string cRefreasons = "Refreasons";
        public const string cSchetSluchDss = "SchetSluchDss";
        public const string cSchetSluchSanks = "SchetSluchSanks";
        public const string cSchetSluchSumvparts = "SchetSluchSumvparts";
        public const string cSmoBankSchetSluchs = "SmoBankSchetSluchs";
        public const string cSchetItemLinks = "SchetItemLinks";
        public const string cSchetSluchNazs = "SchetSluchNazs";
        public const string cTariffKoefDatas = "TariffKoefDatas";
        public const string cSchetSluchConss = "SchetSluchConss";
        public const string cMedicalErrors = "MedicalErrors";
        public const string cSchetUslNaprs = "SchetUslNaprs";
        public const string cMedicalRequestSubitems = "MedicalRequestSubitems";
        public const string cMedicalExpertiseErrors = "MedicalExpertiseErrors";
        public const string cOncologySluchs = "OncologySluchs";
        public const string cSchetSluchLekPrs = "SchetSluchLekPrs";
        public const string cKsgCalcs = "KsgCalcs";
        public const string cSchetItemFakts = "SchetItemFakts";
        public const string cPaymentsSluchs= "PaymentsSluchs";

        /// <summary>
        /// Names of calculated attributes. They hold no stored value of their own;
        /// CalculateAttribute builds them from DATE_1/DATE_2 and from SchetSluchDss.
        /// </summary>
        public const string aDateSpan = "DateSpan";
        public const string aDS2asString = "DS2asString";
        public const string aDS3asString = "DS3asString";

        /// <summary>
        /// Pseudo pointer that CalculateAttribute resolves to the first element of SchetSluchSums,
        /// or to null when that collection is empty.
        /// </summary>
        public const string pSchetSluchSum = "SchetSluchSum";

        #endregion

        #region Attribute Descriptions
        /// <summary>
        /// Human-readable description of the entity, kept as the Russian text it is stored in.
        /// </summary>
        public const string ObjectDescription = "Базовые сведения о случае";

        /// <summary>
        /// Path steps for the plain attributes, each wrapping the same-named a... constant.
        /// GetAttribute(siaIDCASE) and similar calls pass these instead of raw strings.
        /// </summary>
        public static readonly GEst.Expression.StepString
            siaSchetSluchID = new(aSchetSluchID),
            siaIDCASE = new(aIDCASE),
            siaNHISTORY = new(aNHISTORY),
            siaDATE_1 = new(aDATE_1),
            siaDATE_2 = new(aDATE_2),
            siaDS0 = new(aDS0),
            siaDS1 = new(aDS1),
            siaDS2 = new(aDS2),
            siaCODE_MES1 = new(aCODE_MES1),
            siaCODE_MES2 = new(aCODE_MES2),
            siaED_COL = new(aED_COL),
            siaTARIF = new(aTARIF),
            siaSUMV = new(aSUMV),
            siaSUMP = new(aSUMP),
            siaSANK_MEK = new(aSANK_MEK),
            siaSANK_MEE = new(aSANK_MEE),
            siaSANK_EKMP = new(aSANK_EKMP),
            siaCOMENTSL = new(aCOMENTSL),
            siaLPU = new(aLPU),
            siaOurPrice = new(aOurPrice),
            siaVNOV_M = new(aVNOV_M),
            siaSANK_IT = new(aSANK_IT),
            siaREAB = new(aREAB),
            siaSL_ID = new(aSL_ID),
            siaKD = new(aKD),
            siaVERS_SPEC = new(aVERS_SPEC),
            siaTAL_D = new(aTAL_D),
            siaDS_ONK = new(aDS_ONK),
            siaSANK_MEK_POVT = new(aSANK_MEK_POVT),
            siaIsToExpertise = new(aIsToExpertise),
            siaHoldDate = new(aHoldDate),
            siaOurTarifComment = new(aOurTarifComment),
            siaWEI = new(aWEI),
            siaPROFIL_M = new(aPROFIL_M),
            siaLPU_1 = new(aLPU_1),
            siaTariffCoefficientType = new(aTariffCoefficientType);

        /// <summary>
        /// Path steps for the choice fields.
        /// </summary>
        public static readonly GEst.Expression.StepString
            sichDET = new(chDET),
            sichOPLATA = new(chOPLATA),
            sichEXTR = new(chEXTR),
            sichCorrected = new(chCorrected),
            sichDN = new(chDN);

        /// <summary>
        /// Path steps for the pointer fields. They can be chained with steps of the referenced
        /// entity, for example sipSchetZap followed by SCHET_ZAP.sipSchet and SCHET.sichStatus.
        /// </summary>
        public static readonly GEst.Expression.StepString
            sipUSL_OK = new(pUSL_OK),
            sipVIDPOM = new(pVIDPOM),
            sipPROFIL = new(pPROFIL),
            sipRSLT = new(pRSLT),
            sipISHOD = new(pISHOD),
            sipPRVS = new(pPRVS),
            sipIDSP = new(pIDSP),
            sipSchetZap = new(pSchetZap),
            sipSchetSluchMain = new(pSchetSluchMain),
            sipMes = new(pMes),
            sipMkb = new(pMkb),
            sipPRVS2 = new(pPRVS2),
            sipFOR_POM = new(pFOR_POM),
            sipVID_HMP = new(pVID_HMP),
            sipMETOD_HMP = new(pMETOD_HMP),
            sipV019VmpMethodPrev = new(pV019VmpMethodPrev),
            sipV018VmpTypePrev = new(pV018VmpTypePrev),
            sipPeople = new(pPeople),
            sipP_CEL = new(pP_CEL),
            sipPRVS3 = new(pPRVS3),
            sipSchetSluchAccomplished = new(pSchetSluchAccomplished),
            sipPROFIL_K = new(pPROFIL_K),
            sipC_ZAB = new(pC_ZAB),
            sipMtrSchetLpu = new(pMtrSchetLpu),
            sipV022Modpac = new(pV022Modpac),
            sipSchetOplata = new(pSchetOplata),
            sipMOP = new(pMOP),
            sipF033Spmo = new(pF033Spmo);

        /// <summary>
        /// Path steps for the link fields. silSchetActItem is added to the required paths in most
        /// contexts.
        /// </summary>
        public static readonly GEst.Expression.StepString
            silSchetActItem = new(lSchetActItem),
            silSchetSluchCorrect = new(lSchetSluchCorrect),
            silRfSluch = new(lRfSluch),
            silSchetSluchPay = new(lSchetSluchPay),
            silKsgKpg = new(lKsgKpg),
            silSchetSluchOnk= new(lSchetSluchOnk);

        /// <summary>
        /// Path steps for the child collections. They are used as the first step when a required
        /// path goes into a collection's items.
        /// </summary>
        public static readonly GEst.Expression.StepString
            sicSchetUsls = new(cSchetUsls),
            sicSchetSluchs = new(cSchetSluchs),
            sicSchetSluchSums = new(cSchetSluchSums),
            sicRefreasons = new(cRefreasons),
            sicSchetSluchDss = new(cSchetSluchDss),
            sicSchetSluchSanks = new(cSchetSluchSanks),
            sicSchetSluchSumvparts = new(cSchetSluchSumvparts),
            sicSmoBankSchetSluchs = new(cSmoBankSchetSluchs),
            sicSchetItemLinks = new(cSchetItemLinks),
            sicSchetSluchNazs = new(cSchetSluchNazs),
            sicTariffKoefDatas = new(cTariffKoefDatas),
            sicSchetSluchConss = new(cSchetSluchConss),
            sicMedicalErrors = new(cMedicalErrors),
            sicSchetUslNaprs = new(cSchetUslNaprs),
            sicMedicalRequestSubitems = new(cMedicalRequestSubitems),
            sicMedicalExpertiseErrors = new(cMedicalExpertiseErrors),
            sicOncologySluchs = new(cOncologySluchs),
            sicSchetSluchLekPrs = new(cSchetSluchLekPrs),
            sicKsgCalcs = new(cKsgCalcs),
            sicSchetItemFakts = new(cSchetItemFakts),
            sicPaymentsSluchs = new(cPaymentsSluchs);

        //Calculated
        public static readonly GEst.Expression.StepString
            siaDateSpan = new(aDateSpan),
            siaDS2asString = new(aDS2asString),
            siaDS3asString = new(aDS3asString);

        //Pseudo
        public static readonly GEst.Expression.StepString
            sipSchetSluchSum = new(pSchetSluchSum);

        #endregion

        #region Constructors
        /// <summary>
        /// Cache for the PaymentsSluchs calculation. It is set on the first calculation and
        /// afterwards serves as the source its items are copied from, so it lives as long as this
        /// instance.
        /// </summary>
        private GEst.Common.Collections.ChildList icPaymentsSluchsList = null;
        /// <summary>
        /// Creates an instance bound to the entity name held in _Entity.
        /// </summary>
        public SCHET_SLUCH()
            : base(_Entity)
        {
        }

        /// <summary>
        /// Lets a caller supply a different data name. KernelGetObject() uses it to rebuild an
        /// instance with the current DataName.
        /// </summary>
        protected SCHET_SLUCH(string DataName)
            : base(DataName)
        {
        }

        /// <summary>
        /// Creates an instance for a given description, apartment and primary key.
        /// KernelGetObject(od, apartment, pkValue) relies on it.
        /// </summary>
        protected SCHET_SLUCH(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue)
            : base(od, apartment, pkValue)
        {
        }

        /// <summary>
        /// Serialization constructor that pairs with the [Serializable] attribute. It passes the
        /// stored state to the base class.
        /// </summary>
        protected SCHET_SLUCH(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// Factory override the base class calls to create an object for a known key. It makes sure
        /// the created object is a SCHET_SLUCH and not a bare base object.
        /// </summary>
        protected override GEst.Common.BaseObject KernelGetObject(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue)
        {
            return new SCHET_SLUCH(od, apartment, pkValue);
        }

        /// <summary>
        /// Factory override that builds an empty SCHET_SLUCH carrying over this instance's DataName
        /// instead of the default _Entity.
        /// </summary>
        protected override GEst.Common.BaseObject KernelGetObject()
        {
            return new SCHET_SLUCH(base.DataName);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Per-instance lock. Each call to CalculateAttribute runs under it, so calculations on one
        /// object do not overlap, while different objects do not block each other.
        /// </summary>
        private object lockobject = new object();

        #region Attribute Properties

        /// <summary>
        /// Attribute properties return the field object itself, not its value. Callers read .Value
        /// or .IsNull on it, as CalculateAttribute does with DATE_1 and DATE_2.
        /// </summary>
        public GEst.Common.Fields.GuidField SchetSluchID
        {
            get { return (GEst.Common.Fields.GuidField)Fields[aSchetSluchID]; }
        }

        public GEst.Common.Fields.StringField NHISTORY
        {
            get { return (GEst.Common.Fields.StringField)Fields[aNHISTORY]; }
        }

        /// <summary>
        /// Start of the period. CalculateAttribute subtracts it from DATE_2 to get DateSpan.
        /// </summary>
        public GEst.Common.Fields.DateTimeField DATE_1
        {
            get { return (GEst.Common.Fields.DateTimeField)Fields[aDATE_1]; }
        }

        /// <summary>
        /// End of the period used for DateSpan. When either date is null, DateSpan is 0.
        /// </summary>
        public GEst.Common.Fields.DateTimeField DATE_2
        {
            get { return (GEst.Common.Fields.DateTimeField)Fields[aDATE_2]; }
        }

        public GEst.Common.Fields.StringField DS0
        {
            get { return (GEst.Common.Fields.StringField)Fields[aDS0]; }
        }

        public GEst.Common.Fields.StringField DS1
        {
            get { return (GEst.Common.Fields.StringField)Fields[aDS1]; }
        }

        public GEst.Common.Fields.StringField DS2
        {
            get { return (GEst.Common.Fields.StringField)Fields[aDS2]; }
        }

        public GEst.Common.Fields.StringField CODE_MES1
        {
            get { return (GEst.Common.Fields.StringField)Fields[aCODE_MES1]; }
        }

        public GEst.Common.Fields.StringField CODE_MES2
        {
            get { return (GEst.Common.Fields.StringField)Fields[aCODE_MES2]; }
        }

        public GEst.Common.Fields.DecimalField ED_COL
        {
            get { return (GEst.Common.Fields.DecimalField)Fields[aED_COL]; }
        }

        public GEst.Common.Fields.DecimalField TARIF
        {
            get { return (GEst.Common.Fields.DecimalField)Fields[aTARIF]; }
        }

        public GEst.Common.Fields.DecimalField SUMV
        {
            get { return (GEst.Common.Fields.DecimalField)Fields[aSUMV]; }
        }

        public GEst.Common.Fields.DecimalField SUMP
        {
            get { return (GEst.Common.Fields.DecimalField)Fields[aSUMP]; }
        }

        public GEst.Common.Fields.DecimalField SANK_MEK
        {
            get { return (GEst.Common.Fields.DecimalField)Fields[aSANK_MEK]; }
        }

        public GEst.Common.Fields.DecimalField SANK_MEE
        {
            get { return (GEst.Common.Fields.DecimalField)Fields[aSANK_MEE]; }
        }

        public GEst.Common.Fields.DecimalField SANK_EKMP
        {
            get { return (GEst.Common.Fields.DecimalField)Fields[aSANK_EKMP]; }
        }

        public GEst.Common.Fields.StringField COMENTSL
        {
            get { return (GEst.Common.Fields.StringField)Fields[aCOMENTSL]; }
        }

        public GEst.Common.Fields.DecimalField OurPrice
        {
            get { return (GEst.Common.Fields.DecimalField)Fields[aOurPrice]; }
        }

        public GEst.Common.Fields.DecimalField SANK_IT
        {
            get { return (GEst.Common.Fields.DecimalField)Fields[aSANK_IT]; }
        }

        public GEst.Common.Fields.IntField REAB
        {
            get { return (GEst.Common.Fields.IntField)Fields[aREAB]; }
        }

        public GEst.Common.Fields.StringField SL_ID
        {
            get { return (GEst.Common.Fields.StringField)Fields[aSL_ID]; }
        }

        public GEst.Common.Fields.IntField KD
        {
            get { return (GEst.Common.Fields.IntField)Fields[aKD]; }
        }

        public GEst.Common.Fields.StringField VERS_SPEC
        {
            get { return (GEst.Common.Fields.StringField)Fields[aVERS_SPEC]; }
        }

        public GEst.Common.Fields.DateTimeField TAL_D
        {
            get { return (GEst.Common.Fields.DateTimeField)Fields[aTAL_D]; }
        }

        public GEst.Common.Fields.IntField DS_ONK
        {
            get { return (GEst.Common.Fields.IntField)Fields[aDS_ONK]; }
        }

        public GEst.Common.Fields.DecimalField SANK_MEK_POVT
        {
            get { return (GEst.Common.Fields.DecimalField)Fields[aSANK_MEK_POVT]; }
        }

        /// <summary>
        /// Initialize sets this to false on new instances.
        /// </summary>
        public GEst.Common.Fields.BoolField IsToExpertise
        {
            get { return (GEst.Common.Fields.BoolField)Fields[aIsToExpertise]; }
        }

        public GEst.Common.Fields.DateTimeField HoldDate
        {
            get { return (GEst.Common.Fields.DateTimeField)Fields[aHoldDate]; }
        }

        public GEst.Common.Fields.StringField OurTarifComment
        {
            get { return (GEst.Common.Fields.StringField)Fields[aOurTarifComment]; }
        }

        public GEst.Common.Fields.DecimalField WEI
        {
            get { return (GEst.Common.Fields.DecimalField)Fields[aWEI]; }
        }

        public GEst.Common.Fields.IntField PROFIL_M
        {
            get { return (GEst.Common.Fields.IntField)Fields[aPROFIL_M]; }
        }

        public GEst.Common.Fields.StringField LPU_1
        {
            get { return (GEst.Common.Fields.StringField)Fields[aLPU_1]; }
        }

        public GEst.Common.Fields.StringField TariffCoefficientType
        {
            get { return (GEst.Common.Fields.StringField)Fields[aTariffCoefficientType]; }
        }

        #endregion

        #region Binary Properties

        /// <summary>
        /// Choice field whose codes are listed in _DET. The property returns the field, so callers
        /// set Value to one of those constants.
        /// </summary>
        public GEst.Common.Fields.ChoiceField DET
        {
            get { return (GEst.Common.Fields.ChoiceField)Fields[chDET]; }
        }

        public GEst.Common.Fields.ChoiceField OPLATA
        {
            get { return (GEst.Common.Fields.ChoiceField)Fields[chOPLATA]; }
        }

        public GEst.Common.Fields.ChoiceField EXTR
        {
            get { return (GEst.Common.Fields.ChoiceField)Fields[chEXTR]; }
        }

        /// <summary>
        /// Initialize sets this to 0, which is _Corrected._0.
        /// </summary>
        public GEst.Common.Fields.ChoiceField Corrected
        {
            get { return (GEst.Common.Fields.ChoiceField)Fields[chCorrected]; }
        }

        public GEst.Common.Fields.ChoiceField DN
        {
            get { return (GEst.Common.Fields.ChoiceField)Fields[chDN]; }
        }
        #endregion

        #region Pointer Properties

        /// <summary>
        /// Pointer properties return the referenced object by casting Fields[...].Value, and assign
        /// through the same field. A null reference stays null, but a value of another type makes
        /// the getter throw InvalidCastException.
        /// </summary>
        public V002_PROFILE PROFIL
        {
            get { return (V002_PROFILE)Fields[pPROFIL].Value; }
            set { Fields[pPROFIL].Value = value; }
        }

        public V004_SPECIALITY PRVS
        {
            get { return (V004_SPECIALITY)Fields[pPRVS].Value; }
            set { Fields[pPRVS].Value = value; }
        }

        public SCHET_ZAP SchetZap
        {
            get { return (SCHET_ZAP)Fields[pSchetZap].Value; }
            set { Fields[pSchetZap].Value = value; }
        }

        /// <summary>
        /// Reference to another SCHET_SLUCH acting as the main case. It is loaded in command
        /// validation contexts.
        /// </summary>
        public SCHET_SLUCH SchetSluchMain
        {
            get { return (SCHET_SLUCH)Fields[pSchetSluchMain].Value; }
            set { Fields[pSchetSluchMain].Value = value; }
        }

        public V015_MEDSPEC PRVS2
        {
            get { return (V015_MEDSPEC)Fields[pPRVS2].Value; }
            set { Fields[pPRVS2].Value = value; }
        }

        public V018_VMP_TYPE VID_HMP
        {
            get { return (V018_VMP_TYPE)Fields[pVID_HMP].Value; }
            set { Fields[pVID_HMP].Value = value; }
        }

        public V019_VMP_METHOD METOD_HMP
        {
            get { return (V019_VMP_METHOD)Fields[pMETOD_HMP].Value; }
            set { Fields[pMETOD_HMP].Value = value; }
        }

        public PEOPLE People
        {
            get { return (PEOPLE)Fields[pPeople].Value; }
            set { Fields[pPeople].Value = value; }
        }

        public V025_KPC P_CEL
        {
            get { return (V025_KPC)Fields[pP_CEL].Value; }
            set { Fields[pP_CEL].Value = value; }
        }

        public V021_MED_SPEC PRVS3
        {
            get { return (V021_MED_SPEC)Fields[pPRVS3].Value; }
            set { Fields[pPRVS3].Value = value; }
        }

        /// <summary>
        /// Most derived data hangs off this record: the USL_OK…FOR_POM properties, act items,
        /// medical expertise items and payments. Code that reads it first checks it for null,
        /// except the PaymentsSluchs calculation.
        /// </summary>
        public SCHET_SLUCH_ACCOMPLISHED SchetSluchAccomplished
        {
            get { return (SCHET_SLUCH_ACCOMPLISHED)Fields[pSchetSluchAccomplished].Value; }
            set { Fields[pSchetSluchAccomplished].Value = value; }
        }

        public V020_BED_PROFILE PROFIL_K
        {
            get { return (V020_BED_PROFILE)Fields[pPROFIL_K].Value; }
            set { Fields[pPROFIL_K].Value = value; }
        }

        public V027_C_ZAB C_ZAB
        {
            get { return (V027_C_ZAB)Fields[pC_ZAB].Value; }
            set { Fields[pC_ZAB].Value = value; }
        }

        public MTR_SCHET_LPU MtrSchetLpu
        {
            get { return (MTR_SCHET_LPU)Fields[pMtrSchetLpu].Value; }
            set { Fields[pMtrSchetLpu].Value = value; }
        }

        public V022_MODPAC V022Modpac
        {
            get { return (V022_MODPAC)Fields[pV022Modpac].Value; }
            set { Fields[pV022Modpac].Value = value; }
        }

        public SCHET_OPLATA SchetOplata
        {
            get { return (SCHET_OPLATA)Fields[pSchetOplata].Value; }
            set { Fields[pSchetOplata].Value = value; }
        }

        public V040_APPL_PLACE MOP
        {
            get { return (V040_APPL_PLACE)Fields[pMOP].Value; }
            set { Fields[pMOP].Value = value; }
        }

        public F033_SPMO F033Spmo
        {
            get { return (F033_SPMO)Fields[pF033Spmo].Value; }
            set { Fields[pF033Spmo].Value = value; }
        }

        #endregion

        #region Link Properties

        /// <summary>
        /// Link properties use the same cast-and-assign pattern as pointers. GetStyle reads
        /// IsAddToAct on this item for the non-MTR COLOR_TYPE colour.
        /// </summary>
        public SCHET_ACT_ITEM SchetActItem
        {
            get { return (SCHET_ACT_ITEM)Fields[lSchetActItem].Value; }
            set { Fields[lSchetActItem].Value = value; }
        }

        /// <summary>
        /// Another SCHET_SLUCH linked as the correcting case.
        /// </summary>
        public SCHET_SLUCH SchetSluchCorrect
        {
            get { return (SCHET_SLUCH)Fields[lSchetSluchCorrect].Value; }
            set { Fields[lSchetSluchCorrect].Value = value; }
        }

        public RF_SLUCH RfSluch
        {
            get { return (RF_SLUCH)Fields[lRfSluch].Value; }
            set { Fields[lRfSluch].Value = value; }
        }

        public SCHET_SLUCH_PAY SchetSluchPay
        {
            get { return (SCHET_SLUCH_PAY)Fields[lSchetSluchPay].Value; }
            set { Fields[lSchetSluchPay].Value = value; }
        }

        public KSG KsgKpg
        {
            get { return (KSG)Fields[lKsgKpg].Value; }
            set { Fields[lKsgKpg].Value = value; }
        }

        public SCHET_SLUCH_ONK SchetSluchOnk
        {
            get { return (SCHET_SLUCH_ONK)Fields[lSchetSluchOnk].Value; }
            set { Fields[lSchetSluchOnk].Value = value; }
        }

        #endregion

        #region Child Properties

        /// <summary>
        /// Child properties return the ChildList held in the field, which callers enumerate and
        /// count directly.
        /// </summary>
        public GEst.Common.Collections.ChildList SchetUsls
        {
            get { return (GEst.Common.Collections.ChildList)Fields[cSchetUsls]; }
        }

        public GEst.Common.Collections.ChildList SchetSluchs
        {
            get { return (GEst.Common.Collections.ChildList)Fields[cSchetSluchs]; }
        }

        /// <summary>
        /// Only element 0 of this collection is exposed, through the SchetSluchSum pseudo pointer.
        /// </summary>
        public GEst.Common.Collections.ChildList SchetSluchSums
        {
            get { return (GEst.Common.Collections.ChildList)Fields[cSchetSluchSums]; }
        }

        /// <summary>
        /// For non-MTR instances, any entry here makes COLOR_TYPE return "RED" before other checks
        /// are made.
        /// </summary>
        public GEst.Common.Collections.ChildList Refreasons
        {
            get { return (GEst.Common.Collections.ChildList)Fields[cRefreasons]; }
        }

        /// <summary>
        /// Diagnosis entries. The calculated DS2asString and DS3asString are built from MKB values
        /// of entries with MKBType 0 and 1.
        /// </summary>
        public GEst.Common.Collections.ChildList SchetSluchDss
        {
            get { return (GEst.Common.Collections.ChildList)Fields[cSchetSluchDss]; }
        }

        public GEst.Common.Collections.ChildList SchetSluchSanks
        {
            get { return (GEst.Common.Collections.ChildList)Fields[cSchetSluchSanks]; }
        }

        public GEst.Common.Collections.ChildList SchetSluchSumvparts
        {
            get { return (GEst.Common.Collections.ChildList)Fields[cSchetSluchSumvparts]; }
        }

        public GEst.Common.Collections.ChildList SmoBankSchetSluchs
        {
            get { return (GEst.Common.Collections.ChildList)Fields[cSmoBankSchetSluchs]; }
        }

        public GEst.Common.Collections.ChildList SchetItemLinks
        {
            get { return (GEst.Common.Collections.ChildList)Fields[cSchetItemLinks]; }
        }

        public GEst.Common.Collections.ChildList SchetSluchNazs
        {
            get { return (GEst.Common.Collections.ChildList)Fields[cSchetSluchNazs]; }
        }

        public GEst.Common.Collections.ChildList TariffKoefDatas
        {
            get { return (GEst.Common.Collections.ChildList)Fields[cTariffKoefDatas]; }
        }

        public GEst.Common.Collections.ChildList SchetSluchConss
        {
            get { return (GEst.Common.Collections.ChildList)Fields[cSchetSluchConss]; }
        }

        public GEst.Common.Collections.ChildList MedicalErrors
        {
            get { return (GEst.Common.Collections.ChildList)Fields[cMedicalErrors]; }
        }

        public GEst.Common.Collections.ChildList SchetUslNaprs
        {
            get { return (GEst.Common.Collections.ChildList)Fields[cSchetUslNaprs]; }
        }

        public GEst.Common.Collections.ChildList MedicalRequestSubitems
        {
            get { return (GEst.Common.Collections.ChildList)Fields[cMedicalRequestSubitems]; }
        }

        /// <summary>
        /// Under COLOR_TYPE2, an entry pointing back to this case with IsTaking true yields "BLUE".
        /// </summary>
        public GEst.Common.Collections.ChildList MedicalExpertiseErrors
        {
            get { return (GEst.Common.Collections.ChildList)Fields[cMedicalExpertiseErrors]; }
        }

        public GEst.Common.Collections.ChildList OncologySluchs
        {
            get { return (GEst.Common.Collections.ChildList)Fields[cOncologySluchs]; }
        }

        public GEst.Common.Collections.ChildList SchetSluchLekPrs
        {
            get { return (GEst.Common.Collections.ChildList)Fields[cSchetSluchLekPrs]; }
        }

        public GEst.Common.Collections.ChildList KsgCalcs
        {
            get { return (GEst.Common.Collections.ChildList)Fields[cKsgCalcs]; }
        }

        public GEst.Common.Collections.ChildList SchetItemFakts
        {
            get { return (GEst.Common.Collections.ChildList)Fields[cSchetItemFakts]; }
        }

        #endregion

        #region Entity
        /// <summary>
        /// Entity name passed to the base class by the default constructor and used by both
        /// GetInstance overloads.
        /// </summary>
        public const string _Entity = "IES.SCHET_SLUCH";
        public const string EntityName = _Entity;

        /// <summary>
        /// Obtains a new or empty instance. Without an apartment it goes through the static
        /// BaseObject factory; with one it asks that apartment. Because of C# overload resolution,
        /// a bool argument selects this overload and any other value selects the primary-key
        /// overload.
        /// </summary>
        public static SCHET_SLUCH GetInstance(bool isNew = true, GEst.Common.Apartment apartment = null)
        {
            if (apartment == null)
                return (SCHET_SLUCH)GEst.Common.BaseObject.GetInstance(_Entity, isNew);
            else
                return (SCHET_SLUCH)apartment.GetInstance(_Entity, isNew);
        }

        /// <summary>
        /// Loads the instance for a primary key, from the given apartment or through the static
        /// BaseObject factory when none is given.
        /// </summary>
        public static SCHET_SLUCH GetInstance(object primaryKey, GEst.Common.Apartment apartment = null)
        {
            if (apartment == null)
                return (SCHET_SLUCH)GEst.Common.BaseObject.GetInstance(_Entity, primaryKey);
            else
                return (SCHET_SLUCH)apartment.GetInstance(_Entity, primaryKey);
        }

        #endregion



        /// <summary>
        /// Builds the list of attribute paths that must be available for a context, on top of what
        /// the base class requires. The paths match the ones GetStyle and command validation then
        /// read, so a new read in GetStyle needs a matching path here.
        /// </summary>
        public override GEst.Expression.PathsCollection GetRequiredAttributes(GEst.RequiredAttributeContext context)
        {
            var result = base.GetRequiredAttributes(context);

            // Every context except a ValidationContext asks for SchetActItem.IsAddToAct, which
            // GetStyle reads for non-MTR COLOR_TYPE.
            if (context is not GEst.ValidationContext)
                result.Add(new(silSchetActItem, SCHET_ACT_ITEM.siaIsAddToAct));

            if (context is GEst.StyleContext)
            {
                // COLOR_TYPE2 loads the expertise errors with their case and IsTaking flag, and
                // each expertise item's expertise invoice, which are exactly what GetStyle
                // compares.
                if (((GEst.StyleContext)context).StyleType == "COLOR_TYPE2")
                {
                    result.Add(new(sicMedicalExpertiseErrors, MEDICAL_EXPERTISE_ERROR.sipSchetSluch));
                    result.Add(new(sicMedicalExpertiseErrors, MEDICAL_EXPERTISE_ERROR.siaIsTaking));
                    result.Add(new(sipSchetSluchAccomplished,
                        SCHET_SLUCH_ACCOMPLISHED.sicMedicalExpertiseItems, MEDICAL_EXPERTISE_ITEM.sipMedicalExpertiseSchet));
                }
                else
                {
                    // Every other style type loads the data of the COLOR_TYPE branch: refusal
                    // reasons, outer act items, and act items with IsAddToAct.
                    result.Add(new(sicRefreasons));
                    result.Add(new(sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicOuterActItems));
                    result.Add(new(sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicSchetActItems, SCHET_ACT_ITEM.siaIsAddToAct));
                }
            }
            else if (context is GEst.CommandValidationContext)
            {
                // Command validation needs the main case and the status of the invoice reached
                // through SchetZap → Schet.
                result.Add(new(sipSchetSluchMain));
                result.Add(new(sipSchetZap, SCHET_ZAP.sipSchet, SCHET.sichStatus));
            }

            return result;
        }

        /// <summary>
        /// Returns a colour name for a style type. COLOR_TYPE never falls through to the base
        /// class: it returns "RED", "GREEN" or null. COLOR_TYPE2 returns "RED" or "BLUE" when a
        /// rule matches and defers to the base otherwise. All other style types go straight to the
        /// base.
        /// </summary>
        public override string GetStyle(string styleType, string context)
        {
            if (styleType == "COLOR_TYPE")
            {
                // MTR instances are judged only by the act items of SchetSluchAccomplished;
                // refusal reasons and the own SchetActItem are not looked at.
                if (this is MTR_SCHET_SLUCH)
                {
                    // Outer act items are checked first, so they force "RED" even when the plain
                    // act items would give "GREEN".
                    if (SchetSluchAccomplished != null && SchetSluchAccomplished.OuterActItems.Count > 0)
                        return "RED";
                    if (SchetSluchAccomplished != null && SchetSluchAccomplished.SchetActItems.Count > 0)
                        return Utils.HavingActItemError(SchetSluchAccomplished) ? "RED" : "GREEN";
                }
                else
                {
                    // Checks go in priority order. Example: a case with one refusal reason and a
                    // SchetActItem whose IsAddToAct is false returns "RED", because the refusal
                    // reason is checked first.
                    if (Refreasons.Count > 0)
                        return "RED";
                    if (SchetActItem != null)
                        return SchetActItem.IsAddToAct.Value ? "RED" : "GREEN";
                    if (SchetSluchAccomplished != null && SchetSluchAccomplished.SchetActItems.Count > 0)
                        return Utils.HavingActItemError(SchetSluchAccomplished) ? "RED" : "GREEN";
                }
                // Reached when no rule matched, for instance when SchetSluchAccomplished is null
                // and nothing else is set. The result is then null, not the base style.
                return null;
            }
            else if (styleType == "COLOR_TYPE2")
            {
                // Only cases with at least one medical expertise item are coloured here; the rest
                // go to base.GetStyle.
                if (SchetSluchAccomplished != null && SchetSluchAccomplished.MedicalExpertiseItems.Count > 0)
                {
                    // The Hashtable is used as a set of distinct expertise invoice IDs. Example:
                    // items whose invoices have IDs X, X, Y return "RED" at the third item, when
                    // the count reaches 2. Items without an invoice are skipped and never count.
                    var ekSchets = new System.Collections.Hashtable();
                    foreach (MEDICAL_EXPERTISE_ITEM mei in SchetSluchAccomplished.MedicalExpertiseItems)
                    {
                        if (mei.MedicalExpertiseSchet == null)
                            continue;

                        ekSchets[mei.MedicalExpertiseSchet.MedicalExpertiseSchetID.Value] = true;

                        if (ekSchets.Count > 1)
                            return "RED";
                    }

                    // Reached only when all items share at most one invoice. The first matching
                    // error gives "BLUE"; with none, control falls to base.GetStyle.
                    foreach (MEDICAL_EXPERTISE_ERROR error in MedicalExpertiseErrors)
                    {
                        if (error.SchetSluch != null && error.SchetSluch.Equals(this) && error.IsTaking.Value.Equals(true))
                        {
                            return "BLUE";
                        }
                    }
                }
            }
            return base.GetStyle(styleType, context);
        }

        /// <summary>
        /// Supplies values for members that are calculated rather than stored, chosen by the
        /// field's description name. Names not handled here go to the base class. The whole switch
        /// runs under lockobject.
        /// </summary>
        protected override void CalculateAttribute(GEst.Common.IObjectField of, GEst.Expression.StepString step)
        {
            lock (lockobject)
            {
                switch (of.Description.Name)
                {
                    // The pseudo pointer is the first SchetSluchSums element, or a null field when
                    // the collection is empty.
                    case pSchetSluchSum:
                        if (SchetSluchSums.Count > 0)
                            of.Value = SchetSluchSums[0];
                        else
                            of.IsNull = true;
                        break;
                    // DateSpan is the whole-day difference from DATE_1 to DATE_2. TimeSpan.Days
                    // drops the remaining hours, so nine days and 23 hours gives 9. It is negative
                    // when DATE_2 precedes DATE_1, and 0 when either date is null.
                    case aDateSpan:
                        if (!DATE_2.IsNull && !DATE_1.IsNull)
                        {
                            var span = DATE_2.Value - DATE_1.Value;
                            of.Value = span.Days;
                        }
                        else of.Value = 0;
                        break;
                    // Joins the MKB values of entries with MKBType 0 in collection order,
                    // separated by "; ". Example: entries (0,X), (1,Y), (0,Z) give "X; Z". With no
                    // matching entries the result is an empty string, not null.
                    case aDS2asString:
                        var ds2 = string.Empty;
                        foreach (SCHET_SLUCH_DS dsm in SchetSluchDss)
                        {
                            if (dsm.MKBType.Value == 0) ds2 = $"{ds2}{(ds2 == string.Empty ? string.Empty : "; ")}{dsm.MKB.Value}";
                        }
                        of.Value = ds2;
                        break;
                    // Same joining rule as DS2asString, but for entries with MKBType 1. With the
                    // example above the result is "Y".
                    case aDS3asString:
                        var ds3 = string.Empty;
                        foreach (SCHET_SLUCH_DS dsm in SchetSluchDss)
                        {
                            if (dsm.MKBType.Value == 1) ds3 = $"{ds3}{(ds3 == string.Empty ? string.Empty : "; ")}{dsm.MKB.Value}";
                        }
                        of.Value = ds3;
                        break;
                    // On the first calculation, keeps the field's list object in
                    // icPaymentsSluchsList and adds every PAYMENTS_SLUCH of SchetSluchAccomplished
                    // to its underlying list, so SchetSluchAccomplished must be set at that point.
                    // Later calculations do not read SchetSluchAccomplished again: they copy the
                    // cached items into the new field value.
                    case cPaymentsSluchs:
                        if (this.icPaymentsSluchsList == null)
                        {
                            this.icPaymentsSluchsList = (GEst.Common.Collections.ChildList)of.Value;
                            var r = icPaymentsSluchsList.GetRealList();
                            foreach (PAYMENTS_SLUCH ps in this.SchetSluchAccomplished.PaymentsSluchs)
                                r.Add(ps);
                        }
                        else
                        {
                            var sourceList = ((GEst.Common.Collections.ChildList)of.Value).GetRealList();
                            foreach (GEst.Common.BaseObject o in this.icPaymentsSluchsList)
                                sourceList.Add(o);
                        }
                        break;
                    // Every other name, including ordinary stored attributes, is left to the base
                    // class.
                    default:
                        base.CalculateAttribute(of, step);
                        break;
                }
            }
        }

        /// <summary>
        /// Runs the base initialization first, then sets the starting values of Corrected and
        /// IsToExpertise.
        /// </summary>
        protected override void Initialize()
        {
            base.Initialize();
            Corrected.Value = 0;
            IsToExpertise.Value = false;
        }

        /// <summary>
        /// Plain property that is not stored in Fields, so GetAttribute paths and
        /// required-attribute lists cannot reach it.
        /// </summary>
        public INSURED_POLICY InsuredPolicyMTR { get; set; }

        #region Calculated Properties

        /// <summary>
        /// Read through GetAttribute instead of a typed field, so the result is a nullable int.
        /// </summary>
        public int? IDCASE
        {
            get { return (int?)GetAttribute(siaIDCASE); }
        }

        /// <summary>
        /// Read as text through GetAttributeAsString rather than through a field object.
        /// </summary>
        public string LPU
        {
            get { return GetAttributeAsString(siaLPU); }
        }

        public int? VNOV_M
        {
            get { return (int?)GetAttribute(siaVNOV_M); }
        }

        /// <summary>
        /// The USL_OK…FOR_POM properties have no setters and read through the two-step path
        /// SchetSluchAccomplished → attribute, so the value belongs to that related record.
        /// </summary>
        public V006_MEDICAL_TERMS USL_OK
        {
            get { return (V006_MEDICAL_TERMS)GetAttribute(new(sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sipUSL_OK)); }
        }

        public V008_MEDICAL_TYPE VIDPOM
        {
            get { return (V008_MEDICAL_TYPE)GetAttribute(new(sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sipVIDPOM)); }
        }

        public V009_RESULT RSLT
        {
            get { return (V009_RESULT)GetAttribute(new(sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sipRSLT)); }
        }

        public V012_OUTCOME ISHOD
        {
            get { return (V012_OUTCOME)GetAttribute(new(sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sipISHOD)); }
        }

        public V010_PAY IDSP
        {
            get { return (V010_PAY)GetAttribute(new(sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sipIDSP)); }
        }

        public V014_MEDICAL_FORM FOR_POM
        {
            get { return (V014_MEDICAL_FORM)GetAttribute(new(sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sipFOR_POM)); }
        }

        #endregion

        #region Choice lists
        /// <summary>
        /// Codes the DET choice field accepts. Each constant name is its numeric code with a
        /// leading underscore.
        /// </summary>
        public static class _DET
        {
            public const int
                _0 = 0,
                _1 = 1;
        }

        /// <summary>
        /// OPLATA accepts the codes 0 to 3.
        /// </summary>
        public static class _OPLATA
        {
            public const int
                _0 = 0,
                _1 = 1,
                _2 = 2,
                _3 = 3;
        }

        /// <summary>
        /// EXTR has no 0 code, only 1 and 2.
        /// </summary>
        public static class _EXTR
        {
            public const int
                _1 = 1,
                _2 = 2;
        }

        /// <summary>
        /// Corrected codes. There is no 2, and Initialize starts new cases at _0.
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
        /// DN accepts only 1, 2, 4 and 6.
        /// </summary>
        public static class _DN
        {
            public const int
                _1 = 1,
                _2 = 2,
                _4 = 4,
                _6 = 6;
        }

        #endregion

        #endregion
    }
}
