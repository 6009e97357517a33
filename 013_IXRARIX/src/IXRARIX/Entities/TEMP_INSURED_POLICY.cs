/*
 * Wraps one IES.TEMP_INSURED_POLICY record as a typed object over the GEst base class, with every
 * column, choice, reference and child list reached through Fields under a string constant. The
 * a-constants map to typed field objects, the ch-constants to ChoiceField values whose allowed
 * integers sit in the nested alias classes, and the p-constants to referenced entities read and
 * written through Value. The single c-constant maps to the Documents child list, which is cast
 * from the field itself. Static StepString copies of all these names serve expression building,
 * and GetInstance creates or loads objects through an Apartment or through BaseObject.
 */
using System;
using System.Runtime.Serialization;
using GEst.Common.Fields;
using GEst.Common.Collections;
using GEst.Expression;
using GEst.Common;

namespace IXRARIX.Entities
{
    /// <summary>
    /// Полис застрахованного в обработке
    /// </summary>
	[Serializable]
    public class TEMP_INSURED_POLICY : IESDataObject
    {
        #region Поля
		
		/// <summary>
        /// PersonbXml (NVARCHAR(MAX))
        /// </summary>
        public const string aPersonbXml = "PersonbXml";

		/// <summary>
        /// TempInsuredPolicyID (UNIQUEIDENTIFIER)
        /// </summary>
        public const string aTempInsuredPolicyID = "TempInsuredPolicyID";

		/// <summary>
        /// DateBegin (DATETIME)
        /// </summary>
        public const string aDateBegin = "DateBegin";

		/// <summary>
        /// DateEnd (DATETIME)
        /// </summary>
        public const string aDateEnd = "DateEnd";

		/// <summary>
        /// DateStop (DATETIME)
        /// </summary>
        public const string aDateStop = "DateStop";

		/// <summary>
        /// BlankNumber (VARCHAR(20))
        /// </summary>
        public const string aBlankNumber = "BlankNumber";

		/// <summary>
        /// LastName (VARCHAR(40))
        /// </summary>
        public const string aLastName = "LastName";

		/// <summary>
        /// FirstName (VARCHAR(40))
        /// </summary>
        public const string aFirstName = "FirstName";

		/// <summary>
        /// Patronymic (VARCHAR(40))
        /// </summary>
        public const string aPatronymic = "Patronymic";

		/// <summary>
        /// Birhday (DATETIME)
        /// </summary>
        public const string aBirhday = "Birhday";

		/// <summary>
        /// Phone (VARCHAR(16))
        /// </summary>
        public const string aPhone = "Phone";

		/// <summary>
        /// Email (VARCHAR(32))
        /// </summary>
        public const string aEmail = "Email";

		/// <summary>
        /// FIO (VARCHAR(128))
        /// </summary>
        public const string aFIO = "FIO";

		/// <summary>
        /// PrLastName (VARCHAR(40))
        /// </summary>
        public const string aPrLastName = "PrLastName";

		/// <summary>
        /// PrFirstName (VARCHAR(40))
        /// </summary>
        public const string aPrFirstName = "PrFirstName";

		/// <summary>
        /// PrPatronymic (VARCHAR(40))
        /// </summary>
        public const string aPrPatronymic = "PrPatronymic";

		/// <summary>
        /// EditDate (DATETIME)
        /// </summary>
        public const string aEditDate = "EditDate";

		/// <summary>
        /// COMMENT (VARCHAR(512))
        /// </summary>
        public const string aCOMMENT = "COMMENT";

		/// <summary>
        /// EqualAddresses (BIT)
        /// </summary>
        public const string aEqualAddresses = "EqualAddresses";

		/// <summary>
        /// Photo (NVARCHAR(MAX))
        /// </summary>
        public const string aPhoto = "Photo";

		/// <summary>
        /// Signat (NVARCHAR(MAX))
        /// </summary>
        public const string aSignat = "Signat";

		/// <summary>
        /// BOMJ (BIT)
        /// </summary>
        public const string aBOMJ = "BOMJ";

		/// <summary>
        /// PrAddress (VARCHAR(255))
        /// </summary>
        public const string aPrAddress = "PrAddress";

		/// <summary>
        /// PrBirhday (DATETIME)
        /// </summary>
        public const string aPrBirhday = "PrBirhday";

		/// <summary>
        /// MR (VARCHAR(128))
        /// </summary>
        public const string aMR = "MR";

		/// <summary>
        /// DateVisit (DATETIME)
        /// </summary>
        public const string aDateVisit = "DateVisit";

		/// <summary>
        /// NumberVisit (NVARCHAR(MAX))
        /// </summary>
        public const string aNumberVisit = "NumberVisit";

		/// <summary>
        /// OldPersonLastName (VARCHAR(40))
        /// </summary>
        public const string aOldPersonLastName = "OldPersonLastName";

