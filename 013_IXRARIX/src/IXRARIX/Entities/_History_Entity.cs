/*
 * Defines three persistence entities for the GEst object model: INSURED_POLICY_HISTORY,
 * OLD_PERSON_HISTORY and POLICY_HISTORY, each derived from IESDataObject. Every class keeps the
 * names of its fields as string constants and exposes them as typed properties that look up the
 * base-class Fields collection by those names. The KernelGetObject overrides let the base
 * machinery build more instances of the concrete type. The static GetInstance methods fetch or
 * create instances by the _Entity key, either through a given Apartment or through BaseObject when
 * none is passed. Parallel StepString statics and nested constant classes give ready-made field
 * names and choice-field values.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using GEst.Attributes;
using GEst.Description;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Expression;
using static GEst.Expression.LogicOperator;
using RaldaVia.Entities;

namespace IXRARIX.Entities
{
/// <summary>
/// Полис застрахованного - история  изменений
/// </summary>
[Serializable]
public class INSURED_POLICY_HISTORY : IESDataObject
{
    /// <summary>
    /// Names prefixed with "a" are keys for plain-value fields; each string must match a key in
    /// Fields, because every property below casts Fields[name]. Renaming a value here without the
    /// matching StepString below leaves the two out of sync.
    /// </summary>
    public const string aInsuredPolicyID = "InsuredPolicyID";
    public const string aDateBegin = "DateBegin";
    public const string aDateEnd = "DateEnd";
    public const string aDateStop = "DateStop";
    public const string aBlankNumber = "BlankNumber";
    public const string aLastName = "LastName";
    public const string aFirstName = "FirstName";
    public const string aPatronymic = "Patronymic";
    public const string aBirhday = "Birhday";
    public const string aFIO = "FIO";
    public const string aPrLastName = "PrLastName";
    public const string aPrFirstName = "PrFirstName";
    public const string aPrPatronymic = "PrPatronymic";
    public const string aEditDate = "EditDate";
    public const string aCOMMENT = "COMMENT";
    public const string aIsReturn = "IsReturn";
    public const string aEqualAddresses = "EqualAddresses";
    public const string aPhoto = "Photo";
    public const string aSignat = "Signat";
    public const string aBOMJ = "BOMJ";
    public const string aPrAddress = "PrAddress";
    public const string aPrBirhday = "PrBirhday";
    public const string aMR = "MR";
    public const string aHistoryID = "HistoryID";
    /// <summary>
    /// Names prefixed with "ch" key the ChoiceField properties; the integer values they accept are
    /// listed in the nested static classes at the end of this class.
    /// </summary>
    public const string chERP = "ERP";
    public const string chInsuredPolicyType = "InsuredPolicyType";
    public const string chCurrentState = "CurrentState";
    public const string chGosznakStatus = "GosznakStatus";
    public const string chPrType = "PrType";
    public const string chDOST = "DOST";
    /// <summary>
    /// Names prefixed with "p" key reference fields whose Value holds another entity object; their
    /// properties unwrap and cast that Value instead of returning the field.
    /// </summary>
    public const string pInsured = "Insured";
    public const string pPolicy = "Policy";
    public const string pSex = "Sex";
    public const string pChangeReason = "ChangeReason";
    public const string pOksm = "Oksm";
    public const string pADDRES_G = "ADDRES_G";
    public const string pADDRES_P = "ADDRES_P";
    public const string pPolicyContract = "PolicyContract";
    public const string pDocument = "Document";
    public const string pOldDocument = "OldDocument";
    public const string pPrDocument = "PrDocument";
    public const string pOOksm = "OOksm";
    public const string pOBOksm = "OBOksm";
    public const string pSMO = "SMO";
    public const string pSocialStatus = "SocialStatus";
    public const string pBranch = "Branch";
    public const string pForeignDocument = "ForeignDocument";
    public const string pUsers = "Users";
    public const string pIssuingPoint = "IssuingPoint";
    public const string pWorker = "Worker";
    public const string pCategory = "Category";
    public const string pIssueType = "IssueType";
    public const string pLinkedPolicy = "LinkedPolicy";
    public const string pChangeType = "ChangeType";
    public const string pChangeset = "Changeset";
    /// <summary>
    /// Text equal to the class summary, available as a compile-time constant.
    /// </summary>
    public const string ObjectDescription = "Полис застрахованного - история  изменений";
    /// <summary>
    /// Entity key passed to every GetInstance lookup; it must equal the literal in the public
    /// constructor, or instances created by the two routes would carry different data names.
    /// </summary>
    public const string _Entity = "IES.INSURED_POLICY_HISTORY";
    /// <summary>
    /// Parameterless construction fixes the data name to the same string as _Entity.
    /// </summary>
    public INSURED_POLICY_HISTORY( )
        :
        base( "IES.INSURED_POLICY_HISTORY" )
    {
    }

    /// <summary>
    /// Used by the parameterless KernelGetObject to copy an existing instance's DataName onto a new
    /// object.
    /// </summary>
    protected INSURED_POLICY_HISTORY( string DataName )
        :
        base( DataName )
    {
    }

    /// <summary>
    /// Used by the three-argument KernelGetObject so the base class can bind a new instance to a
    /// description, an Apartment and a primary key value.
    /// </summary>
    protected INSURED_POLICY_HISTORY( GEst.Description.IObjectDescription od, Apartment apartment, object pkValue )
        :
        base( od, apartment, pkValue )
    {
    }

    /// <summary>
    /// Serialization constructor that passes the stored state straight to the base class; any
    /// fields added to this class would need their own handling here.
    /// </summary>
    protected INSURED_POLICY_HISTORY( SerializationInfo info, StreamingContext context )
        :
        base( info, context )
    {
    }

    /// <summary>
    /// Factory override: the base class calls it when it needs a typed instance for a given
    /// description, apartment and key, and gets back an INSURED_POLICY_HISTORY rather than a plain
    /// BaseObject.
    /// </summary>
    protected override BaseObject KernelGetObject( GEst.Description.IObjectDescription od, Apartment apartment, object pkValue )
    {
        return new INSURED_POLICY_HISTORY( od, apartment, pkValue );
    }

    /// <summary>
    /// Builds the new instance with this object's DataName, not the fixed _Entity string, so an
    /// instance created under another data name keeps that name.
    /// </summary>
    protected override BaseObject KernelGetObject()
    {
        return new INSURED_POLICY_HISTORY( DataName );
    }

    /// <summary>
    /// Plain-value properties return the Field object itself, not its value, so the property is
    /// read-only, but callers still read or change the stored value through the returned field. A
    /// cast to the wrong field type throws InvalidCastException on access.
    /// </summary>
    public  GuidField InsuredPolicyID { get { return (GuidField) Fields[aInsuredPolicyID]; } }
    public  DateTimeField DateBegin { get { return (DateTimeField) Fields[aDateBegin]; } }
    public  DateTimeField DateEnd { get { return (DateTimeField) Fields[aDateEnd]; } }
    public  DateTimeField DateStop { get { return (DateTimeField) Fields[aDateStop]; } }
    public  StringField BlankNumber { get { return (StringField) Fields[aBlankNumber]; } }
    public  StringField LastName { get { return (StringField) Fields[aLastName]; } }
    public  StringField FirstName { get { return (StringField) Fields[aFirstName]; } }
    public  StringField Patronymic { get { return (StringField) Fields[aPatronymic]; } }
    public  DateTimeField Birhday { get { return (DateTimeField) Fields[aBirhday]; } }
    public  StringField FIO { get { return (StringField) Fields[aFIO]; } }
    public  StringField PrLastName { get { return (StringField) Fields[aPrLastName]; } }
    public  StringField PrFirstName { get { return (StringField) Fields[aPrFirstName]; } }
    public  StringField PrPatronymic { get { return (StringField) Fields[aPrPatronymic]; } }
    public  DateTimeField EditDate { get { return (DateTimeField) Fields[aEditDate]; } }
    public  StringField COMMENT { get { return (StringField) Fields[aCOMMENT]; } }
    public  BoolField IsReturn { get { return (BoolField) Fields[aIsReturn]; } }
    public  BoolField EqualAddresses { get { return (BoolField) Fields[aEqualAddresses]; } }
    public  StringField Photo { get { return (StringField) Fields[aPhoto]; } }
    public  StringField Signat { get { return (StringField) Fields[aSignat]; } }
    public  BoolField BOMJ { get { return (BoolField) Fields[aBOMJ]; } }
    public  StringField PrAddress { get { return (StringField) Fields[aPrAddress]; } }
    public  DateTimeField PrBirhday { get { return (DateTimeField) Fields[aPrBirhday]; } }
    public  StringField MR { get { return (StringField) Fields[aMR]; } }
    /// <summary>
    /// HistoryID is an IntField, while the row's InsuredPolicyID key field is a GuidField.
    /// </summary>
    public  IntField HistoryID { get { return (IntField) Fields[aHistoryID]; } }
    /// <summary>
    /// Choice properties also return the field object; compare its value with the constants in the
    /// matching nested class, for example _CurrentState._2.
    /// </summary>
    public  ChoiceField ERP { get { return (ChoiceField) Fields[chERP]; } }
    public  ChoiceField InsuredPolicyType { get { return (ChoiceField) Fields[chInsuredPolicyType]; } }
    public  ChoiceField CurrentState { get { return (ChoiceField) Fields[chCurrentState]; } }
    public  ChoiceField GosznakStatus { get { return (ChoiceField) Fields[chGosznakStatus]; } }
    public  ChoiceField PrType { get { return (ChoiceField) Fields[chPrType]; } }
    public  ChoiceField DOST { get { return (ChoiceField) Fields[chDOST]; } }
    /// <summary>
    /// Reference properties unwrap Fields[key].Value and cast it. A null Value passes through the
    /// cast as null, while an object of another type throws InvalidCastException. The setter stores
    /// the object in the same field.
    /// </summary>
    public INSURED Insured { get { return (INSURED)Fields[pInsured].Value; } set { Fields[pInsured].Value = value; } }
    public POLICY Policy { get { return (POLICY)Fields[pPolicy].Value; } set { Fields[pPolicy].Value = value; } }
    public V005_SEX Sex { get { return (V005_SEX)Fields[pSex].Value; } set { Fields[pSex].Value = value; } }
    public R001_CHANGE_REASON ChangeReason { get { return (R001_CHANGE_REASON)Fields[pChangeReason].Value; } set { Fields[pChangeReason].Value = value; } }
    public O001_OKSM Oksm { get { return (O001_OKSM)Fields[pOksm].Value; } set { Fields[pOksm].Value = value; } }
    /// <summary>
    /// ADDRES_G and ADDRES_P share the ADDRESS type and differ only by field key, so mixing up the
    /// two keys compiles without error.
    /// </summary>
    public ADDRESS ADDRES_G { get { return (ADDRESS)Fields[pADDRES_G].Value; } set { Fields[pADDRES_G].Value = value; } }
    public ADDRESS ADDRES_P { get { return (ADDRESS)Fields[pADDRES_P].Value; } set { Fields[pADDRES_P].Value = value; } }
    public POLICY_CONTRACT PolicyContract { get { return (POLICY_CONTRACT)Fields[pPolicyContract].Value; } set { Fields[pPolicyContract].Value = value; } }
    /// <summary>
    /// Document, OldDocument, PrDocument and ForeignDocument all hold DOCUMENT objects and differ
    /// only by the key they read.
    /// </summary>
    public DOCUMENT Document { get { return (DOCUMENT)Fields[pDocument].Value; } set { Fields[pDocument].Value = value; } }
    public DOCUMENT OldDocument { get { return (DOCUMENT)Fields[pOldDocument].Value; } set { Fields[pOldDocument].Value = value; } }
    public DOCUMENT PrDocument { get { return (DOCUMENT)Fields[pPrDocument].Value; } set { Fields[pPrDocument].Value = value; } }
    /// <summary>
    /// OOksm and OBOksm use the same O001_OKSM type as Oksm but are stored under separate keys.
    /// </summary>
    public O001_OKSM OOksm { get { return (O001_OKSM)Fields[pOOksm].Value; } set { Fields[pOOksm].Value = value; } }
    public O001_OKSM OBOksm { get { return (O001_OKSM)Fields[pOBOksm].Value; } set { Fields[pOBOksm].Value = value; } }
    public F002_SMO SMO { get { return (F002_SMO)Fields[pSMO].Value; } set { Fields[pSMO].Value = value; } }
    public SOCIAL_STATUS SocialStatus { get { return (SOCIAL_STATUS)Fields[pSocialStatus].Value; } set { Fields[pSocialStatus].Value = value; } }
    public BRANCH Branch { get { return (BRANCH)Fields[pBranch].Value; } set { Fields[pBranch].Value = value; } }
    public DOCUMENT ForeignDocument { get { return (DOCUMENT)Fields[pForeignDocument].Value; } set { Fields[pForeignDocument].Value = value; } }
    public USERS Users { get { return (USERS)Fields[pUsers].Value; } set { Fields[pUsers].Value = value; } }
    public F013_ISSUING_POINT IssuingPoint { get { return (F013_ISSUING_POINT)Fields[pIssuingPoint].Value; } set { Fields[pIssuingPoint].Value = value; } }
    public WORKER Worker { get { return (WORKER)Fields[pWorker].Value; } set { Fields[pWorker].Value = value; } }
    public V013_CATEGORY Category { get { return (V013_CATEGORY)Fields[pCategory].Value; } set { Fields[pCategory].Value = value; } }
    public ISSUE_TYPE IssueType { get { return (ISSUE_TYPE)Fields[pIssueType].Value; } set { Fields[pIssueType].Value = value; } }
    /// <summary>
    /// LinkedPolicy holds an INSURED_POLICY, the same type that OLD_PERSON_HISTORY.InsuredPolicy
    /// references.
    /// </summary>
    public INSURED_POLICY LinkedPolicy { get { return (INSURED_POLICY)Fields[pLinkedPolicy].Value; } set { Fields[pLinkedPolicy].Value = value; } }
    /// <summary>
    /// ChangeType and Changeset come from RaldaVia.Entities and tie this history row to the change set
    /// that produced it. The same pair appears on every history entity in this file.
    /// </summary>
    public RaldaVia.Entities.ENUMS ChangeType { get { return (RaldaVia.Entities.ENUMS)Fields[pChangeType].Value; } set { Fields[pChangeType].Value = value; } }
    public RaldaVia.Entities.CHANGESET Changeset { get { return (RaldaVia.Entities.CHANGESET)Fields[pChangeset].Value; } set { Fields[pChangeset].Value = value; } }
    /// <summary>
    /// When apartment is null, the lookup falls back to the static BaseObject.GetInstance;
    /// otherwise the given Apartment serves it. Calling GetInstance() with no arguments picks this
    /// overload with isNew true, since the other overload requires a key.
    /// </summary>
    public static INSURED_POLICY_HISTORY GetInstance(bool isNew = true, Apartment apartment = null)
    {
        if (apartment == null) {
            return (INSURED_POLICY_HISTORY)BaseObject.GetInstance(_Entity, isNew);
        }
        return (INSURED_POLICY_HISTORY)apartment.GetInstance(_Entity, isNew);
    }
    /// <summary>
    /// Overload resolution decides between new and existing instances: GetInstance(5) binds here
    /// because int converts to object but not to bool, while GetInstance(true) binds to the isNew
    /// overload. A bool boxed in an object variable comes here as a primary key. If the source
    /// returns another type for _Entity, the cast throws.
    /// </summary>
    public static INSURED_POLICY_HISTORY GetInstance(object primaryKey, Apartment apartment = null)
    {
        if (apartment == null) {
            return (INSURED_POLICY_HISTORY)BaseObject.GetInstance(_Entity, primaryKey);
        }
        return (INSURED_POLICY_HISTORY)apartment.GetInstance(_Entity, primaryKey);
    }
#region static
    /// <summary>
    /// Field names prebuilt once as StepString objects when the type initializes, so code can refer
    /// to a field without building a new StepString each time. Each string matches the constant
    /// with the same suffix above.
    /// </summary>
    public static readonly StepString siaInsuredPolicyID = new StepString("InsuredPolicyID");
    public static readonly StepString siaDateBegin = new StepString("DateBegin");
    public static readonly StepString siaDateEnd = new StepString("DateEnd");
    public static readonly StepString siaDateStop = new StepString("DateStop");
    public static readonly StepString siaBlankNumber = new StepString("BlankNumber");
    public static readonly StepString siaLastName = new StepString("LastName");
    public static readonly StepString siaFirstName = new StepString("FirstName");
    public static readonly StepString siaPatronymic = new StepString("Patronymic");
    public static readonly StepString siaBirhday = new StepString("Birhday");
    public static readonly StepString siaFIO = new StepString("FIO");
    public static readonly StepString siaPrLastName = new StepString("PrLastName");
    public static readonly StepString siaPrFirstName = new StepString("PrFirstName");
    public static readonly StepString siaPrPatronymic = new StepString("PrPatronymic");
    public static readonly StepString siaEditDate = new StepString("EditDate");
    public static readonly StepString siaCOMMENT = new StepString("COMMENT");
    public static readonly StepString siaIsReturn = new StepString("IsReturn");
    public static readonly StepString siaEqualAddresses = new StepString("EqualAddresses");
    public static readonly StepString siaPhoto = new StepString("Photo");
    public static readonly StepString siaSignat = new StepString("Signat");
    public static readonly StepString siaBOMJ = new StepString("BOMJ");
    public static readonly StepString siaPrAddress = new StepString("PrAddress");
    public static readonly StepString siaPrBirhday = new StepString("PrBirhday");
    public static readonly StepString siaMR = new StepString("MR");
    public static readonly StepString siaHistoryID = new StepString("HistoryID");
    /// <summary>
    /// The "sich" and "sip" entries mirror the choice and reference name constants in the same way.
    /// </summary>
    public static readonly StepString sichERP = new StepString("ERP");
    public static readonly StepString sichInsuredPolicyType = new StepString("InsuredPolicyType");
    public static readonly StepString sichCurrentState = new StepString("CurrentState");
    public static readonly StepString sichGosznakStatus = new StepString("GosznakStatus");
    public static readonly StepString sichPrType = new StepString("PrType");
    public static readonly StepString sichDOST = new StepString("DOST");
    public static readonly StepString sipInsured = new StepString("Insured");
    public static readonly StepString sipPolicy = new StepString("Policy");
    public static readonly StepString sipSex = new StepString("Sex");
    public static readonly StepString sipChangeReason = new StepString("ChangeReason");
    public static readonly StepString sipOksm = new StepString("Oksm");
    public static readonly StepString sipADDRES_G = new StepString("ADDRES_G");
    public static readonly StepString sipADDRES_P = new StepString("ADDRES_P");
    public static readonly StepString sipPolicyContract = new StepString("PolicyContract");
    public static readonly StepString sipDocument = new StepString("Document");
    public static readonly StepString sipOldDocument = new StepString("OldDocument");
    public static readonly StepString sipPrDocument = new StepString("PrDocument");
    public static readonly StepString sipOOksm = new StepString("OOksm");
    public static readonly StepString sipOBOksm = new StepString("OBOksm");
    public static readonly StepString sipSMO = new StepString("SMO");
    public static readonly StepString sipSocialStatus = new StepString("SocialStatus");
    public static readonly StepString sipBranch = new StepString("Branch");
    public static readonly StepString sipForeignDocument = new StepString("ForeignDocument");
    public static readonly StepString sipUsers = new StepString("Users");
    public static readonly StepString sipIssuingPoint = new StepString("IssuingPoint");
    public static readonly StepString sipWorker = new StepString("Worker");
    public static readonly StepString sipCategory = new StepString("Category");
    public static readonly StepString sipIssueType = new StepString("IssueType");
    public static readonly StepString sipLinkedPolicy = new StepString("LinkedPolicy");
    public static readonly StepString sipChangeType = new StepString("ChangeType");
    public static readonly StepString sipChangeset = new StepString("Changeset");
#endregion
    /// <summary>
    /// Permitted integer values of the CurrentState choice field. Each constant is named after its
    /// own number, so the name adds nothing beyond the value.
    /// </summary>
    public static class _CurrentState {
    	public const int _0 = 0;
    	public const int _1 = 1;
    	public const int _2 = 2;
    	public const int _3 = 3;
    }
    /// <summary>
    /// DOST values are distinct powers of two from 2 to 64. If several are ORed together, the
    /// result stays unique, for example 2 | 8 = 10, which no single value equals.
    /// </summary>
    public static class _DOST {
    	public const int _2 = 2;
    	public const int _4 = 4;
    	public const int _8 = 8;
    	public const int _16 = 16;
    	public const int _32 = 32;
    	public const int _64 = 64;
    }
    /// <summary>
    /// Permitted values of the ERP choice field: 0 and 1.
    /// </summary>
    public static class _ERP {
    	public const int _0 = 0;
    	public const int _1 = 1;
    }
    /// <summary>
    /// Permitted values of the GosznakStatus choice field: 0 through 5.
    /// </summary>
    public static class _GosznakStatus {
    	public const int _0 = 0;
    	public const int _1 = 1;
    	public const int _2 = 2;
    	public const int _3 = 3;
    	public const int _4 = 4;
    	public const int _5 = 5;
    }
    /// <summary>
    /// The InsuredPolicyType values are not consecutive (570, 588, 628), so range checks such as
    /// "less than 3" do not apply to this field.
    /// </summary>
    public static class _InsuredPolicyType {
    	public const int _570 = 570;
    	public const int _588 = 588;
    	public const int _628 = 628;
    }
    /// <summary>
    /// Permitted values of the PrType choice field: 0 through 2.
    /// </summary>
    public static class _PrType {
    	public const int _0 = 0;
    	public const int _1 = 1;
    	public const int _2 = 2;
    }
}

/// <summary>
/// Сведения о прежних персональных данных застрахованного лица - история изменений
/// </summary>
[Serializable]
public class OLD_PERSON_HISTORY : IESDataObject
{
    /// <summary>
    /// Field keys for this entity. The birth date key here is spelled "Birthday", unlike "Birhday"
    /// in INSURED_POLICY_HISTORY, so name constants from the two classes are not interchangeable.
    /// </summary>
    public const string aOldPersonID = "OldPersonID";
    public const string aLastName = "LastName";
    public const string aFirstName = "FirstName";
    public const string aPatronymic = "Patronymic";
    public const string aBirthday = "Birthday";
    public const string aMR = "MR";
    public const string aENP = "ENP";
    public const string aHistoryID = "HistoryID";
    /// <summary>
    /// The reference keys follow the same "p" convention; the sex reference is keyed "V005Sex" here
    /// but "Sex" in INSURED_POLICY_HISTORY.
    /// </summary>
    public const string pV005Sex = "V005Sex";
    public const string pInsuredPolicy = "InsuredPolicy";
    public const string pChangeType = "ChangeType";
    public const string pChangeset = "Changeset";
    /// <summary>
    /// _Entity below must stay equal to the literal in the public constructor for the same reason
    /// as in INSURED_POLICY_HISTORY.
    /// </summary>
    public const string ObjectDescription = "Сведения о прежних персональных данных застрахованного лица - история изменений";
    public const string _Entity = "IES.OLD_PERSON_HISTORY";
    /// <summary>
    /// Fixes the data name to the _Entity string.
    /// </summary>
    public OLD_PERSON_HISTORY( )
        :
        base( "IES.OLD_PERSON_HISTORY" )
    {
    }

    /// <summary>
    /// Lets KernelGetObject() give a copy this instance's DataName.
    /// </summary>
    protected OLD_PERSON_HISTORY( string DataName )
        :
        base( DataName )
    {
    }

    /// <summary>
    /// Binds a new instance to a description, an Apartment and a primary key; used by the matching
    /// KernelGetObject.
    /// </summary>
    protected OLD_PERSON_HISTORY( GEst.Description.IObjectDescription od, Apartment apartment, object pkValue )
        :
        base( od, apartment, pkValue )
    {
    }

    /// <summary>
    /// Hands the serialized state to the base class without reading anything here.
    /// </summary>
    protected OLD_PERSON_HISTORY( SerializationInfo info, StreamingContext context )
        :
        base( info, context )
    {
    }

    /// <summary>
    /// Returns the concrete type so instances the base class creates by description expose the
    /// typed properties below.
    /// </summary>
    protected override BaseObject KernelGetObject( GEst.Description.IObjectDescription od, Apartment apartment, object pkValue )
    {
        return new OLD_PERSON_HISTORY( od, apartment, pkValue );
    }

    /// <summary>
    /// Carries over DataName rather than _Entity, matching the other classes in this file.
    /// </summary>
    protected override BaseObject KernelGetObject()
    {
        return new OLD_PERSON_HISTORY( DataName );
    }

    #region props
    /// <summary>
    /// As above, these return Field objects, so values are read and written through the returned
    /// field.
    /// </summary>
    public GuidField OldPersonID { get { return (GuidField)Fields[aOldPersonID]; } }
    public StringField LastName { get { return (StringField)Fields[aLastName]; } }
    public StringField FirstName { get { return (StringField)Fields[aFirstName]; } }
    public StringField Patronymic { get { return (StringField)Fields[aPatronymic]; } }
    public DateTimeField Birthday { get { return (DateTimeField)Fields[aBirthday]; } }
    public StringField MR { get { return (StringField)Fields[aMR]; } }
    public StringField ENP { get { return (StringField)Fields[aENP]; } }
    public IntField HistoryID { get { return (IntField)Fields[aHistoryID]; } }
    /// <summary>
    /// Reference properties cast Fields[key].Value: null passes through, and a mismatched type
    /// throws on read.
    /// </summary>
    public V005_SEX V005Sex { get { return (V005_SEX)Fields[pV005Sex].Value; } set { Fields[pV005Sex].Value = value; } }
    /// <summary>
    /// InsuredPolicy holds an INSURED_POLICY object stored under the "InsuredPolicy" key.
    /// </summary>
    public INSURED_POLICY InsuredPolicy { get { return (INSURED_POLICY)Fields[pInsuredPolicy].Value; } set { Fields[pInsuredPolicy].Value = value; } }
    public RaldaVia.Entities.ENUMS ChangeType { get { return (RaldaVia.Entities.ENUMS)Fields[pChangeType].Value; } set { Fields[pChangeType].Value = value; } }
    public RaldaVia.Entities.CHANGESET Changeset { get { return (RaldaVia.Entities.CHANGESET)Fields[pChangeset].Value; } set { Fields[pChangeset].Value = value; } }
	#endregion props

    /// <summary>
    /// A null apartment routes to BaseObject.GetInstance; otherwise the Apartment supplies the
    /// instance. A literal bool argument selects this overload.
    /// </summary>
    public static OLD_PERSON_HISTORY GetInstance(bool isNew = true, Apartment apartment = null)
    {
        if (apartment == null) {
            return (OLD_PERSON_HISTORY)BaseObject.GetInstance(_Entity, isNew);
        }
        return (OLD_PERSON_HISTORY)apartment.GetInstance(_Entity, isNew);
    }

    /// <summary>
    /// Any non-bool argument, or a bool held in an object variable, binds here and is treated as a
    /// primary key.
    /// </summary>
    public static OLD_PERSON_HISTORY GetInstance(object primaryKey, Apartment apartment = null)
    {
        if (apartment == null) {
            return (OLD_PERSON_HISTORY)BaseObject.GetInstance(_Entity, primaryKey);
        }
        return (OLD_PERSON_HISTORY)apartment.GetInstance(_Entity, primaryKey);
    }
#region static
    /// <summary>
    /// StepString forms of the name constants above, created once; keep the spellings identical to
    /// the constants, including "Birthday".
    /// </summary>
    public static readonly StepString siaOldPersonID = new StepString("OldPersonID");
    public static readonly StepString siaLastName = new StepString("LastName");
    public static readonly StepString siaFirstName = new StepString("FirstName");
    public static readonly StepString siaPatronymic = new StepString("Patronymic");
    public static readonly StepString siaBirthday = new StepString("Birthday");
    public static readonly StepString siaMR = new StepString("MR");
    public static readonly StepString siaENP = new StepString("ENP");
    public static readonly StepString siaHistoryID = new StepString("HistoryID");
    public static readonly StepString sipV005Sex = new StepString("V005Sex");
    public static readonly StepString sipInsuredPolicy = new StepString("InsuredPolicy");
    public static readonly StepString sipChangeType = new StepString("ChangeType");
    public static readonly StepString sipChangeset = new StepString("Changeset");
#endregion
}

/// <summary>
/// Полис - история изменений
/// </summary>
[Serializable]
public class POLICY_HISTORY : IESDataObject
{
    /// <summary>
    /// Only four plain-value keys and three reference keys; PolicyID is the Guid field and
    /// HistoryID the integer one.
    /// </summary>
    public const string aPolicyID = "PolicyID";
    public const string aSeries = "Series";
    public const string aNumber = "Number";
    public const string aHistoryID = "HistoryID";
    /// <summary>
    /// OmsType is the only reference field specific to this entity; it holds an F008_OMS_TYPE.
    /// </summary>
    public const string pOmsType = "OmsType";
    public const string pChangeType = "ChangeType";
    public const string pChangeset = "Changeset";
    public const string ObjectDescription = "Полис - история изменений";
    /// <summary>
    /// Key used by both GetInstance overloads; it equals the constructor's literal.
    /// </summary>
    public const string _Entity = "IES.POLICY_HISTORY";
    /// <summary>
    /// Sets the data name to the same string as _Entity.
    /// </summary>
    public POLICY_HISTORY( )
        :
        base( "IES.POLICY_HISTORY" )
    {
    }

    /// <summary>
    /// Receives an existing instance's DataName from KernelGetObject().
    /// </summary>
    protected POLICY_HISTORY( string DataName )
        :
        base( DataName )
    {
    }

    /// <summary>
    /// Builds an instance bound to a description, an Apartment and a primary key value for the base
    /// factory path.
    /// </summary>
    protected POLICY_HISTORY( GEst.Description.IObjectDescription od, Apartment apartment, object pkValue )
        :
        base( od, apartment, pkValue )
    {
    }

    /// <summary>
    /// Forwards serialization state to the base class unchanged.
    /// </summary>
    protected POLICY_HISTORY( SerializationInfo info, StreamingContext context )
        :
        base( info, context )
    {
    }

    /// <summary>
    /// Lets the base class produce POLICY_HISTORY objects when it loads by description and key.
    /// </summary>
    protected override BaseObject KernelGetObject( GEst.Description.IObjectDescription od, Apartment apartment, object pkValue )
    {
        return new POLICY_HISTORY( od, apartment, pkValue );
    }

    /// <summary>
    /// Reuses this object's DataName for the new instance.
    /// </summary>
    protected override BaseObject KernelGetObject()
    {
        return new POLICY_HISTORY( DataName );
    }

    /// <summary>
    /// Series and Number are separate StringFields; any combined form of the two has to be built by
    /// the caller.
    /// </summary>
    public GuidField PolicyID { get { return (GuidField) Fields[aPolicyID]; } }
    public StringField Series { get { return (StringField) Fields[aSeries]; } }
    public StringField Number { get { return (StringField) Fields[aNumber]; } }
    public IntField HistoryID { get { return (IntField) Fields[aHistoryID]; } }
    /// <summary>
    /// The cast throws if the stored Value is not an F008_OMS_TYPE; a null Value comes back as
    /// null.
    /// </summary>
    public F008_OMS_TYPE OmsType { get { return (F008_OMS_TYPE)Fields[pOmsType].Value; } set { Fields[pOmsType].Value = value; } }
    public RaldaVia.Entities.ENUMS ChangeType { get { return (RaldaVia.Entities.ENUMS)Fields[pChangeType].Value; } set { Fields[pChangeType].Value = value; } }
    public RaldaVia.Entities.CHANGESET Changeset { get { return (RaldaVia.Entities.CHANGESET)Fields[pChangeset].Value; } set { Fields[pChangeset].Value = value; } }

    /// <summary>
    /// Returns a new or default instance via the Apartment if one is given, otherwise via
    /// BaseObject.
    /// </summary>
    public static POLICY_HISTORY GetInstance(bool isNew = true, Apartment apartment = null)
    {
        if (apartment == null) {
            return (POLICY_HISTORY)BaseObject.GetInstance(_Entity, isNew);
        }
        return (POLICY_HISTORY)apartment.GetInstance(_Entity, isNew);
    }

    /// <summary>
    /// Looks up by primary key; as in the other classes, an int or Guid argument binds here rather
    /// than to the bool overload.
    /// </summary>
    public static POLICY_HISTORY GetInstance(object primaryKey, Apartment apartment = null)
    {
        if (apartment == null) {
            return (POLICY_HISTORY)BaseObject.GetInstance(_Entity, primaryKey);
        }
        return (POLICY_HISTORY)apartment.GetInstance(_Entity, primaryKey);
    }
#region static
    /// <summary>
    /// StepString copies of this class's field names; they must stay equal to the constants above.
    /// </summary>
    public static readonly StepString siaPolicyID = new StepString("PolicyID");
    public static readonly StepString siaSeries = new StepString("Series");
    public static readonly StepString siaNumber = new StepString("Number");
    public static readonly StepString siaHistoryID = new StepString("HistoryID");
    public static readonly StepString sipOmsType = new StepString("OmsType");
    public static readonly StepString sipChangeType = new StepString("ChangeType");
    public static readonly StepString sipChangeset = new StepString("Changeset");
#endregion
}

}
