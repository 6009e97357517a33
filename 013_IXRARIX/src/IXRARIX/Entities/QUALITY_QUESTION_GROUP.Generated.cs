using System;
using GEst.Common;
using GEst.Common.Collections;
using GEst.Expression;
using RaldaVia.Entities;
using GEst.Common.Fields;

namespace IXRARIX.Entities
{
	/// <summary>
	/// Entity class for a group of quality criterion questions; questions are held as a child
	/// collection.
	/// </summary>
	[Serializable]
	public class  QUALITY_QUESTION_GROUP : IESDataObject
	{	
		public const string aQualityQuestionGroupID = "QualityQuestionGroupID";
		public const string aName = "Name";
		public const string aConditionLexem = "ConditionLexem";
		/// <summary>
		/// The "c" prefix marks a collection field, read through ChildList rather than a scalar
		/// field.
		/// </summary>
		public const string cQualityQuestions = "QualityQuestions";
		public const string ObjectDescription = "Группа вопросов критериев качества";
		/// <summary>
		/// The entity name must match the base constructor argument and the name used in
		/// GetInstance.
		/// </summary>
		public const string _Entity = "IES.QUALITY_QUESTION_GROUP";
		
		public QUALITY_QUESTION_GROUP():
			base("IES.QUALITY_QUESTION_GROUP")
			{
			}

		protected QUALITY_QUESTION_GROUP(string DataName):
			base(DataName)
			{
			}

		protected QUALITY_QUESTION_GROUP(GEst.Description.IObjectDescription od, Apartment apartment, object pkValue):
			base(od, apartment, pkValue)
			{
			}

		protected  QUALITY_QUESTION_GROUP(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context):
			base(info, context)
			{
			}

		/// <summary>
		/// Factory hook for loading by key; it must return this class so that the GetInstance casts
		/// succeed.
		/// </summary>
		protected override BaseObject KernelGetObject(GEst.Description.IObjectDescription od, Apartment apartment, object pkValue)
			{
			return new QUALITY_QUESTION_GROUP(od, apartment, pkValue);
			}

		protected override BaseObject KernelGetObject()
			{
			return new QUALITY_QUESTION_GROUP(DataName);
			}

		/// <summary>Full qualified field name: IES.QUALITY_QUESTION_GROUP:QualityQuestionGroupID</summary>
		public GuidField QualityQuestionGroupID
			{
			get { return ((GEst.Common.Fields.GuidField)Fields[aQualityQuestionGroupID]); }
			}

		/// <summary>Full qualified field name: IES.QUALITY_QUESTION_GROUP:Name</summary>
		public StringField Name
			{
			get { return ((GEst.Common.Fields.StringField)Fields[aName]); }
			}

		/// <summary>Full qualified field name: IES.QUALITY_QUESTION_GROUP:ConditionLexem</summary>
		public StringField ConditionLexem
			{
			// ConditionLexem is only a string field; no code here reads or checks its contents.
			get { return ((GEst.Common.Fields.StringField)Fields[aConditionLexem]); }
			}

		/// <summary>Вопросы-критерии качества</summary>
		/// <summary>Full qualified field name: IES.QUALITY_QUESTION_GROUP:QualityQuestions</summary>
		public ChildList QualityQuestions
			{
			// The cast requires that the collection attribute is declared as a child list, or it
			// throws.
			get { return ((GEst.Common.Collections.ChildList)Fields[cQualityQuestions]); }
			}

		/// <summary>
		/// Создает экземпляр объекта. Параметры:
		/// isNew - должен ли быть создан новый объект или выбран из кеша,
		/// apartment - в какой площадке создавать объект.
		/// </summary>
		public static  QUALITY_QUESTION_GROUP GetInstance(bool isNew = true, Apartment apartment = null)
			{
			if (apartment == null)
				{
				return (QUALITY_QUESTION_GROUP)BaseObject.GetInstance(_Entity, isNew);
				}
			else return (QUALITY_QUESTION_GROUP)apartment.GetInstance(_Entity, isNew);
			}

		/// <summary>
		/// Создает экземпляр объекта и пытается инициализировть его первичным ключем primaryKey. Параметры:
		/// apartment - в какой площадке создавать объект.
		/// </summary>
		public static  QUALITY_QUESTION_GROUP GetInstance(object primaryKey, Apartment apartment = null)
			{
			// The primary key is passed through unchanged; with no apartment the default context
			// of BaseObject resolves it.
			if (apartment == null)
				{
				return (QUALITY_QUESTION_GROUP)BaseObject.GetInstance(_Entity, primaryKey);
				}
			else return (QUALITY_QUESTION_GROUP)apartment.GetInstance(_Entity, primaryKey);
			}

		/// <summary>Full qualified field name: IES.QUALITY_QUESTION_GROUP:QualityQuestionGroupID</summary>
 		public static readonly StepString siaQualityQuestionGroupID = new StepString("QualityQuestionGroupID");

		/// <summary>Full qualified field name: IES.QUALITY_QUESTION_GROUP:Name</summary>
 		public static readonly StepString siaName = new StepString("Name");

		/// <summary>Full qualified field name: IES.QUALITY_QUESTION_GROUP:ConditionLexem</summary>
 		public static readonly StepString siaConditionLexem = new StepString("ConditionLexem");


		/// <summary>Вопросы-критерии качества 
		/// Full qualified property name: IES.QUALITY_QUESTION_GROUP:QualityQuestions</summary>
		public static readonly StepString sicQualityQuestions = new StepString("QualityQuestions");
		
	}
}