		/// <summary>
        /// OldPersonFirstName (VARCHAR(40))
        /// </summary>
        public const string aOldPersonFirstName = "OldPersonFirstName";

		/// <summary>
        /// OldPersonPatronymic (VARCHAR(40))
        /// </summary>
        public const string aOldPersonPatronymic = "OldPersonPatronymic";

		/// <summary>
        /// OldPersonBirthday (DATETIME)
        /// </summary>
        public const string aOldPersonBirthday = "OldPersonBirthday";

		/// <summary>
        /// OldPersonMR (VARCHAR(128))
        /// </summary>
        public const string aOldPersonMR = "OldPersonMR";

		/// <summary>
        /// OldPersonENP (VARCHAR(16))
        /// </summary>
        public const string aOldPersonENP = "OldPersonENP";

		#endregion
		#region ПоляВыбор
		
		/// <summary>
        /// ERP (INT)
        /// </summary>
        public const string chERP = "ERP";
			
		/// <summary>
        /// CurrentState (TINYINT)
        /// </summary>
        public const string chCurrentState = "CurrentState";
			
		/// <summary>
        /// GosznakStatus (TINYINT)
        /// </summary>
        public const string chGosznakStatus = "GosznakStatus";
			
		/// <summary>
        /// PrType (TINYINT)
        /// </summary>
        public const string chPrType = "PrType";
			
		/// <summary>
        /// DOST (TINYINT)
        /// </summary>
        public const string chDOST = "DOST";
			
		/// <summary>
        /// PetitionVisit (INT)
        /// </summary>
        public const string chPetitionVisit = "PetitionVisit";
			
		/// <summary>
        /// RSMOVisit (INT)
        /// </summary>
        public const string chRSMOVisit = "RSMOVisit";
			
		/// <summary>
        /// RPOLISVisit (INT)
        /// </summary>
        public const string chRPOLISVisit = "RPOLISVisit";
			
		#endregion
		#region Объекты
		
		//Семейство V005_SEX
        public const string pSex = "Sex";

        //Семейство R001_CHANGE_REASON
        public const string pChangeReason = "ChangeReason";

        //Семейство O001_OKSM
        public const string pOksm = "Oksm";

        //Семейство ADDRESS
        public const string pADDRES_G = "ADDRES_G";

        //Семейство ADDRESS
        public const string pADDRES_P = "ADDRES_P";

        //Семейство DOCUMENT
        public const string pDocument = "Document";

        //Семейство DOCUMENT
        public const string pOldDocument = "OldDocument";

        //Семейство DOCUMENT
        public const string pPrDocument = "PrDocument";

        //Семейство O001_OKSM
        public const string pOOksm = "OOksm";

        //Семейство O001_OKSM
        public const string pOBOksm = "OBOksm";

        //Семейство F002_SMO
        public const string pSMO = "SMO";

        //Семейство SOCIAL_STATUS
        public const string pSocialStatus = "SocialStatus";

        //Семейство BRANCH
        public const string pBranch = "Branch";

        //Семейство DOCUMENT
        public const string pForeignDocument = "ForeignDocument";

        //Семейство USERS
        public const string pUsers = "Users";

        //Семейство F013_ISSUING_POINT
        public const string pIssuingPoint = "IssuingPoint";

        //Семейство WORKER
        public const string pWorker = "Worker";

        //Семейство V013_CATEGORY
        public const string pCategory = "Category";

        //Семейство ISSUE_TYPE
        public const string pIssueType = "IssueType";

        //Семейство INSURED_POLICY
        public const string pLinkedPolicy = "LinkedPolicy";

        //Семейство ADDRESS
        public const string pADDRES_R = "ADDRES_R";

        //Семейство R003_CLAIM_METHOD
        public const string pMethodVisit = "MethodVisit";

        //Семейство R002_POLICY_FORM
        public const string pFPOLISVisit = "FPOLISVisit";

        //Семейство V005_SEX
        public const string pOldPersonV005Sex = "OldPersonV005Sex";

        //Семейство INSURED
        public const string pInsured = "Insured";

        //Семейство POLICY
        public const string pPolicy = "Policy";

		#endregion
		#region Дети
		
		//Семейство DOCUMENT
		public const string cDocuments = "Documents";

		#endregion
        #region Константы

        /// <summary>
        /// Описание объекта
        /// </summary>
        public const string ObjectDescription = "Полис застрахованного в обработке";

        /// <summary>
        /// Сущность объекта
        /// </summary>
        public const string _Entity = "IES.TEMP_INSURED_POLICY";

        #endregion

        #region Конструкторы

        /// <summary>
        /// Passes the same literal as _Entity. Keep the two equal, or new TEMP_INSURED_POLICY() and
        /// GetInstance would address different entities.
        /// </summary>
        public TEMP_INSURED_POLICY () : base("IES.TEMP_INSURED_POLICY"){}

