/*
 * Defines a larger data entity on the same framework. It has scalar attributes of string, integer,
 * decimal, date-time, Guid and Boolean types, reference attributes whose Value is another entity
 * object (such as RAD_EXAM_REGR_ISK or USERS), and six child lists. Each attribute has a name
 * constant plus a StepString that wraps it, and each property resolves its field through the
 * inherited Fields collection by that name. Initialize gives a new object a generated document
 * number and three Boolean defaults. Styling works as a pair: GetRequiredAttributes names
 * Raasrochka_oplaty for the COLOR_TYPE style, and GetStyle reads that attribute to return BLUE.
 */
namespace IXRARIX.Entities
{
    using System;
    using GEst.Common;
    using GEst.Common.Collections;
    using GEst.Common.Fields;
    using GEst.Description;
    using GEst.Expression;
    using IXRARIX.Processes;
    
    
    /// <summary>
    /// The class declares no instance fields of its own, so all of its state lives in the inherited
    /// Fields collection.
    /// </summary>
    [Serializable()]
    public class REGRESSION_ACTION : IESDataObject
    {
        
        /// <summary>
        /// Hides the base member of the same name. Judging by the property types below, the
        /// a-prefixed constants name scalar attributes, the p-prefixed ones name fields whose Value
        /// is another entity, and the c-prefixed ones name child lists.
        /// </summary>
        public new const string aDOCNUMID = "DOCNUMID";
        
        /// <summary>
        /// The sia, sip and sic StepString values wrap the same names. GetRequiredAttributes adds
        /// siaRaasrochka_oplaty to a PathsCollection, so these values act as attribute paths.
        /// </summary>
        public new static readonly StepString siaDOCNUMID = new StepString(aDOCNUMID);
        
        public const string aNUM_DOC = "NUM_DOC";
        
        public static readonly StepString siaNUM_DOC = new StepString(aNUM_DOC);
        
        public const string aDATE_DOC = "DATE_DOC";
        
        public static readonly StepString siaDATE_DOC = new StepString(aDATE_DOC);
        
        public const string aDATE_DOC_Z = "DATE_DOC_Z";
        
        public static readonly StepString siaDATE_DOC_Z = new StepString(aDATE_DOC_Z);
        
        public const string aOTVETSTV = "OTVETSTV";
        
        public static readonly StepString siaOTVETSTV = new StepString(aOTVETSTV);
        
        public const string aDOLG_OTVETSTV = "DOLG_OTVETSTV";
        
        public static readonly StepString siaDOLG_OTVETSTV = new StepString(aDOLG_OTVETSTV);
        
        public const string aDATE_JUD = "DATE_JUD";
        
        public static readonly StepString siaDATE_JUD = new StepString(aDATE_JUD);
        
        public const string aTIME_JUD = "TIME_JUD";
        
        public static readonly StepString siaTIME_JUD = new StepString(aTIME_JUD);
        
        public const string aSUM_PAY = "SUM_PAY";
        
        public static readonly StepString siaSUM_PAY = new StepString(aSUM_PAY);
        
        public const string aSUM_LEG = "SUM_LEG";
        
        public static readonly StepString siaSUM_LEG = new StepString(aSUM_LEG);
        
        public const string aNAM_ACT = "NAM_ACT";
        
        public static readonly StepString siaNAM_ACT = new StepString(aNAM_ACT);
        
        public const string aDATE_ACT = "DATE_ACT";
        
        public static readonly StepString siaDATE_ACT = new StepString(aDATE_ACT);
        
        public const string aFIO_GIST = "FIO_GIST";
        
        public static readonly StepString siaFIO_GIST = new StepString(aFIO_GIST);
        
        public const string aREP_GIST = "REP_GIST";
        
        public static readonly StepString siaREP_GIST = new StepString(aREP_GIST);
        
        public const string aADDRES_GIST = "ADDRES_GIST";
        
        public static readonly StepString siaADDRES_GIST = new StepString(aADDRES_GIST);
        
        public const string aADDR_GIST = "ADDR_GIST";
        
        public static readonly StepString siaADDR_GIST = new StepString(aADDR_GIST);
        
        public const string aINN_GIST = "INN_GIST";
        
        public static readonly StepString siaINN_GIST = new StepString(aINN_GIST);
        
