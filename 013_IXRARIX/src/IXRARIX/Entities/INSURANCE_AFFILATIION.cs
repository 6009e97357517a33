using System;
using System.Data.Common;
using System.Runtime.Serialization;
using GEst;
using Hst = GEst.Expression;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Common.Collections;
using GEst.Description;

namespace IXRARIX.Entities
{
	/// <summary>
	/// IES.INSURANCE_AFFILATIION: 
	/// <para>
	/// Страховая принадлежность застрахованного лица
	/// </para>
	/// </summary>
	[Serializable]
	public class INSURANCE_AFFILATIION : IESDataObject
	{
		#region Constants

		/// <summary>
		/// InsuranceAffilatiionID
		/// </summary>
		public const string aInsuranceAffilatiionID = "InsuranceAffilatiionID";
		/// <summary>
		/// EnpNumber
		/// </summary>
		public const string aEnpNumber = "EnpNumber";
		/// <summary>
		/// BeginDate
		/// </summary>
		public const string aBeginDate = "BeginDate";
		/// <summary>
		/// EndDate
		/// </summary>
		public const string aEndDate = "EndDate";
		/// <summary>
		/// TfomsCode
		/// </summary>
		public const string aTfomsCode = "TfomsCode";
		/// <summary>
		/// PolicyType
		/// </summary>
		public const string aPolicyType = "PolicyType";
		/// <summary>
		/// PolicyNumber
		/// </summary>
		public const string aPolicyNumber = "PolicyNumber";
		/// <summary>
		/// PolicySeria
		/// </summary>
		public const string aPolicySeria = "PolicySeria";
		/// <summary>
		/// ReceiveDate
		/// </summary>
		public const string aReceiveDate = "ReceiveDate";
		/// <summary>
		/// AlriToErrorText
		/// </summary>
		public const string aAlriToErrorText = "AlriToErrorText";
		/// <summary>
		/// OGRN
		/// </summary>
		public const string aOGRN = "OGRN";
		/// <summary>
		/// Confidence
		/// </summary>
		public const string aConfidence = "Confidence";
		/// <summary>
		/// CompanyIdType
		/// </summary>
		public const string aCompanyIdType = "CompanyIdType";
		/// <summary>
		/// Birthday
		/// </summary>
		public const string aBirthday = "Birthday";
		/// <summary>
		/// FomsMessage
		/// </summary>
		public const string pFomsMessage = "FomsMessage";
		/// <summary>
		/// SchetZap
		/// </summary>
		public const string pSchetZap = "SchetZap";
		/// <summary>
		/// SMO
		/// </summary>
		public const string pSMO = "SMO";
		/// <summary>
		/// InsuranceAffiliationHistory
		/// </summary>
		public const string pInsuranceAffiliationHistory = "InsuranceAffiliationHistory";
		/// <summary>
		/// Sex
		/// </summary>
		public const string pSex = "Sex";
		/// <summary>
		/// Имя Entity	
		/// </summary>
		public new const string ObjectDescription = "Страховая принадлежность застрахованного лица";

		/// <summary>
		/// Сущность
		/// </summary>
		public new const string _Entity = "IES.INSURANCE_AFFILATIION";
		#endregion

		#region Схема

		#endregion	
	
		#region Constructors

		/// <summary>
		///  Конструктор для создания новых объявлений
		/// </summary>
		public INSURANCE_AFFILATIION() : base("IES.INSURANCE_AFFILATIION") { }	

		/// <summary>
		/// Конструктор для наследников. Для работы с дополнительными полями
		/// </summary>
		protected INSURANCE_AFFILATIION(string DataName) : base(DataName) { }
		/// <summary>
		/// Конструктор
		/// </summary>
		protected INSURANCE_AFFILATIION(IObjectDescription od, Apartment apartment, object pkValue) : base(od,apartment,pkValue) {}
		/// <summary>
		/// Конструктор для Generic сериализации
		/// </summary>
		protected INSURANCE_AFFILATIION(SerializationInfo info, StreamingContext context) : base(info,context){}

		/// <summary>
		/// Must return this class, so objects the kernel builds for an apartment and key are
		/// INSURANCE_AFFILATIION. A base type here would make every GetInstance cast below throw.
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue) { return new INSURANCE_AFFILATIION(od,apartment ,pkValue); }

		/// <summary>
		/// Uses DataName, not _Entity, so a subclass created with its own entity name keeps it. The
		/// instance is still this class, so that subclass must override both factories again.
		/// </summary>
		protected override BaseObject KernelGetObject() { return new INSURANCE_AFFILATIION(DataName); }