        /// <summary>
        /// Reached from the parameterless KernelGetObject, which reuses the current object's
        /// DataName so that the copy keeps the same entity name.
        /// </summary>
        protected TEMP_INSURED_POLICY (string DataName) : base(DataName) { }

        /// <summary>
        /// Binds to an existing record. The description, apartment and key go straight to the base,
        /// and within this file only KernelGetObject calls it.
        /// </summary>
        protected TEMP_INSURED_POLICY (GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }
        
        /// <summary>
        /// Deserialization constructor for the [Serializable] class; it hands the data to the base
        /// and restores no state itself.
        /// </summary>
        protected TEMP_INSURED_POLICY (SerializationInfo info, StreamingContext context) : base(info, context){}

        /// <summary>
        /// Overrides the base factory hooks so that objects the base creates are
        /// TEMP_INSURED_POLICY instances and the casts in GetInstance succeed. Each override
        /// matches one protected constructor.
        /// </summary>
        protected override GEst.Common.BaseObject KernelGetObject(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue)
        {
			return new TEMP_INSURED_POLICY (od, apartment, pkValue);
        }

        /// <summary>
        /// Builds an empty object under the current DataName rather than the _Entity literal.
        /// </summary>
        protected override GEst.Common.BaseObject KernelGetObject()
        {
			return new TEMP_INSURED_POLICY (DataName);
        }

        #endregion
        #region Свойства

		/// <summary>
		/// Each typed accessor fetches the field object by its constant and casts it. A field
		/// stored under another type throws InvalidCastException, so a column type change must
		/// update the cast and the property type together.
		/// </summary>
		public StringField PersonbXml => (StringField)Fields[aPersonbXml];

		/// <summary>
		/// Returns the GuidField object itself, not a Guid; read or set the value through the
		/// field.
		/// </summary>
		public GuidField TempInsuredPolicyID => (GuidField)Fields[aTempInsuredPolicyID];

		/// <summary>
		/// DateBegin, DateEnd and DateStop are independent DateTimeField objects, and nothing in
		/// this class checks their order against each other.
		/// </summary>
		public DateTimeField DateBegin => (DateTimeField)Fields[aDateBegin];

		public DateTimeField DateEnd => (DateTimeField)Fields[aDateEnd];

		public DateTimeField DateStop => (DateTimeField)Fields[aDateStop];

		public StringField BlankNumber => (StringField)Fields[aBlankNumber];

		/// <summary>
		/// LastName, FirstName and Patronymic are separate from FIO further down, and this class
		/// contains no code that keeps FIO in step with them.
		/// </summary>
		public StringField LastName => (StringField)Fields[aLastName];

		public StringField FirstName => (StringField)Fields[aFirstName];

		public StringField Patronymic => (StringField)Fields[aPatronymic];

		/// <summary>
		/// The property keeps the column's spelling Birhday, and aBirhday, siaBirhday and the
		/// Fields key all use that same spelling, so renaming one alone breaks the lookup.
		/// </summary>
		public DateTimeField Birhday => (DateTimeField)Fields[aBirhday];

		public StringField FIO => (StringField)Fields[aFIO];

		/// <summary>
		/// The Pr-prefixed name fields form their own set alongside PrBirhday, PrAddress,
		/// PrDocument and the PrType choice; they are stored apart from the main name fields.
		/// </summary>
		public StringField PrLastName => (StringField)Fields[aPrLastName];

		public StringField PrFirstName => (StringField)Fields[aPrFirstName];

		public StringField PrPatronymic => (StringField)Fields[aPrPatronymic];

		public DateTimeField EditDate => (DateTimeField)Fields[aEditDate];

		/// <summary>
		/// The field key is the upper-case COMMENT, matching aCOMMENT, so the property name and the
		/// constant must stay in the same case.
		/// </summary>
		public StringField COMMENT => (StringField)Fields[aCOMMENT];

		/// <summary>
		/// BoolField maps a BIT column. EqualAddresses and BOMJ are the only BoolField properties
		/// in this class.
		/// </summary>
		public BoolField EqualAddresses => (BoolField)Fields[aEqualAddresses];

		/// <summary>
		/// Photo and Signat map NVARCHAR(MAX) columns yet are exposed as plain StringField objects,
		/// so any binary content must be carried in string form.
		/// </summary>
		public StringField Photo => (StringField)Fields[aPhoto];

		public StringField Signat => (StringField)Fields[aSignat];

		public BoolField BOMJ => (BoolField)Fields[aBOMJ];

		public StringField PrAddress => (StringField)Fields[aPrAddress];

		/// <summary>
		/// PrBirhday shares the Birhday spelling and is a DateTimeField separate from Birhday.
		/// </summary>
		public DateTimeField PrBirhday => (DateTimeField)Fields[aPrBirhday];

		public StringField MR => (StringField)Fields[aMR];

		public DateTimeField DateVisit => (DateTimeField)Fields[aDateVisit];

