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
	/// IES.INSURANCE_AFFILIATION_HISTORY: 
	/// <para>
	/// История страховых принадлежностей
	/// </para>
	/// </summary>
	[Serializable]
	public class INSURANCE_AFFILIATION_HISTORY : IESDataObject
	{
		#region Constants

		/// <summary>
		/// InsuranceAffiliationHistoryID
		/// </summary>
		public const string aInsuranceAffiliationHistoryID = "InsuranceAffiliationHistoryID";
		/// <summary>
		/// EnpNumber
		/// </summary>
		public const string aEnpNumber = "EnpNumber";
		/// <summary>
		/// TfomsCode
		/// </summary>
		public const string aTfomsCode = "TfomsCode";
		/// <summary>
		/// SchetZap
		/// </summary>
		public const string pSchetZap = "SchetZap";
		/// <summary>
		/// FomsMessage
		/// </summary>
		public const string pFomsMessage = "FomsMessage";
		/// <summary>
		/// InsuranceAffilatiion
		/// </summary>
		public const string cInsuranceAffilatiion = "InsuranceAffilatiion";
		/// <summary>
		/// Имя Entity	
		/// </summary>
		public new const string ObjectDescription = "История страховых принадлежностей";

		/// <summary>
		/// Сущность
		/// </summary>
		public new const string _Entity = "IES.INSURANCE_AFFILIATION_HISTORY";
		#endregion

		#region Схема

		#endregion	
	
		#region Constructors

		/// <summary>
		///  Конструктор для создания новых объявлений
		/// </summary>
		public INSURANCE_AFFILIATION_HISTORY() : base("IES.INSURANCE_AFFILIATION_HISTORY") { }	

		/// <summary>
		/// Конструктор для наследников. Для работы с дополнительными полями
		/// </summary>
		protected INSURANCE_AFFILIATION_HISTORY(string DataName) : base(DataName) { }
		/// <summary>
		/// Конструктор
		/// </summary>
		protected INSURANCE_AFFILIATION_HISTORY(IObjectDescription od, Apartment apartment, object pkValue) : base(od,apartment,pkValue) {}
		/// <summary>
		/// Конструктор для Generic сериализации
		/// </summary>
		protected INSURANCE_AFFILIATION_HISTORY(SerializationInfo info, StreamingContext context) : base(info,context){}

		/// <summary>
		/// Must return this class, so objects the kernel builds for an apartment and key have this
		/// type and the GetInstance casts hold.
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue) { return new INSURANCE_AFFILIATION_HISTORY(od,apartment ,pkValue); }

		/// <summary>
		/// DataName keeps a subclass's own entity name, but the object created is still this class.
		/// A subclass needs its own override of both factories.
		/// </summary>
		protected override BaseObject KernelGetObject() { return new INSURANCE_AFFILIATION_HISTORY(DataName); }

		#endregion	
		

		#region Поля объекта
		/// <summary>
		/// InsuranceAffiliationHistoryID
		/// </summary>
		public GuidField InsuranceAffiliationHistoryID { get => (GuidField)Fields[aInsuranceAffiliationHistoryID]; }
										
		/// <summary>
		/// EnpNumber
		/// </summary>
		public StringField EnpNumber { get => (StringField)Fields[aEnpNumber]; }
									 
		/// <summary>
		/// TfomsCode
		/// </summary>
		public StringField TfomsCode { get => (StringField)Fields[aTfomsCode]; }
									 
		/// <summary>
		/// SchetZap
		/// </summary>
		public SCHET_ZAP SchetZap
		{
			// SchetZap and FomsMessage exist on both this history and INSURANCE_AFFILATIION.
			// Nothing in this class keeps the two copies equal.
			get => (SCHET_ZAP)Fields[pSchetZap].Value;
			set => Fields[pSchetZap].Value = value;
		}
									 
		/// <summary>
		/// FomsMessage
		/// </summary>
		public FOMS_MESSAGE_TYPE_ZP FomsMessage
		{
			// Direct cast: an unset reference returns null, and another class throws
			// InvalidCastException.
			get => (FOMS_MESSAGE_TYPE_ZP)Fields[pFomsMessage].Value;
			set => Fields[pFomsMessage].Value = value;
		}
									 

		#endregion


		#region Методы

		/// <summary>
		/// Получить экземпляр объавления
		/// </summary>
		/// <param name="isNew">Признак нового объявления, true - новое</param>
		/// <param name="apartment">Квартира.</param>
		public static INSURANCE_AFFILIATION_HISTORY GetInstance(bool isNew=true, Apartment apartment=null)
		{
			// A null apartment uses the shared BaseObject registry; otherwise the given
			// apartment's. A bool argument binds to this overload, so pass a bool key typed as
			// object.
			if(apartment == null)
				return (INSURANCE_AFFILIATION_HISTORY)BaseObject.GetInstance(_Entity, isNew);
			else
	return (INSURANCE_AFFILIATION_HISTORY)apartment.GetInstance(_Entity, isNew);
		}
		/// <summary>
		/// Получить экземпляр объавления по ключу
		/// </summary>
		/// <param name="primaryKey">Ключевое поле Entity</param>
		/// <param name="apartment">Квартира.</param>
		public static INSURANCE_AFFILIATION_HISTORY GetInstance(object primaryKey, Apartment apartment=null)
		{
			// Key lookup. The cast throws if the entity name maps to another class.
			if(apartment == null)
				return (INSURANCE_AFFILIATION_HISTORY)BaseObject.GetInstance(_Entity, primaryKey);
			else
	return (INSURANCE_AFFILIATION_HISTORY)apartment.GetInstance(_Entity, primaryKey);
		}
		#endregion

		#region Поля связи


		/// <summary>
		/// Дочерние страховые принадлежности
		/// </summary>
		public ChildList InsuranceAffilatiion { get => (ChildList)Fields[cInsuranceAffilatiion];} 


		#endregion
				
		
		#region Hst expression operands
		/// <summary>
		/// InsuranceAffiliationHistoryID
		/// </summary>
		public static readonly Hst.StepString
			siaInsuranceAffiliationHistoryID = new Hst.StepString(aInsuranceAffiliationHistoryID);

		/// <summary>
		/// EnpNumber
		/// </summary>
		public static readonly Hst.StepString
			siaEnpNumber = new Hst.StepString(aEnpNumber);

		/// <summary>
		/// TfomsCode
		/// </summary>
		public static readonly Hst.StepString
			siaTfomsCode = new Hst.StepString(aTfomsCode);

		/// <summary>
		/// SchetZap
		/// </summary>
		public static readonly Hst.StepString
			sipSchetZap = new Hst.StepString(pSchetZap);

		/// <summary>
		/// FomsMessage
		/// </summary>
		public static readonly Hst.StepString
			sipFomsMessage = new Hst.StepString(pFomsMessage);

		/// <summary>
		/// InsuranceAffilatiion
		/// </summary>
		public static readonly Hst.StepString
			sicInsuranceAffilatiion = new Hst.StepString(cInsuranceAffilatiion);

		#endregion
	}
}