        public const string aOGRN_GIST = "OGRN_GIST";
        
        public static readonly StepString siaOGRN_GIST = new StepString(aOGRN_GIST);
        
        public const string aPHONE_GIST = "PHONE_GIST";
        
        public static readonly StepString siaPHONE_GIST = new StepString(aPHONE_GIST);
        
        public const string aFAX_GIST = "FAX_GIST";
        
        public static readonly StepString siaFAX_GIST = new StepString(aFAX_GIST);
        
        public const string aEMAIL_GIST = "EMAIL_GIST";
        
        public static readonly StepString siaEMAIL_GIST = new StepString(aEMAIL_GIST);
        
        public const string aCOMMENT_GIST = "COMMENT_GIST";
        
        public static readonly StepString siaCOMMENT_GIST = new StepString(aCOMMENT_GIST);
        
        public const string aIT_APP = "IT_APP";
        
        public static readonly StepString siaIT_APP = new StepString(aIT_APP);
        
        public const string aDATE_JUD_APP = "DATE_JUD_APP";
        
        public static readonly StepString siaDATE_JUD_APP = new StepString(aDATE_JUD_APP);
        
        public const string aRES_COMP = "RES_COMP";
        
        public static readonly StepString siaRES_COMP = new StepString(aRES_COMP);
        
        public const string aACTD_COMP = "ACTD_COMP";
        
        public static readonly StepString siaACTD_COMP = new StepString(aACTD_COMP);
        
        public const string aACTN_COMP = "ACTN_COMP";
        
        public static readonly StepString siaACTN_COMP = new StepString(aACTN_COMP);
        
        public const string aCOMMENT = "COMMENT";
        
        public static readonly StepString siaCOMMENT = new StepString(aCOMMENT);
        
        public const string aDATE_Z = "DATE_Z";
        
        public static readonly StepString siaDATE_Z = new StepString(aDATE_Z);
        
        public const string aIsArchive = "IsArchive";
        
        public static readonly StepString siaIsArchive = new StepString(aIsArchive);
        
        public const string aCommentOSD = "CommentOSD";
        
        public static readonly StepString siaCommentOSD = new StepString(aCommentOSD);
        
        public const string aCommentOBJ = "CommentOBJ";
        
        public static readonly StepString siaCommentOBJ = new StepString(aCommentOBJ);
        
        public const string aCommentISP = "CommentISP";
        
        public static readonly StepString siaCommentISP = new StepString(aCommentISP);
        
        public const string aCommentSUD = "CommentSUD";
        
        public static readonly StepString siaCommentSUD = new StepString(aCommentSUD);
        
        public const string aTIME_JUD_APP = "TIME_JUD_APP";
        
        public static readonly StepString siaTIME_JUD_APP = new StepString(aTIME_JUD_APP);
        
        public const string aNUMBER_DOC_reg = "NUMBER_DOC_reg";
        
        public static readonly StepString siaNUMBER_DOC_reg = new StepString(aNUMBER_DOC_reg);
        
        /// <summary>
        /// One of three Boolean attributes that Initialize sets to false, and the only attribute
        /// the two styling methods read.
        /// </summary>
        public const string aRaasrochka_oplaty = "Raasrochka_oplaty";
        
        public static readonly StepString siaRaasrochka_oplaty = new StepString(aRaasrochka_oplaty);
        
        public const string aUdovletv = "Udovletv";
        
        public static readonly StepString siaUdovletv = new StepString(aUdovletv);
        
        public const string aSNILS_Ist = "SNILS_Ist";
        
        public static readonly StepString siaSNILS_Ist = new StepString(aSNILS_Ist);
        
        public const string aSer_DUDL_Ist = "Ser_DUDL_Ist";
        
        public static readonly StepString siaSer_DUDL_Ist = new StepString(aSer_DUDL_Ist);
        
        public const string aNumber_DUDL_Ist = "Number_DUDL_Ist";
        
        public static readonly StepString siaNumber_DUDL_Ist = new StepString(aNumber_DUDL_Ist);
        
        public const string aINN_Ist = "INN_Ist";
        
        public static readonly StepString siaINN_Ist = new StepString(aINN_Ist);
        
        public const string aAdres_napr_Ist = "Adres_napr_Ist";
        