		/// <summary>
		/// NumberVisit is a StringField even though its name suggests a number, because the column
		/// is NVARCHAR(MAX).
		/// </summary>
		public StringField NumberVisit => (StringField)Fields[aNumberVisit];

		/// <summary>
		/// The OldPerson fields hold a separate set of name, birthday, MR and ENP values, with
		/// OldPersonV005Sex as the matching reference further down; nothing here copies them from
		/// the current name fields.
		/// </summary>
		public StringField OldPersonLastName => (StringField)Fields[aOldPersonLastName];

		public StringField OldPersonFirstName => (StringField)Fields[aOldPersonFirstName];

		public StringField OldPersonPatronymic => (StringField)Fields[aOldPersonPatronymic];

		public DateTimeField OldPersonBirthday => (DateTimeField)Fields[aOldPersonBirthday];

		public StringField OldPersonMR => (StringField)Fields[aOldPersonMR];

		/// <summary>
		/// OldPersonENP is declared VARCHAR(16), the same width as Number in RANGE_POLICY_LINK.
		/// </summary>
		public StringField OldPersonENP => (StringField)Fields[aOldPersonENP];

		#endregion
        #region Методы

        /// <summary>
        /// Choice fields hold integers; compare ERP against the _ERP constants (0 or 1) rather than
        /// raw literals, so a change to the set stays in one place.
        /// </summary>
        public ChoiceField ERP => (ChoiceField)Fields[chERP];

        /// <summary>
        /// CurrentState is a TINYINT column whose named values are _CurrentState._0 to _3.
        /// </summary>
        public ChoiceField CurrentState => (ChoiceField)Fields[chCurrentState];

        /// <summary>
        /// GosznakStatus is a TINYINT column whose named values run from _GosznakStatus._0 to _5.
        /// </summary>
        public ChoiceField GosznakStatus => (ChoiceField)Fields[chGosznakStatus];

        /// <summary>
        /// PrType uses _PrType._0 to _2 and sits with the other Pr-prefixed fields.
        /// </summary>
        public ChoiceField PrType => (ChoiceField)Fields[chPrType];

        /// <summary>
        /// DOST is a TINYINT column whose alias values are single powers of two from 2 to 64. The
        /// largest, 64, fits within the TINYINT range of 0 to 255.
        /// </summary>
        public ChoiceField DOST => (ChoiceField)Fields[chDOST];

        /// <summary>
        /// PetitionVisit is an INT column with aliases _PetitionVisit._0 and _1.
        /// </summary>
        public ChoiceField PetitionVisit => (ChoiceField)Fields[chPetitionVisit];

        /// <summary>
        /// RSMOVisit aliases start at 1 (_1 to _4) and have no 0 entry, unlike CurrentState.
        /// </summary>
        public ChoiceField RSMOVisit => (ChoiceField)Fields[chRSMOVisit];

        /// <summary>
        /// RPOLISVisit aliases run from _1 to _5, also with no 0 entry.
        /// </summary>
        public ChoiceField RPOLISVisit => (ChoiceField)Fields[chRPOLISVisit];

        /// <summary>
        /// Создать экземпляр V005_SEX
        /// </summary>
        public V005_SEX Sex
        {
            // Reference getters cast the field's Value to the entity type. A null Value yields
            // null, and a Value of another type throws InvalidCastException.
            get { return (V005_SEX)Fields[pSex].Value; }
            // The setter writes the given entity, or null, into the field's Value without any
            // further check.
            set { Fields[pSex].Value = value; }
        }

        /// <summary>
        /// Создать экземпляр R001_CHANGE_REASON
        /// </summary>
        public R001_CHANGE_REASON ChangeReason
        {
            get { return (R001_CHANGE_REASON)Fields[pChangeReason].Value; }
            set { Fields[pChangeReason].Value = value; }
        }

        /// <summary>
        /// Создать экземпляр O001_OKSM
        /// </summary>
        public O001_OKSM Oksm
        {
            // Oksm, OOksm and OBOksm are three independent O001_OKSM references stored under
            // different keys; setting one leaves the others unchanged.
            get { return (O001_OKSM)Fields[pOksm].Value; }
            set { Fields[pOksm].Value = value; }
        }

        /// <summary>
        /// Создать экземпляр ADDRES_G
        /// </summary>
        public ADDRESS ADDRES_G
        {
            // ADDRES_G, ADDRES_P and ADDRES_R are three separate ADDRESS slots. The EqualAddresses
            // flag is a plain BoolField, and this class never copies one address into another.
            get { return (ADDRESS)Fields[pADDRES_G].Value; }
            set { Fields[pADDRES_G].Value = value; }
        }

        /// <summary>
        /// Создать экземпляр ADDRESS
        /// </summary>
        public ADDRESS ADDRES_P
        {
            get { return (ADDRESS)Fields[pADDRES_P].Value; }
            set { Fields[pADDRES_P].Value = value; }
        }

