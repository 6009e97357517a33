/*
 * Wraps records of the IES.QUALITY_QUESTION_GROUP data object: a name, a condition text and a
 * QualityQuestions collection field. QualityQuestion entities hold a settable reference of this
 * type. Create and Get pick session-less runtime helpers when no Domain.Session is passed and
 * session-bound ones otherwise. Properties read their fields by name from the record of this
 * instance.
 */
using System;
using System.Data.SqlTypes;
using System.Runtime.Serialization;
using RaldaVia.Common;
using RaldaVia.Entities;


namespace QualityGroups
{
	[Serializable]
	public class QualityQuestionGroup : Common.Data.PersistentObjectBase
	{
		public static readonly FieldNames.FieldName QualityQuestionGroupIdColumn = new FieldNames.FieldName("QualityQuestionGroupID");
		public static readonly FieldNames.FieldName NameColumn = new FieldNames.FieldName("Name");
		/// <summary>
		/// ConditionLexem is stored and returned as plain text, and nothing in this class parses or
		/// evaluates it.
		/// </summary>
		public static readonly FieldNames.FieldName ConditionLexemColumn = new FieldNames.FieldName("ConditionLexem");
		public static readonly FieldNames.FieldName QualityQuestionsColumn = new FieldNames.FieldName("QualityQuestions");

		public QualityQuestionGroup() : base("IES.QUALITY_QUESTION_GROUP")
		{

		}
		protected QualityQuestionGroup(string DataName) : base(DataName)
		{

		}
		protected QualityQuestionGroup(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : base(od, apartment, pkValue)
		{

		}
		protected QualityQuestionGroup(SerializationInfo info, StreamingContext context) : base(info, context)
		{

		}
		protected override EntityModels.EntityInstance CreateObject(Data2.ObjectDefinition f, Domain.Session s, object ap)
		{
			return new QualityQuestionGroup(f, s, ap);
		}
		protected override EntityModels.EntityInstance Duplicate()
		{
			// Copies keep this instance's data name, including one set through the protected
			// string constructor.
			return new QualityQuestionGroup(Runtime2.EntityHelper.GetDataName(this));
		}
		public Types.IdValue QualityQuestionGroupId 
		{
			get
			{
				return (Types.IdValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetRecord(this), "QualityQuestionGroupID");
			}
		}
		public TextValues.TextValue Name 
		{
			get
			{
				return (TextValues.TextValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetRecord(this), "Name");
			}
		}
		public TextValues.TextValue ConditionLexem 
		{
			get
			{
				return (TextValues.TextValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetRecord(this), "ConditionLexem");
			}
		}
		public EntityCollections.EntityCollection QualityQuestions 
		{
			get
			{
				// Has no setter, so callers receive the collection field object itself. A field of
				// another type under this name makes the cast throw.
				return (EntityCollections.EntityCollection)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetRecord(this), "QualityQuestions");
			}
		}
		public static QualityQuestionGroup Create(bool f = true, Domain.Session s = null)
		{
			// Without a session, EntityFactory creates the group; otherwise EntityLoader creates
			// it within s. The flag f is passed unchanged.
			if (s == null)
			{
				return (QualityQuestionGroup)Runtime2.EntityFactory.Create("IES.QUALITY_QUESTION_GROUP", f);
			}
			return (QualityQuestionGroup)Runtime2.EntityLoader.Create(s, "IES.QUALITY_QUESTION_GROUP", f);
		}
		public static QualityQuestionGroup Get(object f, Domain.Session s = null)
		{
			// Looks up key f through EntityCreator.Load when s is null, otherwise through
			// EntityFinder.Find within s.
			if (s == null)
			{
				return (QualityQuestionGroup)Runtime2.EntityCreator.Load("IES.QUALITY_QUESTION_GROUP", f);
			}
			return (QualityQuestionGroup)Runtime2.EntityFinder.Find(s, "IES.QUALITY_QUESTION_GROUP", f);
		}
	}
}