        public static readonly StepString siaAdres_napr_Ist = new StepString(aAdres_napr_Ist);
        
        public const string aUIN = "UIN";
        
        public static readonly StepString siaUIN = new StepString(aUIN);
        
        public const string aData_kontrol = "Data_kontrol";
        
        public static readonly StepString siaData_kontrol = new StepString(aData_kontrol);
        
        public const string aComment_kontrol = "Comment_kontrol";
        
        public static readonly StepString siaComment_kontrol = new StepString(aComment_kontrol);
        
        public const string aSumm_dolg = "Summ_dolg";
        
        public static readonly StepString siaSumm_dolg = new StepString(aSumm_dolg);
        
        public const string pCOD_VIDLEG = "COD_VIDLEG";
        
        public static readonly StepString sipCOD_VIDLEG = new StepString(pCOD_VIDLEG);
        
        public const string pCOD_PROC = "COD_PROC";
        
        public static readonly StepString sipCOD_PROC = new StepString(pCOD_PROC);
        
        public const string pCOD_SUBISK = "COD_SUBISK";
        
        public static readonly StepString sipCOD_SUBISK = new StepString(pCOD_SUBISK);
        
        public const string pCOD_SUD_IN = "COD_SUD_IN";
        
        public static readonly StepString sipCOD_SUD_IN = new StepString(pCOD_SUD_IN);
        
        /// <summary>
        /// Same string as RAD_EXAM_REGR_ISK.aCOD_EXAMREGRISK. Here, though, it names a field
        /// holding a whole RAD_EXAM_REGR_ISK object, not an integer.
        /// </summary>
        public const string pCOD_EXAMREGRISK = "COD_EXAMREGRISK";
        
        public static readonly StepString sipCOD_EXAMREGRISK = new StepString(pCOD_EXAMREGRISK);
        
        public const string pCOD_RESREGRISK = "COD_RESREGRISK";
        
        public static readonly StepString sipCOD_RESREGRISK = new StepString(pCOD_RESREGRISK);
        
        public const string pCOD_IST = "COD_IST";
        
        public static readonly StepString sipCOD_IST = new StepString(pCOD_IST);
        
        public const string pCOD_PROSE = "COD_PROSE";
        
        public static readonly StepString sipCOD_PROSE = new StepString(pCOD_PROSE);
        
        public const string pSUD_APP = "SUD_APP";
        
        public static readonly StepString sipSUD_APP = new StepString(pSUD_APP);
        
        public const string pRadStatus = "RadStatus";
        
        public static readonly StepString sipRadStatus = new StepString(pRadStatus);
        
        public const string pUSER_IST = "USER_IST";
        
        public static readonly StepString sipUSER_IST = new StepString(pUSER_IST);
        
        /// <summary>
        /// The c-constants name the six child-list fields. Their properties return the ChildList
        /// field itself rather than its Value.
        /// </summary>
        public const string cRaRegactionSpecRegrIsks = "RaRegactionSpecRegrIsks";
        
        public static readonly StepString sicRaRegactionSpecRegrIsks = new StepString(cRaRegactionSpecRegrIsks);
        
        public const string cRaReferees = "RaReferees";
        
        public static readonly StepString sicRaReferees = new StepString(cRaReferees);
        
        public const string cRaDefendants = "RaDefendants";
        
        public static readonly StepString sicRaDefendants = new StepString(cRaDefendants);
        
        public const string cRaVictims = "RaVictims";
        
        public static readonly StepString sicRaVictims = new StepString(cRaVictims);
        
        public const string cRaOplatas = "RaOplatas";
        
        public static readonly StepString sicRaOplatas = new StepString(cRaOplatas);
        
        public const string cRaRegactionVidDocs = "RaRegactionVidDocs";
        
        public static readonly StepString sicRaRegactionVidDocs = new StepString(cRaRegactionVidDocs);
        
        public const string ObjectDescription = "Судебные иски";
        
        /// <summary>
        /// Hides the base value. It is the entity name that the public constructor and both
        /// GetInstance overloads pass on.
        /// </summary>
        public new const string _Entity = "IES.REGRESSION_ACTION";
        
        /// <summary>
        /// The public constructor binds the object to _Entity. The protected constructors serve the
        /// KernelGetObject hooks and deserialization.
        /// </summary>
        public REGRESSION_ACTION() : 
                this(_Entity)
        {
        }
        