        /// <summary>
        /// Создать экземпляр Document
        /// </summary>
        public DOCUMENT Document
        {
            // Document, OldDocument, PrDocument and ForeignDocument are four single DOCUMENT
            // references, distinct from the Documents child list, which holds many.
            get { return (DOCUMENT)Fields[pDocument].Value; }
            set { Fields[pDocument].Value = value; }
        }

        /// <summary>
        /// Создать экземпляр OldDocument
        /// </summary>
        public DOCUMENT OldDocument
        {
            get { return (DOCUMENT)Fields[pOldDocument].Value; }
            set { Fields[pOldDocument].Value = value; }
        }

        /// <summary>
        /// Создать экземпляр DOCUMENT
        /// </summary>
        public DOCUMENT PrDocument
        {
            get { return (DOCUMENT)Fields[pPrDocument].Value; }
            set { Fields[pPrDocument].Value = value; }
        }

        /// <summary>
        /// Создать экземпляр O001_OKSM
        /// </summary>
        public O001_OKSM OOksm
        {
            get { return (O001_OKSM)Fields[pOOksm].Value; }
            set { Fields[pOOksm].Value = value; }
        }

        /// <summary>
        /// Создать экземпляр O001_OKSM
        /// </summary>
        public O001_OKSM OBOksm
        {
            get { return (O001_OKSM)Fields[pOBOksm].Value; }
            set { Fields[pOBOksm].Value = value; }
        }

        /// <summary>
        /// Создать экземпляр SMO
        /// </summary>
        public F002_SMO SMO
        {
            // SMO is typed F002_SMO, so the cast fails if the field holds any other entity.
            get { return (F002_SMO)Fields[pSMO].Value; }
            set { Fields[pSMO].Value = value; }
        }

        /// <summary>
        /// Создать экземпляр SOCIAL_STATUS
        /// </summary>
        public SOCIAL_STATUS SocialStatus
        {
            get { return (SOCIAL_STATUS)Fields[pSocialStatus].Value; }
            set { Fields[pSocialStatus].Value = value; }
        }

        /// <summary>
        /// Создать экземпляр BRANCH
        /// </summary>
        public BRANCH Branch
        {
            get { return (BRANCH)Fields[pBranch].Value; }
            set { Fields[pBranch].Value = value; }
        }

        /// <summary>
        /// Создать экземпляр ForeignDocument
        /// </summary>
        public DOCUMENT ForeignDocument
        {
            get { return (DOCUMENT)Fields[pForeignDocument].Value; }
            set { Fields[pForeignDocument].Value = value; }
        }

        /// <summary>
        /// Создать экземпляр USERS
        /// </summary>
        public USERS Users
        {
            // Users and Worker are separate references of different types (USERS and WORKER),
            // stored under their own keys.
            get { return (USERS)Fields[pUsers].Value; }
            set { Fields[pUsers].Value = value; }
        }

        /// <summary>
        /// Создать экземпляр F013_ISSUING_POINT
        /// </summary>
        public F013_ISSUING_POINT IssuingPoint
        {
            get { return (F013_ISSUING_POINT)Fields[pIssuingPoint].Value; }
            set { Fields[pIssuingPoint].Value = value; }
        }

        /// <summary>
        /// Создать экземпляр WORKER
        /// </summary>
        public WORKER Worker
        {
            get { return (WORKER)Fields[pWorker].Value; }
            set { Fields[pWorker].Value = value; }
        }

        /// <summary>
        /// Создать экземпляр V013_CATEGORY
        /// </summary>
        public V013_CATEGORY Category
        {
            get { return (V013_CATEGORY)Fields[pCategory].Value; }
            set { Fields[pCategory].Value = value; }
        }

        /// <summary>
        /// Создать экземпляр ISSUE_TYPE
        /// </summary>
        public ISSUE_TYPE IssueType
        {
            get { return (ISSUE_TYPE)Fields[pIssueType].Value; }
            set { Fields[pIssueType].Value = value; }
        }

        /// <summary>
        /// Создать экземпляр LinkedPolicy
        /// </summary>
        public INSURED_POLICY LinkedPolicy
        {
            // LinkedPolicy is typed INSURED_POLICY, while Policy further down is POLICY; they are
            // different entity types in different fields.
            get { return (INSURED_POLICY)Fields[pLinkedPolicy].Value; }
            set { Fields[pLinkedPolicy].Value = value; }
        }

        /// <summary>
        /// Создать экземпляр ADDRES_R
        /// </summary>
        public ADDRESS ADDRES_R
        {
            get { return (ADDRESS)Fields[pADDRES_R].Value; }
            set { Fields[pADDRES_R].Value = value; }
        }

