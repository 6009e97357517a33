/*
 * Wraps one record of the "IES.QAULITY_QUESTION_ANSWER" definition as a typed entity whose values
 * are read and written by field name through the base class's field collection. Getters cast the
 * stored value to its expected type, and the reference accessors convert between field values and
 * the linked question or request item. Static factories create or load an instance with or without
 * a Session, following the same pattern as the other entity wrappers.
 */
using System;
using System.Reflection;
using Common.Data;
using Data2;
using Domain;
using EntityModels;
using FieldNames;
using Flags;
using IesQuality;
using MedicalRequests2;
using Runtime2;
using Types;

namespace QualityAnswers
{
    [Serializable]
    public class QualityQuestionAnswer : PersistentObjectBase
    {
        public QualityQuestionAnswer()
            : base("IES.QAULITY_QUESTION_ANSWER")
        {
        }

        protected QualityQuestionAnswer(string DataName)
            : base(DataName)
        {
        }

        /// <summary>
        /// Called by CreateFromData when a stored row is materialized for a key.
        /// </summary>
        protected QualityQuestionAnswer(ObjectDefinition od, Session apartment, object pkValue)
            : base(od, apartment, pkValue)
        {
        }

        protected QualityQuestionAnswer(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }

        protected override EntityInstance CreateFromData(ObjectDefinition definition, Session session, object key)
        {
            return new QualityQuestionAnswer(definition, session, key);
        }

        /// <summary>
        /// Builds an empty instance with this instance's data name; this method copies no field
        /// values.
        /// </summary>
        protected override EntityInstance CreateCopy()
        {
            return new QualityQuestionAnswer(EntityHelper.GetDataName(this));
        }

        public IdValue QualityQuestionAnswerId()
        {
            return (IdValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "QaulityQuestionAnswerID");
        }

        /// <summary>
        /// A wrong stored type throws InvalidCastException on the cast; a null value is returned as
        /// null.
        /// </summary>
        public FlagValue Result()
        {
            return (FlagValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "Result");
        }

        public QualityQuestion GetQualityQuestion()
        {
            return (QualityQuestion)ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "QualityQuestion"));
        }

        public void SetQualityQuestion(QualityQuestion value)
        {
            ValueWriter.SetEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "QualityQuestion"), value);
        }

        public MedicalRequestItem GetMedicalRequestItem()
        {
            return (MedicalRequestItem)ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "MedicalRequestItem"));
        }

        public void SetMedicalRequestItem(MedicalRequestItem value)
        {
            ValueWriter.SetEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "MedicalRequestItem"), value);
        }

        private static FieldName qualityQuestionAnswerIdKey;
        private static FieldName resultKey;
        private static FieldName qualityQuestionKey;
        private static FieldName medicalRequestItemKey;

        /// <summary>
        /// Without a session EntityFactory creates the instance; with one, EntityLoader creates it
        /// inside that session.
        /// </summary>
        public static QualityQuestionAnswer Create(bool initialize = true, Session session = null)
        {
            if (session == null)
            {
                return (QualityQuestionAnswer)EntityFactory.Create("IES.QAULITY_QUESTION_ANSWER", initialize);
            }

            return (QualityQuestionAnswer)EntityLoader.Create(session, "IES.QAULITY_QUESTION_ANSWER", initialize);
        }

        /// <summary>
        /// Loading by key uses EntityCreator.Load without a session and EntityFinder.Find with one.
        /// </summary>
        public static QualityQuestionAnswer CreateFromKey(object key, Session session = null)
        {
            if (session == null)
            {
                return (QualityQuestionAnswer)EntityCreator.Load("IES.QAULITY_QUESTION_ANSWER", key);
            }

            return (QualityQuestionAnswer)EntityFinder.Find(session, "IES.QAULITY_QUESTION_ANSWER", key);
        }

        /// <summary>
        /// The keys hold the same strings as the accessors above, so a renamed field has to be
        /// changed in both places.
        /// </summary>
        static QualityQuestionAnswer()
        {
            qualityQuestionAnswerIdKey = new FieldName("QaulityQuestionAnswerID");
            resultKey = new FieldName("Result");
            qualityQuestionKey = new FieldName("QualityQuestion");
            medicalRequestItemKey = new FieldName("MedicalRequestItem");
        }
    }
}