		#endregion	
		

		#region Поля объекта
		/// <summary>
		/// InsuranceAffilatiionID
		/// </summary>
		public GuidField InsuranceAffilatiionID { get => (GuidField)Fields[aInsuranceAffilatiionID]; }
										
		/// <summary>
		/// EnpNumber
		/// </summary>
		public StringField EnpNumber { get => (StringField)Fields[aEnpNumber]; }
									 
		/// <summary>
		/// BeginDate
		/// </summary>
		public DateTimeField BeginDate { get => (DateTimeField)Fields[aBeginDate]; }
									 
		/// <summary>
		/// EndDate
		/// </summary>
		public DateTimeField EndDate { get => (DateTimeField)Fields[aEndDate]; }
									 
		/// <summary>
		/// TfomsCode
		/// </summary>
		public StringField TfomsCode { get => (StringField)Fields[aTfomsCode]; }
									 
		/// <summary>
		/// PolicyType
		/// </summary>
		public StringField PolicyType { get => (StringField)Fields[aPolicyType]; }
									 
		/// <summary>
		/// PolicyNumber
		/// </summary>
		public StringField PolicyNumber { get => (StringField)Fields[aPolicyNumber]; }
									 
		/// <summary>
		/// PolicySeria
		/// </summary>
		public StringField PolicySeria { get => (StringField)Fields[aPolicySeria]; }
									 
		/// <summary>
		/// ReceiveDate
		/// </summary>
		public DateTimeField ReceiveDate { get => (DateTimeField)Fields[aReceiveDate]; }
									 
		/// <summary>
		/// AlriToErrorText
		/// </summary>
		public StringField AlriToErrorText { get => (StringField)Fields[aAlriToErrorText]; }
									 
		/// <summary>
		/// OGRN
		/// </summary>
		public StringField OGRN { get => (StringField)Fields[aOGRN]; }
									 
		/// <summary>
		/// Confidence
		/// </summary>
		public StringField Confidence { get => (StringField)Fields[aConfidence]; }
									 
		/// <summary>
		/// CompanyIdType
		/// </summary>
		public StringField CompanyIdType { get => (StringField)Fields[aCompanyIdType]; }
									 
		/// <summary>
		/// Birthday
		/// </summary>
		public DateTimeField Birthday { get => (DateTimeField)Fields[aBirthday]; }
									 
		/// <summary>
		/// FomsMessage
		/// </summary>
		public FOMS_MESSAGE_TYPE_ZP FomsMessage
		{
			// Direct cast: an unset reference comes back as null, and a value of another class
			// throws InvalidCastException.
			get => (FOMS_MESSAGE_TYPE_ZP)Fields[pFomsMessage].Value;
			set => Fields[pFomsMessage].Value = value;
		}
									 
		/// <summary>
		/// SchetZap
		/// </summary>
		public SCHET_ZAP SchetZap
		{
			// Same pattern as FomsMessage. A null result means no SchetZap record is linked.
			get => (SCHET_ZAP)Fields[pSchetZap].Value;
			set => Fields[pSchetZap].Value = value;
		}
									 
		/// <summary>
		/// InsuranceAffiliationHistory
		/// </summary>
		public INSURANCE_AFFILIATION_HISTORY InsuranceAffiliationHistory
		{
			// INSURANCE_AFFILIATION_HISTORY lists its affiliations in the child list
			// InsuranceAffilatiion. This property is the single-object side of that link and
			// returns null while none is set.
			get => (INSURANCE_AFFILIATION_HISTORY)Fields[pInsuranceAffiliationHistory].Value;
			set => Fields[pInsuranceAffiliationHistory].Value = value;
		}
									 
		/// <summary>
		/// Sex
		/// </summary>
		public V005_SEX Sex
		{
			// Reference to a V005_SEX object rather than a stored code. Callers read the sex
			// through that object, and an unset value is null.
			get => (V005_SEX)Fields[pSex].Value;
			set => Fields[pSex].Value = value;
		}
									 

		#endregion


		#region Методы