        /// <summary>
        /// Создать экземпляр MethodVisit
        /// </summary>
        public R003_CLAIM_METHOD MethodVisit
        {
            // MethodVisit and FPOLISVisit are reference objects, unlike the integer choices
            // PetitionVisit, RSMOVisit and RPOLISVisit nearby.
            get { return (R003_CLAIM_METHOD)Fields[pMethodVisit].Value; }
            set { Fields[pMethodVisit].Value = value; }
        }

        /// <summary>
        /// Создать экземпляр FPOLISVisit
        /// </summary>
        public R002_POLICY_FORM FPOLISVisit
        {
            get { return (R002_POLICY_FORM)Fields[pFPOLISVisit].Value; }
            set { Fields[pFPOLISVisit].Value = value; }
        }

        /// <summary>
        /// Создать экземпляр OldPersonV005Sex
        /// </summary>
        public V005_SEX OldPersonV005Sex
        {
            // OldPersonV005Sex pairs with the OldPerson scalar fields and is separate from Sex.
            get { return (V005_SEX)Fields[pOldPersonV005Sex].Value; }
            set { Fields[pOldPersonV005Sex].Value = value; }
        }

        /// <summary>
        /// Создать экземпляр Insured
        /// </summary>
        public INSURED Insured
        {
            // The property is typed INSURED, so a TEMP_INSURED object can be assigned here. The
            // getter then returns it as INSURED, and code needing TEMP_INSURED members must cast
            // it down.
            get { return (INSURED)Fields[pInsured].Value; }
            set { Fields[pInsured].Value = value; }
        }

        /// <summary>
        /// Создать экземпляр POLICY
        /// </summary>
        public POLICY Policy
        {
            // Policy uses the same pPolicy name as RANGE_POLICY_LINK.pPolicy; each class keeps its
            // own constant.
            get { return (POLICY)Fields[pPolicy].Value; }
            set { Fields[pPolicy].Value = value; }
        }

        /// <summary>
        /// Дети
        /// </summary>
        public ChildList Documents => (ChildList)Fields[cDocuments];
		
        /// <summary>
        /// Calling GetInstance() or GetInstance(true) selects this overload, because the key
        /// overload's primaryKey has no default and bool matches exactly.
        /// </summary>
        public static TEMP_INSURED_POLICY GetInstance (bool isNew = true, GEst.Common.Apartment apartment = null)
        {
			// With a null apartment the static BaseObject lookup is used; otherwise the given
			// Apartment resolves the entity. The result is cast, so an object of another class
			// throws InvalidCastException.
			if (apartment == null)
				return (TEMP_INSURED_POLICY)BaseObject.GetInstance (_Entity, isNew); 
			else
				return (TEMP_INSURED_POLICY)apartment.GetInstance (_Entity, isNew); 
        }

        /// <summary>
        /// Loads by key through the same choice between apartment and BaseObject. The key is passed
        /// as object, so a Guid is boxed and reaches this overload.
        /// </summary>
        public static TEMP_INSURED_POLICY GetInstance (object primaryKey, GEst.Common.Apartment apartment = null)
        {
            // This line binds to BaseObject from the GEst.Common using directive, the same type
            // that RANGE_POLICY_LINK names in full.
            if (apartment == null)
				return (TEMP_INSURED_POLICY)BaseObject.GetInstance (_Entity, primaryKey);
			else
				return (TEMP_INSURED_POLICY)apartment.GetInstance (_Entity, primaryKey);
        }

        #endregion
		#region Выражения