        protected REGRESSION_ACTION(string DataName) : 
                base(DataName)
        {
        }
        
        protected REGRESSION_ACTION(IObjectDescription od, Apartment apartment, object pkValue) : 
                base(od, apartment, pkValue)
        {
        }

        /// <summary>
        /// Passes the serialization data straight to the base. This class has no instance state of
        /// its own to add to it.
        /// </summary>
        protected REGRESSION_ACTION(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {
        }
        
        /// <summary>
        /// Framework hook for an object identified by a description, an apartment and a key.
        /// Returning this subclass is what keeps the casts in GetInstance valid.
        /// </summary>
        protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
        {
            return (new REGRESSION_ACTION(od, apartment, pkValue));
        }
        
        /// <summary>
        /// Only DataName is passed on. No field values from this object are handed to the new one
        /// here.
        /// </summary>
        protected override BaseObject KernelGetObject()
        {
            return (new REGRESSION_ACTION(this.DataName));
        }
        
        /// <summary>
        /// isNew defaults to true. A null apartment uses the inherited static lookup, and any other
        /// apartment is asked directly. The cast throws InvalidCastException if the returned object
        /// is of another type.
        /// </summary>
        public new static REGRESSION_ACTION GetInstance(bool isNew = true, Apartment apartment = null)
        {
            if (apartment == null)
            {
                return ((REGRESSION_ACTION)(GetInstance(_Entity, isNew)));
            }
            else
            {
                return ((REGRESSION_ACTION)(apartment.GetInstance(_Entity, isNew)));
            }
        }
        
        /// <summary>
        /// Lookup by primary key. A bool argument binds to the overload above, because it is the
        /// exact match. Keys of other types are boxed and come here.
        /// </summary>
        public new static REGRESSION_ACTION GetInstance(object primaryKey, Apartment apartment = null)
        {
            if (apartment == null)
            {
                return ((REGRESSION_ACTION)(GetInstance(_Entity, primaryKey)));
            }
            else
            {
                return ((REGRESSION_ACTION)(apartment.GetInstance(_Entity, primaryKey)));
            }
        }
        
        /// <summary>
        /// Hides the base DOCNUMID. The cast throws InvalidCastException if the field stored under
        /// this name is not a GuidField.
        /// </summary>
        public new GuidField DOCNUMID
        {
            get
            {
                return ((GuidField)(this.Fields[aDOCNUMID]));
            }
        }
        
        /// <summary>
        /// Initialize fills this from the number generator when the object is created.
        /// </summary>
        public IntField NUM_DOC
        {
            get
            {
                return ((IntField)(this.Fields[aNUM_DOC]));
            }
        }
        
        public DateTimeField DATE_DOC
        {
            get
            {
                return ((DateTimeField)(this.Fields[aDATE_DOC]));
            }
        }
        
        public DateTimeField DATE_DOC_Z
        {
            get
            {
                return ((DateTimeField)(this.Fields[aDATE_DOC_Z]));
            }
        }
        
        public StringField OTVETSTV
        {
            get
            {
                return ((StringField)(this.Fields[aOTVETSTV]));
            }
        }
        
        public StringField DOLG_OTVETSTV
        {
            get
            {
                return ((StringField)(this.Fields[aDOLG_OTVETSTV]));
            }
        }
        
        public DateTimeField DATE_JUD
        {
            get
            {
                return ((DateTimeField)(this.Fields[aDATE_JUD]));
            }
        }
        
        /// <summary>
        /// A time attribute read as a DateTimeField, the same as TIME_JUD_APP further down.
        /// </summary>
        public DateTimeField TIME_JUD
        {
            get
            {
                return ((DateTimeField)(this.Fields[aTIME_JUD]));
            }
        }
        
        public DecimalField SUM_PAY
        {
            get
            {
                return ((DecimalField)(this.Fields[aSUM_PAY]));
            }
        }
        
        public DecimalField SUM_LEG
        {
            get
            {
                return ((DecimalField)(this.Fields[aSUM_LEG]));
            }
        }
        
        public StringField NAM_ACT
        {
            get
            {
                return ((StringField)(this.Fields[aNAM_ACT]));
            }
        }
        
        public DateTimeField DATE_ACT
        {
            get
            {
                return ((DateTimeField)(this.Fields[aDATE_ACT]));
            }
        }
        
        public StringField FIO_GIST
        {
            get
            {
                return ((StringField)(this.Fields[aFIO_GIST]));
            }
        }
        
        public StringField REP_GIST
        {
            get
            {
                return ((StringField)(this.Fields[aREP_GIST]));
            }
        }
        
        public StringField ADDRES_GIST
        {
            get
            {
                return ((StringField)(this.Fields[aADDRES_GIST]));
            }
        }
        
        public StringField ADDR_GIST
        {
            get
            {
                return ((StringField)(this.Fields[aADDR_GIST]));
            }
        }
        
        public StringField INN_GIST
        {
            get
            {
                return ((StringField)(this.Fields[aINN_GIST]));
            }
        }
        
        public StringField OGRN_GIST
        {
            get
            {
                return ((StringField)(this.Fields[aOGRN_GIST]));
            }
        }
        
        public StringField PHONE_GIST
        {
            get
            {
                return ((StringField)(this.Fields[aPHONE_GIST]));
            }
        }
        
        public StringField FAX_GIST
        {
            get
            {
                return ((StringField)(this.Fields[aFAX_GIST]));
            }
        }
        
        public StringField EMAIL_GIST
        {
            get
            {
                return ((StringField)(this.Fields[aEMAIL_GIST]));
            }
        }
        
        public StringField COMMENT_GIST
        {
            get
            {
                return ((StringField)(this.Fields[aCOMMENT_GIST]));
            }
        }
        
        public StringField IT_APP
        {
            get
            {
                return ((StringField)(this.Fields[aIT_APP]));
            }
        }
        
        public DateTimeField DATE_JUD_APP
        {
            get
            {
                return ((DateTimeField)(this.Fields[aDATE_JUD_APP]));
            }
        }
        
        public StringField RES_COMP
        {
            get
            {
                return ((StringField)(this.Fields[aRES_COMP]));
            }
        }
        
        public DateTimeField ACTD_COMP
        {
            get
            {
                return ((DateTimeField)(this.Fields[aACTD_COMP]));
            }
        }
        
        public StringField ACTN_COMP
        {
            get
            {
                return ((StringField)(this.Fields[aACTN_COMP]));
            }
        }
        
        public StringField COMMENT
        {
            get
            {
                return ((StringField)(this.Fields[aCOMMENT]));
            }
        }
        
        public DateTimeField DATE_Z
        {
            get
            {
                return ((DateTimeField)(this.Fields[aDATE_Z]));
            }
        }
        
        /// <summary>
        /// Initialize sets this to false for a new object, so it starts with a value rather than
        /// none.
        /// </summary>
        public BoolField IsArchive
        {
            get
            {
                return ((BoolField)(this.Fields[aIsArchive]));
            }
        }
        
        public StringField CommentOSD
        {
            get
            {
                return ((StringField)(this.Fields[aCommentOSD]));
            }
        }
        
        public StringField CommentOBJ
        {
            get
            {
                return ((StringField)(this.Fields[aCommentOBJ]));
            }
        }
        
        public StringField CommentISP
        {
            get
            {
                return ((StringField)(this.Fields[aCommentISP]));
            }
        }
        
        public StringField CommentSUD
        {
            get
            {
                return ((StringField)(this.Fields[aCommentSUD]));
            }
        }
        
        public DateTimeField TIME_JUD_APP
        {
            get
            {
                return ((DateTimeField)(this.Fields[aTIME_JUD_APP]));
            }
        }
        
        public StringField NUMBER_DOC_reg
        {
            get
            {
                return ((StringField)(this.Fields[aNUMBER_DOC_reg]));
            }
        }
        
        /// <summary>
        /// This flag drives GetStyle. Initialize sets it to false, and GetStyle still checks
        /// HasValue before reading it.
        /// </summary>
        public BoolField Raasrochka_oplaty
        {
            get
            {
                return ((BoolField)(this.Fields[aRaasrochka_oplaty]));
            }
        }
        
        public BoolField Udovletv
        {
            get
            {
                return ((BoolField)(this.Fields[aUdovletv]));
            }
        }
        
        public StringField SNILS_Ist
        {
            get
            {
                return ((StringField)(this.Fields[aSNILS_Ist]));
            }
        }
        
        public StringField Ser_DUDL_Ist
        {
            get
            {
                return ((StringField)(this.Fields[aSer_DUDL_Ist]));
            }
        }
        
        public StringField Number_DUDL_Ist
        {
            get
            {
                return ((StringField)(this.Fields[aNumber_DUDL_Ist]));
            }
        }
        
        public StringField INN_Ist
        {
            get
            {
                return ((StringField)(this.Fields[aINN_Ist]));
            }
        }
        
        public StringField Adres_napr_Ist
        {
            get
            {
                return ((StringField)(this.Fields[aAdres_napr_Ist]));
            }
        }
        
        public StringField UIN
        {
            get
            {
                return ((StringField)(this.Fields[aUIN]));
            }
        }
        
        public DateTimeField Data_kontrol
        {
            get
            {
                return ((DateTimeField)(this.Fields[aData_kontrol]));
            }
        }
        
        public StringField Comment_kontrol
        {
            get
            {
                return ((StringField)(this.Fields[aComment_kontrol]));
            }
        }
        
        /// <summary>
        /// Reference property. The getter casts the field's Value to RAD_VID_LEG: a null Value
        /// yields null, and a value of another type throws InvalidCastException. The setter stores
        /// the object as given, with no check. The reference properties below follow the same
        /// pattern.
        /// </summary>
        public RAD_VID_LEG COD_VIDLEG
        {
            get
            {
                return ((RAD_VID_LEG)(this.Fields[pCOD_VIDLEG].Value));
            }
            set
            {
                this.Fields[pCOD_VIDLEG].Value = value;
            }
        }
        
        public RAD_PROC COD_PROC
        {
            get
            {
                return ((RAD_PROC)(this.Fields[pCOD_PROC].Value));
            }
            set
            {
                this.Fields[pCOD_PROC].Value = value;
            }
        }
        
        public RAD_SUB_ISK COD_SUBISK
        {
            get
            {
                return ((RAD_SUB_ISK)(this.Fields[pCOD_SUBISK].Value));
            }
            set
            {
                this.Fields[pCOD_SUBISK].Value = value;
            }
        }
        
        public RAD_SUD COD_SUD_IN
        {
            get
            {
                return ((RAD_SUD)(this.Fields[pCOD_SUD_IN].Value));
            }
            set
            {
                this.Fields[pCOD_SUD_IN].Value = value;
            }
        }
        
        /// <summary>
        /// Links this record to a RAD_EXAM_REGR_ISK object. Reading COD_EXAMREGRISK on that object
        /// returns its IntField, which is a separate value from this reference.
        /// </summary>
        public RAD_EXAM_REGR_ISK COD_EXAMREGRISK
        {
            get
            {
                return ((RAD_EXAM_REGR_ISK)(this.Fields[pCOD_EXAMREGRISK].Value));
            }
            set
            {
                this.Fields[pCOD_EXAMREGRISK].Value = value;
            }
        }
        
        public RAD_RES_REGR_ISK COD_RESREGRISK
        {
            get
            {
                return ((RAD_RES_REGR_ISK)(this.Fields[pCOD_RESREGRISK].Value));
            }
            set
            {
                this.Fields[pCOD_RESREGRISK].Value = value;
            }
        }
        
        public RAD_IST COD_IST
        {
            get
            {
                return ((RAD_IST)(this.Fields[pCOD_IST].Value));
            }
            set
            {
                this.Fields[pCOD_IST].Value = value;
            }
        }
        
        public RAD_PROSE_OFF COD_PROSE
        {
            get
            {
                return ((RAD_PROSE_OFF)(this.Fields[pCOD_PROSE].Value));
            }
            set
            {
                this.Fields[pCOD_PROSE].Value = value;
            }
        }
        
        /// <summary>
        /// Both COD_SUD_IN and SUD_APP hold RAD_SUD objects through separate fields, so setting one
        /// does not change the other.
        /// </summary>
        public RAD_SUD SUD_APP
        {
            get
            {
                return ((RAD_SUD)(this.Fields[pSUD_APP].Value));
            }
            set
            {
                this.Fields[pSUD_APP].Value = value;
            }
        }
        
        public RAD_STATUS RadStatus
        {
            get
            {
                return ((RAD_STATUS)(this.Fields[pRadStatus].Value));
            }
            set
            {
                this.Fields[pRadStatus].Value = value;
            }
        }
        
        /// <summary>
        /// Holds a USERS object. Like the other reference setters, it writes straight into the
        /// field's Value.
        /// </summary>
        public USERS USER_IST
        {
            get
            {
                return ((USERS)(this.Fields[pUSER_IST].Value));
            }
            set
            {
                this.Fields[pUSER_IST].Value = value;
            }
        }
        
        /// <summary>
        /// Unlike the reference properties, the child-list properties return the field object cast
        /// to ChildList and have no setter. Callers change the list's contents rather than
        /// replacing the list.
        /// </summary>
        public ChildList RaRegactionSpecRegrIsks
        {
            get
            {
                return ((ChildList)(this.Fields[cRaRegactionSpecRegrIsks]));
            }
        }
        
        public ChildList RaReferees
        {
            get
            {
                return ((ChildList)(this.Fields[cRaReferees]));
            }
        }
        
        public ChildList RaDefendants
        {
            get
            {
                return ((ChildList)(this.Fields[cRaDefendants]));
            }
        }
        
        public ChildList RaVictims
        {
            get
            {
                return ((ChildList)(this.Fields[cRaVictims]));
            }
        }
        
        public ChildList RaOplatas
        {
            get
            {
                return ((ChildList)(this.Fields[cRaOplatas]));
            }
        }
        
        public ChildList RaRegactionVidDocs
        {
            get
            {
                return ((ChildList)(this.Fields[cRaRegactionVidDocs]));
            }
        }
        
        /// <summary>
        /// Calls base.Initialize first, then sets the defaults. ExecCustomGenerateNumberProcess.Run
        /// receives the entity name and NUM_DOC's name and returns text, which Int32.Parse turns
        /// into the number (for example "42" becomes 42). Parse throws FormatException on
        /// non-numeric text, OverflowException on values outside the Int32 range and
        /// ArgumentNullException on null, so a bad generator result stops Initialize before the
        /// Boolean defaults are set.
        /// </summary>
        protected override void Initialize()
        {
            base.Initialize();
            this.NUM_DOC.Value = System.Int32.Parse(IXRARIX.Processes.ExecCustomGenerateNumberProcess.Run(_Entity, aNUM_DOC));
            // These three Booleans start as false rather than empty. As a result, GetStyle on a
            // fresh object falls through to the base style.
            this.IsArchive.Value = false;
            this.Raasrochka_oplaty.Value = false;
            this.Udovletv.Value = false;
        }
        
        /// <summary>
        /// Extends the base list. For a StyleContext whose StyleType is COLOR_TYPE, it adds the
        /// path of Raasrochka_oplaty, the only attribute GetStyle reads for that style type, so the
        /// two methods must be changed together. Any other context, including a non-StyleContext
        /// that the as-cast turns into null, gets the base list unchanged.
        /// </summary>
        public override GEst.Expression.PathsCollection GetRequiredAttributes(GEst.RequiredAttributeContext context)
        {
            // The collection from the base is added to in place and then returned.
            GEst.Expression.PathsCollection res = base.GetRequiredAttributes(context);
            GEst.StyleContext ctxt = context as GEst.StyleContext;
            if ((ctxt != null))
            {
                if ((ctxt.StyleType == "COLOR_TYPE"))
                {
                    res.Add(siaRaasrochka_oplaty);
                }
            }
            return res;
        }
        
        /// <summary>
        /// Returns BLUE for COLOR_TYPE only when Raasrochka_oplaty has a value and that value is
        /// true. Every other case goes to the base: no value, false, or any other style type. The
        /// string comparison is ordinal and case-sensitive, so "color_type" does not match.
        /// </summary>
        public override string GetStyle(string styleType, string context)
        {
            if ((styleType == "COLOR_TYPE"))
            {
                // HasValue is tested first, so Value is never read when the field holds nothing.
                if ((this.Raasrochka_oplaty.HasValue && Raasrochka_oplaty.Value))
                {
                    return "BLUE";
                }
            }
            // Other style types, and the colour style when the flag is false or empty, take the
            // base result. For example, a new object with the flag at false gets the base colour.
            return base.GetStyle(styleType, context);
        }
    }
}
