using System;
using GEst.Common;
using GEst.Common.Collections;
using GEst.Expression;
using RaldaVia.Entities;
using GEst.Common.Fields;

namespace IXRARIX.Entities
{
	/// <summary>
	/// Entity class for one quality criterion question, belonging to a question group.
	/// </summary>
	[Serializable]
	public class  QUALITY_QUESTION : IESDataObject
	{	
		public const string aQualityQuestionID = "QualityQuestionID";
		public const string aQuestionText = "QuestionText";
		/// <summary>
		/// Order is an integer field that holds the position of the question within its group.
		/// </summary>
		public const string aOrder = "Order";
		public const string pQualityQuestionGroup = "QualityQuestionGroup";
		public const string ObjectDescription = "Вопрос-критерий качества";
		/// <summary>
		/// The entity name must match the base constructor argument and the string used in
		/// GetInstance.
		/// </summary>
		public const string _Entity = "IES.QUALITY_QUESTION";
		
		public QUALITY_QUESTION():
			base("IES.QUALITY_QUESTION")
			{
			}

		protected QUALITY_QUESTION(string DataName):
			base(DataName)
			{
			}

		protected QUALITY_QUESTION(GEst.Description.IObjectDescription od, Apartment apartment, object pkValue):
			base(od, apartment, pkValue)
			{
			}

		protected  QUALITY_QUESTION(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context):
			base(info, context)
			{
			}

		/// <summary>
		/// Factory hook: it must return this class, because GetInstance casts the framework result
		/// to it.
		/// </summary>
		protected override BaseObject KernelGetObject(GEst.Description.IObjectDescription od, Apartment apartment, object pkValue)
			{
			return new QUALITY_QUESTION(od, apartment, pkValue);
			}

		protected override BaseObject KernelGetObject()
			{
			return new QUALITY_QUESTION(DataName);
			}

		/// <summary>Full qualified field name: IES.QUALITY_QUESTION:QualityQuestionID</summary>
		public GuidField QualityQuestionID
			{
			get { return ((GEst.Common.Fields.GuidField)Fields[aQualityQuestionID]); }
			}

		/// <summary>Full qualified field name: IES.QUALITY_QUESTION:QuestionText</summary>
		public StringField QuestionText
			{
			get { return ((GEst.Common.Fields.StringField)Fields[aQuestionText]); }
			}

		/// <summary>Full qualified field name: IES.QUALITY_QUESTION:Order</summary>
		public IntField Order
			{
			// The getter is a cast by attribute name, so the attribute must be declared as an
			// integer field or the cast throws.
			get { return ((GEst.Common.Fields.IntField)Fields[aOrder]); }
			}

		/// <summary>Группа вопросов критерий качества</summary>
		/// <summary>Full qualified field name: IES.QUALITY_QUESTION:QualityQuestionGroup</summary>
		public QUALITY_QUESTION_GROUP QualityQuestionGroup
			{
			get 
				{
				// The cast throws if the stored value is not a QUALITY_QUESTION_GROUP; null is
				// returned as is.
				return (QUALITY_QUESTION_GROUP)Fields[pQualityQuestionGroup].Value;
				}
			set 
				{
				Fields[pQualityQuestionGroup].Value = value;
				}
			}

		/// <summary>
		/// Создает экземпляр объекта. Параметры:
		/// isNew - должен ли быть создан новый объект или выбран из кеша,
		/// apartment - в какой площадке создавать объект.
		/// </summary>
		public static  QUALITY_QUESTION GetInstance(bool isNew = true, Apartment apartment = null)
			{
			// A null apartment uses the default context; isNew false may return a cached instance
			// instead of a new one.
			if (apartment == null)
				{
				return (QUALITY_QUESTION)BaseObject.GetInstance(_Entity, isNew);
				}
			else return (QUALITY_QUESTION)apartment.GetInstance(_Entity, isNew);
			}

		/// <summary>
		/// Создает экземпляр объекта и пытается инициализировть его первичным ключем primaryKey. Параметры:
		/// apartment - в какой площадке создавать объект.
		/// </summary>
		public static  QUALITY_QUESTION GetInstance(object primaryKey, Apartment apartment = null)
			{
			if (apartment == null)
				{
				return (QUALITY_QUESTION)BaseObject.GetInstance(_Entity, primaryKey);
				}
			else return (QUALITY_QUESTION)apartment.GetInstance(_Entity, primaryKey);
			}

		/// <summary>Full qualified field name: IES.QUALITY_QUESTION:QualityQuestionID</summary>
 		public static readonly StepString siaQualityQuestionID = new StepString("QualityQuestionID");

		/// <summary>Full qualified field name: IES.QUALITY_QUESTION:QuestionText</summary>
 		public static readonly StepString siaQuestionText = new StepString("QuestionText");

		/// <summary>Full qualified field name: IES.QUALITY_QUESTION:Order</summary>
 		public static readonly StepString siaOrder = new StepString("Order");


		/// <summary>Группа вопросов критерий качества 
		/// Full qualified property name: IES.QUALITY_QUESTION:QualityQuestionGroup</summary>
		public static readonly StepString sipQualityQuestionGroup = new StepString("QualityQuestionGroup");
		
	}
}