		/// <summary>
		/// Each StepString is built once at type initialisation from its name constant. The prefix
		/// follows the constant it copies: sia for a, sich for ch, sip for p and sic for c.
		/// </summary>
		public static readonly GEst.Expression.StepString siaPersonbXml = new GEst.Expression.StepString(aPersonbXml);
		public static readonly GEst.Expression.StepString siaTempInsuredPolicyID = new GEst.Expression.StepString(aTempInsuredPolicyID);
		public static readonly GEst.Expression.StepString siaDateBegin = new GEst.Expression.StepString(aDateBegin);
		public static readonly GEst.Expression.StepString siaDateEnd = new GEst.Expression.StepString(aDateEnd);
		public static readonly GEst.Expression.StepString siaDateStop = new GEst.Expression.StepString(aDateStop);
		public static readonly GEst.Expression.StepString siaBlankNumber = new GEst.Expression.StepString(aBlankNumber);
		public static readonly GEst.Expression.StepString siaLastName = new GEst.Expression.StepString(aLastName);
		public static readonly GEst.Expression.StepString siaFirstName = new GEst.Expression.StepString(aFirstName);
		public static readonly GEst.Expression.StepString siaPatronymic = new GEst.Expression.StepString(aPatronymic);
		public static readonly GEst.Expression.StepString siaBirhday = new GEst.Expression.StepString(aBirhday);
		/// <summary>
		/// siaPhone and siaEmail exist even though the class declares no typed property for Phone
		/// or Email; those values are reached only through Fields or these steps.
		/// </summary>
		public static readonly GEst.Expression.StepString siaPhone = new GEst.Expression.StepString(aPhone);
		public static readonly GEst.Expression.StepString siaEmail = new GEst.Expression.StepString(aEmail);
		public static readonly GEst.Expression.StepString siaFIO = new GEst.Expression.StepString(aFIO);
		public static readonly GEst.Expression.StepString siaPrLastName = new GEst.Expression.StepString(aPrLastName);
		public static readonly GEst.Expression.StepString siaPrFirstName = new GEst.Expression.StepString(aPrFirstName);
		public static readonly GEst.Expression.StepString siaPrPatronymic = new GEst.Expression.StepString(aPrPatronymic);
		public static readonly GEst.Expression.StepString siaEditDate = new GEst.Expression.StepString(aEditDate);
		public static readonly GEst.Expression.StepString siaCOMMENT = new GEst.Expression.StepString(aCOMMENT);
		public static readonly GEst.Expression.StepString siaEqualAddresses = new GEst.Expression.StepString(aEqualAddresses);
		public static readonly GEst.Expression.StepString siaPhoto = new GEst.Expression.StepString(aPhoto);
		public static readonly GEst.Expression.StepString siaSignat = new GEst.Expression.StepString(aSignat);
		public static readonly GEst.Expression.StepString siaBOMJ = new GEst.Expression.StepString(aBOMJ);
		public static readonly GEst.Expression.StepString siaPrAddress = new GEst.Expression.StepString(aPrAddress);
		public static readonly GEst.Expression.StepString siaPrBirhday = new GEst.Expression.StepString(aPrBirhday);
		public static readonly GEst.Expression.StepString siaMR = new GEst.Expression.StepString(aMR);
		public static readonly GEst.Expression.StepString siaDateVisit = new GEst.Expression.StepString(aDateVisit);
		public static readonly GEst.Expression.StepString siaNumberVisit = new GEst.Expression.StepString(aNumberVisit);
		public static readonly GEst.Expression.StepString siaOldPersonLastName = new GEst.Expression.StepString(aOldPersonLastName);
		public static readonly GEst.Expression.StepString siaOldPersonFirstName = new GEst.Expression.StepString(aOldPersonFirstName);
		public static readonly GEst.Expression.StepString siaOldPersonPatronymic = new GEst.Expression.StepString(aOldPersonPatronymic);
		public static readonly GEst.Expression.StepString siaOldPersonBirthday = new GEst.Expression.StepString(aOldPersonBirthday);
		public static readonly GEst.Expression.StepString siaOldPersonMR = new GEst.Expression.StepString(aOldPersonMR);
		public static readonly GEst.Expression.StepString siaOldPersonENP = new GEst.Expression.StepString(aOldPersonENP);
		/// <summary>
		/// The sich steps wrap the choice-field names, so expressions over ERP and the other
		/// choices compare against the integer alias values.
		/// </summary>
		public static readonly GEst.Expression.StepString sichERP = new GEst.Expression.StepString(chERP);
		public static readonly GEst.Expression.StepString sichCurrentState = new GEst.Expression.StepString(chCurrentState);
		public static readonly GEst.Expression.StepString sichGosznakStatus = new GEst.Expression.StepString(chGosznakStatus);
		public static readonly GEst.Expression.StepString sichPrType = new GEst.Expression.StepString(chPrType);
		public static readonly GEst.Expression.StepString sichDOST = new GEst.Expression.StepString(chDOST);
		public static readonly GEst.Expression.StepString sichPetitionVisit = new GEst.Expression.StepString(chPetitionVisit);
		public static readonly GEst.Expression.StepString sichRSMOVisit = new GEst.Expression.StepString(chRSMOVisit);
		public static readonly GEst.Expression.StepString sichRPOLISVisit = new GEst.Expression.StepString(chRPOLISVisit);
		/// <summary>
		/// The sip steps name reference fields, so an expression can step from this object into the
		/// referenced entity.
		/// </summary>
		public static readonly GEst.Expression.StepString sipSex = new GEst.Expression.StepString(pSex);
		public static readonly GEst.Expression.StepString sipChangeReason = new GEst.Expression.StepString(pChangeReason);
		public static readonly GEst.Expression.StepString sipOksm = new GEst.Expression.StepString(pOksm);
		public static readonly GEst.Expression.StepString sipADDRES_G = new GEst.Expression.StepString(pADDRES_G);
		public static readonly GEst.Expression.StepString sipADDRES_P = new GEst.Expression.StepString(pADDRES_P);
		public static readonly GEst.Expression.StepString sipDocument = new GEst.Expression.StepString(pDocument);
		public static readonly GEst.Expression.StepString sipOldDocument = new GEst.Expression.StepString(pOldDocument);
		public static readonly GEst.Expression.StepString sipPrDocument = new GEst.Expression.StepString(pPrDocument);
		public static readonly GEst.Expression.StepString sipOOksm = new GEst.Expression.StepString(pOOksm);
		public static readonly GEst.Expression.StepString sipOBOksm = new GEst.Expression.StepString(pOBOksm);
		public static readonly GEst.Expression.StepString sipSMO = new GEst.Expression.StepString(pSMO);
		public static readonly GEst.Expression.StepString sipSocialStatus = new GEst.Expression.StepString(pSocialStatus);
		public static readonly GEst.Expression.StepString sipBranch = new GEst.Expression.StepString(pBranch);
		public static readonly GEst.Expression.StepString sipForeignDocument = new GEst.Expression.StepString(pForeignDocument);
		public static readonly GEst.Expression.StepString sipUsers = new GEst.Expression.StepString(pUsers);
		public static readonly GEst.Expression.StepString sipIssuingPoint = new GEst.Expression.StepString(pIssuingPoint);
		public static readonly GEst.Expression.StepString sipWorker = new GEst.Expression.StepString(pWorker);
		public static readonly GEst.Expression.StepString sipCategory = new GEst.Expression.StepString(pCategory);
		public static readonly GEst.Expression.StepString sipIssueType = new GEst.Expression.StepString(pIssueType);
		public static readonly GEst.Expression.StepString sipLinkedPolicy = new GEst.Expression.StepString(pLinkedPolicy);
		public static readonly GEst.Expression.StepString sipADDRES_R = new GEst.Expression.StepString(pADDRES_R);
		public static readonly GEst.Expression.StepString sipMethodVisit = new GEst.Expression.StepString(pMethodVisit);
		public static readonly GEst.Expression.StepString sipFPOLISVisit = new GEst.Expression.StepString(pFPOLISVisit);
		public static readonly GEst.Expression.StepString sipOldPersonV005Sex = new GEst.Expression.StepString(pOldPersonV005Sex);
		public static readonly GEst.Expression.StepString sipInsured = new GEst.Expression.StepString(pInsured);
		public static readonly GEst.Expression.StepString sipPolicy = new GEst.Expression.StepString(pPolicy);
		/// <summary>
		/// sicDocuments is the only step for a child list, matching the single c-constant.
		/// </summary>
		public static readonly GEst.Expression.StepString sicDocuments = new GEst.Expression.StepString(cDocuments);
		#endregion

