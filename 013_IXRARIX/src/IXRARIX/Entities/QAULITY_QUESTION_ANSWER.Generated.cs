using System;
using GEst.Common;
using GEst.Common.Collections;
using GEst.Expression;
using RaldaVia.Entities;
using GEst.Common.Fields;

namespace IXRARIX.Entities
{
	/// <summary>
	/// Entity class holding one answer to a quality criterion question for a review request item.
	/// The class name keeps the spelling "QAULITY"; the entity string and field names depend on it.
	/// </summary>
	[Serializable]
	public class  QAULITY_QUESTION_ANSWER : IESDataObject
	{	
		/// <summary>
		/// The misspelled names must match the stored attribute names exactly.
		/// </summary>
		public const string aQaulityQuestionAnswerID = "QaulityQuestionAnswerID";
		public const string aResult = "Result";
		public const string pQualityQuestion = "QualityQuestion";
		public const string pMedicalRequestItem = "MedicalRequestItem";
		public const string ObjectDescription = "Ответ на вопрос-критерий качества";
		/// <summary>
		/// The entity name must match the base constructor argument, or the casts in GetInstance
		/// fail.
		/// </summary>
		public const string _Entity = "IES.QAULITY_QUESTION_ANSWER";
		
		public QAULITY_QUESTION_ANSWER():
			base("IES.QAULITY_QUESTION_ANSWER")
			{
			}

		protected QAULITY_QUESTION_ANSWER(string DataName):
			base(DataName)
			{
			}

		protected QAULITY_QUESTION_ANSWER(GEst.Description.IObjectDescription od, Apartment apartment, object pkValue):
			base(od, apartment, pkValue)
			{
			}

		protected  QAULITY_QUESTION_ANSWER(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context):
			base(info, context)
			{
			}

		/// <summary>
		/// Factory hook for loading by primary key; it must return this class, because GetInstance
		/// casts the result.
		/// </summary>
		protected override BaseObject KernelGetObject(GEst.Description.IObjectDescription od, Apartment apartment, object pkValue)
			{
			return new QAULITY_QUESTION_ANSWER(od, apartment, pkValue);
			}

		protected override BaseObject KernelGetObject()
			{
			return new QAULITY_QUESTION_ANSWER(DataName);
			}

		/// <summary>Full qualified field name: IES.QAULITY_QUESTION_ANSWER:QaulityQuestionAnswerID</summary>
		public GuidField QaulityQuestionAnswerID
			{
			get { return ((GEst.Common.Fields.GuidField)Fields[aQaulityQuestionAnswerID]); }
			}

		/// <summary>Full qualified field name: IES.QAULITY_QUESTION_ANSWER:Result</summary>
		public BoolField Result
			{
			// Result is a bool field, so an answer is yes or no; whether it may be empty depends
			// on the field, not on this class.
			get { return ((GEst.Common.Fields.BoolField)Fields[aResult]); }
			}

		/// <summary>Вопрос-критерий качества результат которого определялся</summary>
		/// <summary>Full qualified field name: IES.QAULITY_QUESTION_ANSWER:QualityQuestion</summary>
		public QUALITY_QUESTION QualityQuestion
			{
			get 
				{
				// The cast throws if the stored value is not a QUALITY_QUESTION; null is returned
				// as is.
				return (QUALITY_QUESTION)Fields[pQualityQuestion].Value;
				}
			set 
				{
				Fields[pQualityQuestion].Value = value;
				}
			}

		/// <summary>Запись заявки к которой относятся результаты. Возможно уточнение или
		/// корректировка</summary>
		/// <summary>Full qualified field name: IES.QAULITY_QUESTION_ANSWER:MedicalRequestItem</summary>
		public MEDICAL_REQUEST_ITEM MedicalRequestItem
			{
			get 
				{
				return (MEDICAL_REQUEST_ITEM)Fields[pMedicalRequestItem].Value;
				}
			set 
				{
				Fields[pMedicalRequestItem].Value = value;
				}
			}

		/// <summary>
		/// Создает экземпляр объекта. Параметры:
		/// isNew - должен ли быть создан новый объект или выбран из кеша,
		/// apartment - в какой площадке создавать объект.
		/// </summary>
		public static  QAULITY_QUESTION_ANSWER GetInstance(bool isNew = true, Apartment apartment = null)
			{
			// Without an apartment, the default context of BaseObject creates or caches the
			// object.
			if (apartment == null)
				{
				return (QAULITY_QUESTION_ANSWER)BaseObject.GetInstance(_Entity, isNew);
				}
			else return (QAULITY_QUESTION_ANSWER)apartment.GetInstance(_Entity, isNew);
			}

		/// <summary>
		/// Создает экземпляр объекта и пытается инициализировть его первичным ключем primaryKey. Параметры:
		/// apartment - в какой площадке создавать объект.
		/// </summary>
		public static  QAULITY_QUESTION_ANSWER GetInstance(object primaryKey, Apartment apartment = null)
			{
			if (apartment == null)
				{
				return (QAULITY_QUESTION_ANSWER)BaseObject.GetInstance(_Entity, primaryKey);
				}
			else return (QAULITY_QUESTION_ANSWER)apartment.GetInstance(_Entity, primaryKey);
			}

		/// <summary>Full qualified field name: IES.QAULITY_QUESTION_ANSWER:QaulityQuestionAnswerID</summary>
 		public static readonly StepString siaQaulityQuestionAnswerID = new StepString("QaulityQuestionAnswerID");

		/// <summary>Full qualified field name: IES.QAULITY_QUESTION_ANSWER:Result</summary>
 		public static readonly StepString siaResult = new StepString("Result");


		/// <summary>Вопрос-критерий качества результат которого определялся 
		/// Full qualified property name: IES.QAULITY_QUESTION_ANSWER:QualityQuestion</summary>
		public static readonly StepString sipQualityQuestion = new StepString("QualityQuestion");


		/// <summary>Запись заявки к которой относятся результаты. Возможно уточнение или
		/// корректировка 
		/// Full qualified property name: IES.QAULITY_QUESTION_ANSWER:MedicalRequestItem</summary>
		public static readonly StepString sipMedicalRequestItem = new StepString("MedicalRequestItem");
		
	}
}
