using System;
using GEst.Common;
using GEst.Common.Collections;
using GEst.Expression;
using RaldaVia.Entities;
using GEst.Common.Fields;

namespace IXRARIX.Entities
{
	/// <summary>
	/// Entity class linking a review request to an invoice record; it has no style, command or
	/// required-attribute overrides.
	/// </summary>
	[Serializable]
	public class  MEDICAL_REQUEST_SCHET : IESDataObject
	{	
		public const string aMedicalRequestSchetID = "MedicalRequestSchetID";
		public const string pMedicalRequest = "MedicalRequest";
		public const string pMedicalExpertiseSchet = "MedicalExpertiseSchet";
		/// <summary>
		/// The entity name must match the base constructor argument and the name used by
		/// GetInstance, or the casts there fail.
		/// </summary>
		public const string ObjectDescription = "Счет в заявке";
		public const string _Entity = "IES.MEDICAL_REQUEST_SCHET";
		
		public MEDICAL_REQUEST_SCHET():
			base("IES.MEDICAL_REQUEST_SCHET")
			{
			}

		protected MEDICAL_REQUEST_SCHET(string DataName):
			base(DataName)
			{
			}

		protected MEDICAL_REQUEST_SCHET(GEst.Description.IObjectDescription od, Apartment apartment, object pkValue):
			base(od, apartment, pkValue)
			{
			}

		protected  MEDICAL_REQUEST_SCHET(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context):
			base(info, context)
			{
			}

		/// <summary>
		/// Factory hook for loading by primary key; it must return this class, since GetInstance
		/// casts the result.
		/// </summary>
		protected override BaseObject KernelGetObject(GEst.Description.IObjectDescription od, Apartment apartment, object pkValue)
			{
			return new MEDICAL_REQUEST_SCHET(od, apartment, pkValue);
			}

		protected override BaseObject KernelGetObject()
			{
			return new MEDICAL_REQUEST_SCHET(DataName);
			}

		/// <summary>Full qualified field name: IES.MEDICAL_REQUEST_SCHET:MedicalRequestSchetID</summary>
		public GuidField MedicalRequestSchetID
			{
			get { return ((GEst.Common.Fields.GuidField)Fields[aMedicalRequestSchetID]); }
			}

		/// <summary>Заявка на проведения ЭКМП</summary>
		/// <summary>Full qualified field name: IES.MEDICAL_REQUEST_SCHET:MedicalRequest</summary>
		public MEDICAL_REQUEST MedicalRequest
			{
			get 
				{
				// The cast throws if the stored value is not a MEDICAL_REQUEST; null passes
				// through unchanged.
				return (MEDICAL_REQUEST)Fields[pMedicalRequest].Value;
				}
			set 
				{
				Fields[pMedicalRequest].Value = value;
				}
			}

		/// <summary>Ссылка на счет в справочнике сумма счетов по ЭКМП.
		/// Позволяет определить как довыгружались счета по междисциплинарной экспертизе</summary>
		/// <summary>Full qualified field name: IES.MEDICAL_REQUEST_SCHET:MedicalExpertiseSchet</summary>
		public MEDICAL_EXPERTISE_SCHET MedicalExpertiseSchet
			{
			get 
				{
				return (MEDICAL_EXPERTISE_SCHET)Fields[pMedicalExpertiseSchet].Value;
				}
			set 
				{
				Fields[pMedicalExpertiseSchet].Value = value;
				}
			}

		/// <summary>
		/// Создает экземпляр объекта. Параметры:
		/// isNew - должен ли быть создан новый объект или выбран из кеша,
		/// apartment - в какой площадке создавать объект.
		/// </summary>
		public static  MEDICAL_REQUEST_SCHET GetInstance(bool isNew = true, Apartment apartment = null)
			{
			// A null apartment falls back to the default context of BaseObject rather than
			// failing.
			if (apartment == null)
				{
				return (MEDICAL_REQUEST_SCHET)BaseObject.GetInstance(_Entity, isNew);
				}
			else return (MEDICAL_REQUEST_SCHET)apartment.GetInstance(_Entity, isNew);
			}

		/// <summary>
		/// Создает экземпляр объекта и пытается инициализировть его первичным ключем primaryKey. Параметры:
		/// apartment - в какой площадке создавать объект.
		/// </summary>
		public static  MEDICAL_REQUEST_SCHET GetInstance(object primaryKey, Apartment apartment = null)
			{
			// The primary key is passed through as given, so its type must suit the key field,
			// which here is a Guid field.
			if (apartment == null)
				{
				return (MEDICAL_REQUEST_SCHET)BaseObject.GetInstance(_Entity, primaryKey);
				}
			else return (MEDICAL_REQUEST_SCHET)apartment.GetInstance(_Entity, primaryKey);
			}

		/// <summary>Full qualified field name: IES.MEDICAL_REQUEST_SCHET:MedicalRequestSchetID</summary>
 		public static readonly StepString siaMedicalRequestSchetID = new StepString("MedicalRequestSchetID");


		/// <summary>Заявка на проведения ЭКМП 
		/// Full qualified property name: IES.MEDICAL_REQUEST_SCHET:MedicalRequest</summary>
		public static readonly StepString sipMedicalRequest = new StepString("MedicalRequest");


		/// <summary>Ссылка на счет в справочнике сумма счетов по ЭКМП.
		/// Позволяет определить как довыгружались счета по междисциплинарной экспертизе 
		/// Full qualified property name: IES.MEDICAL_REQUEST_SCHET:MedicalExpertiseSchet</summary>
		public static readonly StepString sipMedicalExpertiseSchet = new StepString("MedicalExpertiseSchet");
		
	}
}
