/*
 * Stores one date per record of the entity "IES.WEEKEND_DICTIONARY" and refuses a second record
 * with the same date. Records come from Create and Find, which use the session-bound loader or
 * finder when given a session and the default ones otherwise. Saving runs ValidateUnique, which
 * first takes the base validation result and then queries for other rows on that date, adding an
 * error to the date field if any exist. The static constructor sets the two column names the query
 * filters on.
 */
using System;
using System.Data;
using System.Collections.Generic;
using Common.Data;
using Data2;
using Domain;
using EntityModels;
using FieldNames;
using Runtime2;
using Types;
using DateValues;
using Validation;
using ValidationContexts;
using Queries;
using Filters;
using Parameters;
using Conditions;
using ParameterValues;
using Literals;
using Expressions;

namespace WeekendCalendar {
    [Serializable()]
    public partial class WeekendDictionary : PersistentObjectBase {
        public WeekendDictionary() : base("IES.WEEKEND_DICTIONARY") {
        }

        protected WeekendDictionary(string DataName) : base(DataName) {
        }

        protected WeekendDictionary(ObjectDefinition m_oEntity, Session m_Session, object PKValue) : 
                base(m_oEntity, m_Session, PKValue) {
        }

        protected WeekendDictionary(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : 
                base(info, context) {
        }

        /// <summary>
        /// Lets the base type build WeekendDictionary instances bound to a definition, session and
        /// key.
        /// </summary>
        protected override EntityInstance CreateInstance(ObjectDefinition m_oEntity, Session m_Session, object PKValue) {
            return new WeekendDictionary(m_oEntity, m_Session, PKValue);
        }

        protected override EntityInstance CreateCopy() {
            return new WeekendDictionary(EntityHelper.GetDataName(this));
        }

        public IdValue WeekendDictionaryId {
            get {
                return ((IdValue)(FieldAccessor.GetField(EntityAccess.GetProperties(this), "WeekendDictionaryID")));
            }
        }

        public DateValue WeekendDate {
            get {
                return ((DateValue)(FieldAccessor.GetField(EntityAccess.GetProperties(this), "WeekendDate")));
            }
        }

        /// <summary>
        /// With the defaults this is EntityFactory.GetEntity("IES.WEEKEND_DICTIONARY", true).
        /// </summary>
        public static WeekendDictionary Create(bool forcedFill=true, Session session=null) {
            if ((session == null)) {
                return ((WeekendDictionary)(EntityFactory.GetEntity("IES.WEEKEND_DICTIONARY", forcedFill)));
            }
            else {
                return ((WeekendDictionary)(EntityLoader.GetEntity(session, "IES.WEEKEND_DICTIONARY", forcedFill)));
            }
        }

        /// <summary>
        /// A result of another type throws InvalidCastException at the cast; null passes through.
        /// </summary>
        public static WeekendDictionary Find(object obj, Session session=null) {
            if ((session == null)) {
                return ((WeekendDictionary)(EntityCreator.FindBy("IES.WEEKEND_DICTIONARY", obj)));
            }
            else {
                return ((WeekendDictionary)(EntityFinder.FindBy(session, "IES.WEEKEND_DICTIONARY", obj)));
            }
        }

        /// <summary>
        /// Base rules run first, so their errors and the duplicate-date error end up in one result.
        /// </summary>
        protected override ValidationResult ValidateUnique(ValidationContext context) {
            ValidationResult baseResult = EntityValidator.Validate(this, context);
            // The query reads with ReadUncommitted, so rows written but not yet committed by other
            // transactions also count as duplicates.
            RuleQuery query0 = new RuleQuery();
            QueryBuilder.SetTarget(query0, "IES.WEEKEND_DICTIONARY");
            ((IExpressionHolder)query0).IsolationLevel = IsolationLevel.ReadUncommitted;
            RuleFilter filter0 = new RuleFilter();
            QueryBuilder.SetTarget(filter0, "IES.WEEKEND_DICTIONARY");
            ParameterSet obj0 = new ParameterSet();
            // The filter compares WeekendDateColumn with a literal evaluated from this entity's
            // state, and leaves out this record's own row.
            ParameterBuilder.Add(obj0, new ConditionExpression((ParameterValue)WeekendDateColumn, (ParameterValue)new LiteralValue(ValueEvaluator.Evaluate(EntityState.GetValue(this)))));
            // The NotEqual condition skips this record's own row: if record 5 holds a date and
            // record 7 holds the same one, the query finds 7; if only record 5 holds it, nothing
            // is found.
            ParameterBuilder.Add(obj0, new ConditionExpression((ParameterValue)WeekendDictionaryIdColumn, (ParameterValue)new LiteralValue(ValueEvaluator.Evaluate(WeekendDictionaryId)), ConditionOperator.NotEqual));
            ((IExpressionHolder)filter0).Body = obj0;
            ((IExpressionHolder)query0).Body = filter0;
            // Only the id column is fetched because the check needs only the number of matching
            // rows.
            query0.FieldList = WeekendDictionaryIdColumn;
            ((IExpressionHolder)query0).GroupCount = 1;
            // Any row found, e.g. one count from record 7, adds the error on WeekendDateColumn;
            // the save is not stopped here, only the result is marked.
            if ((((List<object[]>)QueryRunner.Execute(query0)).Count > 0)) {
                ValidationHelper.AddError(baseResult, this, WeekendDateColumn, "эта дата уже отмечена как выходной день");
            }
            return baseResult;
        }

        /// <summary>
        /// These names are the ones the uniqueness query filters on, so they must equal the
        /// getters' keys "WeekendDictionaryID" and "WeekendDate".
        /// </summary>
        static WeekendDictionary() {
            WeekendDictionaryIdColumn = new FieldName("WeekendDictionaryID");
            WeekendDateColumn = new FieldName("WeekendDate");
        }
    }
}
