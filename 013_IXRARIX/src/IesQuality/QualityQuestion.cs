/*
 * Represents one record of the IES.QUALITY_QUESTION data object: a question text, an order code
 * and a settable link to a QualityQuestionGroup, whose class exposes a QualityQuestions collection
 * field. Instances come from Create or Get, which use a session-less runtime helper when no
 * Domain.Session is passed. Every property reads its field by name from this entity's record.
 */
using System;
using System.Data.SqlTypes;
using System.Runtime.Serialization;
using RaldaVia.Common;
using RaldaVia.Entities;


namespace IesQuality
{
	[Serializable]
	public class QualityQuestion : Common.Data.PersistentObjectBase
	{
		public static readonly FieldNames.FieldName QualityQuestionIdColumn = new FieldNames.FieldName("QualityQuestionID");
		public static readonly FieldNames.FieldName QuestionTextColumn = new FieldNames.FieldName("QuestionText");
		/// <summary>
		/// Here Order is a field name. The Order property returns it as a CodeValues.CodeValue, not
		/// an integer, so any ordering logic works on a code value.
		/// </summary>
		public static readonly FieldNames.FieldName OrderColumn = new FieldNames.FieldName("Order");
		public static readonly FieldNames.FieldName QualityQuestionGroupColumn = new FieldNames.FieldName("QualityQuestionGroup");

		public QualityQuestion() : base("IES.QUALITY_QUESTION")
		{

		}
		protected QualityQuestion(string DataName) : base(DataName)
		{

		}
		protected QualityQuestion(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : base(od, apartment, pkValue)
		{

		}
		protected QualityQuestion(SerializationInfo info, StreamingContext context) : base(info, context)
		{

		}
		protected override EntityModels.EntityInstance CreateObject(Data2.ObjectDefinition f, Domain.Session s, object ap)
		{
			return new QualityQuestion(f, s, ap);
		}
		protected override EntityModels.EntityInstance Duplicate()
		{
			return new QualityQuestion(Runtime2.EntityHelper.GetDataName(this));
		}
		public Types.IdValue QualityQuestionId 
		{
			get
			{
				return (Types.IdValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetRecord(this), "QualityQuestionID");
			}
		}
		public TextValues.TextValue QuestionText 
		{
			get
			{
				return (TextValues.TextValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetRecord(this), "QuestionText");
			}
		}
		public CodeValues.CodeValue Order 
		{
			get
			{
				return (CodeValues.CodeValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetRecord(this), "Order");
			}
		}
		public QualityGroups.QualityQuestionGroup QualityQuestionGroup 
		{
			get
			{
				// ValueConverter.ToEntity turns the raw field into an entity before the cast. The
				// setter writes into the existing field through ValueWriter.SetValue.
				return (QualityGroups.QualityQuestionGroup)Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetRecord(this), "QualityQuestionGroup"));
			}
			set
			{
				Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetRecord(this), "QualityQuestionGroup"), value);
			}
		}
		public static QualityQuestion Create(bool f = true, Domain.Session s = null)
		{
			// A null session sends creation to EntityFactory; otherwise EntityLoader creates it
			// within s. The flag f defaults to true.
			if (s == null)
			{
				return (QualityQuestion)Runtime2.EntityFactory.Create("IES.QUALITY_QUESTION", f);
			}
			return (QualityQuestion)Runtime2.EntityLoader.Create(s, "IES.QUALITY_QUESTION", f);
		}
		public static QualityQuestion Get(object f, Domain.Session s = null)
		{
			// Loads by key f through EntityCreator without a session, or through EntityFinder
			// within s.
			if (s == null)
			{
				return (QualityQuestion)Runtime2.EntityCreator.Load("IES.QUALITY_QUESTION", f);
			}
			return (QualityQuestion)Runtime2.EntityFinder.Find(s, "IES.QUALITY_QUESTION", f);
		}
	}
}