		/// <summary>
		/// Получить экземпляр объавления
		/// </summary>
		/// <param name="isNew">Признак нового объявления, true - новое</param>
		/// <param name="apartment">Квартира.</param>
		public static INSURANCE_AFFILATIION GetInstance(bool isNew=true, Apartment apartment=null)
		{
			// A null apartment uses the shared BaseObject registry; otherwise the given apartment
			// creates or returns the instance. A bool argument always binds here, so a bool key
			// must be passed typed as object.
			if(apartment == null)
				return (INSURANCE_AFFILATIION)BaseObject.GetInstance(_Entity, isNew);
			else
	return (INSURANCE_AFFILATIION)apartment.GetInstance(_Entity, isNew);
		}
		/// <summary>
		/// Получить экземпляр объавления по ключу
		/// </summary>
		/// <param name="primaryKey">Ключевое поле Entity</param>
		/// <param name="apartment">Квартира.</param>
		public static INSURANCE_AFFILATIION GetInstance(object primaryKey, Apartment apartment=null)
		{
			// Key lookup. The cast throws if the registry returns another class for this entity
			// name.
			if(apartment == null)
				return (INSURANCE_AFFILATIION)BaseObject.GetInstance(_Entity, primaryKey);
			else
	return (INSURANCE_AFFILATIION)apartment.GetInstance(_Entity, primaryKey);
		}
		#endregion

		#region Поля связи

		/// <summary>
		/// SMO
		/// </summary>
		public F002_SMO SMO
		{
			// Like the other references, the getter casts the stored object directly. Null means
			// no F002_SMO is linked, and a different class throws.
			get => (F002_SMO)Fields[pSMO].Value;
			set => Fields[pSMO].Value = value;
		}
		#endregion

				
		
		#region Hst expression operands
		/// <summary>
		/// InsuranceAffilatiionID
		/// </summary>
		public static readonly Hst.StepString
			siaInsuranceAffilatiionID = new Hst.StepString(aInsuranceAffilatiionID);

		/// <summary>
		/// EnpNumber
		/// </summary>
		public static readonly Hst.StepString
			siaEnpNumber = new Hst.StepString(aEnpNumber);

		/// <summary>
		/// BeginDate
		/// </summary>
		public static readonly Hst.StepString
			siaBeginDate = new Hst.StepString(aBeginDate);

		/// <summary>
		/// EndDate
		/// </summary>
		public static readonly Hst.StepString
			siaEndDate = new Hst.StepString(aEndDate);

		/// <summary>
		/// TfomsCode
		/// </summary>
		public static readonly Hst.StepString
			siaTfomsCode = new Hst.StepString(aTfomsCode);

		/// <summary>
		/// PolicyType
		/// </summary>
		public static readonly Hst.StepString
			siaPolicyType = new Hst.StepString(aPolicyType);

		/// <summary>
		/// PolicyNumber
		/// </summary>
		public static readonly Hst.StepString
			siaPolicyNumber = new Hst.StepString(aPolicyNumber);

		/// <summary>
		/// PolicySeria
		/// </summary>
		public static readonly Hst.StepString
			siaPolicySeria = new Hst.StepString(aPolicySeria);

		/// <summary>
		/// ReceiveDate
		/// </summary>
		public static readonly Hst.StepString
			siaReceiveDate = new Hst.StepString(aReceiveDate);

		/// <summary>
		/// AlriToErrorText
		/// </summary>
		public static readonly Hst.StepString
			siaAlriToErrorText = new Hst.StepString(aAlriToErrorText);

		/// <summary>
		/// OGRN
		/// </summary>
		public static readonly Hst.StepString
			siaOGRN = new Hst.StepString(aOGRN);

		/// <summary>
		/// Confidence
		/// </summary>
		public static readonly Hst.StepString
			siaConfidence = new Hst.StepString(aConfidence);

		/// <summary>
		/// CompanyIdType
		/// </summary>
		public static readonly Hst.StepString
			siaCompanyIdType = new Hst.StepString(aCompanyIdType);

		/// <summary>
		/// Birthday
		/// </summary>
		public static readonly Hst.StepString
			siaBirthday = new Hst.StepString(aBirthday);

		/// <summary>
		/// FomsMessage
		/// </summary>
		public static readonly Hst.StepString
			sipFomsMessage = new Hst.StepString(pFomsMessage);

		/// <summary>
		/// SchetZap
		/// </summary>
		public static readonly Hst.StepString
			sipSchetZap = new Hst.StepString(pSchetZap);

		/// <summary>
		/// SMO
		/// </summary>
		public static readonly Hst.StepString
			sipSMO = new Hst.StepString(pSMO);

		/// <summary>
		/// InsuranceAffiliationHistory
		/// </summary>
		public static readonly Hst.StepString
			sipInsuranceAffiliationHistory = new Hst.StepString(pInsuranceAffiliationHistory);

		/// <summary>
		/// Sex
		/// </summary>
		public static readonly Hst.StepString
			sipSex = new Hst.StepString(pSex);

		#endregion
	}
}