        #region Алиасы

        /// <summary>
        /// CurrentState 
        /// </summary>
        public static class _CurrentState
        {
            /// <summary>
            /// Named integers for CurrentState, from 0 to 3. The class holds only values and no
            /// descriptions, so meanings must come from wherever the choice is defined.
            /// </summary>
            public const int _0 = 0;
            public const int _1 = 1;
            public const int _2 = 2;
            public const int _3 = 3;
        }

        public static class _DOST
        {
            /// <summary>
            /// The DOST aliases are single powers of two, 2, 4, 8, 16, 32 and 64, with no entry for
            /// 0 or 1.
            /// </summary>
            public const int _2 = 2;
            public const int _4 = 4;
            public const int _8 = 8;
            public const int _16 = 16;
            public const int _32 = 32;
            public const int _64 = 64;
        }

        public static class _ERP
        {
            /// <summary>
            /// ERP takes only the two aliases 0 and 1, although its column is INT.
            /// </summary>
            public const int _0 = 0;
            public const int _1 = 1;
        }

        /// <summary>
        /// GosznakStatus 
        /// </summary>
        public static class _GosznakStatus
        {
            /// <summary>
            /// GosznakStatus runs from 0 to 5 without gaps, the widest contiguous set here.
            /// </summary>
            public const int _0 = 0;
            public const int _1 = 1;
            public const int _2 = 2;
            public const int _3 = 3;
            public const int _4 = 4;
            public const int _5 = 5;
        }

        public static class _PetitionVisit
        {
            /// <summary>
            /// PetitionVisit has the same two-value set (0 and 1) as ERP, but the sets are declared
            /// separately.
            /// </summary>
            public const int _0 = 0;
            public const int _1 = 1;
        }

        /// <summary>
        /// PrType 
        /// </summary>
        public static class _PrType
        {
            /// <summary>
            /// PrType runs from 0 to 2.
            /// </summary>
            public const int _0 = 0;
            public const int _1 = 1;
            public const int _2 = 2;
        }

        public static class _RPOLISVisit
        {
            /// <summary>
            /// RPOLISVisit runs from 1 to 5; a stored 0 matches none of these aliases.
            /// </summary>
            public const int _1 = 1;
            public const int _2 = 2;
            public const int _3 = 3;
            public const int _4 = 4;
            public const int _5 = 5;
        }

        public static class _RSMOVisit
        {
            /// <summary>
            /// RSMOVisit runs from 1 to 4; as with RPOLISVisit, 0 matches none of these aliases.
            /// </summary>
            public const int _1 = 1;
            public const int _2 = 2;
            public const int _3 = 3;
            public const int _4 = 4;
        }

        #endregion

    }
}
