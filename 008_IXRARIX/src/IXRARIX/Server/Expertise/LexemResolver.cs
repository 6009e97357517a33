using System;
using System.Collections.Generic;
using GEst.Common;
using GEst.Expression;
using IXRARIX.Entities;
using RaldaVia.Common;
using Process = RaldaVia.Common.Process;

namespace IXRARIX.Server.Expertise
{
	/// <summary>
	/// Критерий, описанный условием (лексемой). Условие, которое вычисляется на объекте, проверяется
	/// в памяти по собранным атрибутам; иное (MakeCode) выполняется запросом к сущности объекта,
	/// ограниченным условием scope, и объект проверяется по найденным ключам.
	/// </summary>
	public abstract class ConditionResolver : IResolver
	{
		private readonly Lexem condition;
		private readonly bool makeCode;
		private readonly ILexem scope;
		private readonly string entityName;
		private HashSet<object> found;

		protected ConditionResolver(Lexem condition, bool makeCode, ILexem scope, string entityName)
		{
			this.condition = condition;
			this.makeCode = makeCode;
			this.scope = scope;
			this.entityName = entityName;
		}

		protected Lexem Condition => condition;

		/// <summary>Применяется ли критерий сейчас (срок действия).</summary>
		protected abstract bool IsActive { get; }

		/// <summary>Описание сработавшего критерия.</summary>
		protected abstract string Describe(BaseObject item);

		public void CollectRequiredAttributes(PathsCollection pc, BaseObject obj)
		{
			if (condition == null || !IsActive)
				return;
			if (!makeCode && condition.CanEvaluate)
			{
				Utilities.CollectRequiredAttributes(condition, pc);
				return;
			}
			var criteria = new Criteria();
			if (scope != null)
				criteria.Add(scope);
			criteria.Add(condition);
			var query = new Query(entityName ?? obj.DataName);
			query.Condition = criteria;
			found = new HashSet<object>();
			foreach (BaseObject bo in query.Run())
				found.Add(bo.PrimaryKey);
		}

		public bool Evaluate(BaseObject item, out string description)
		{
			description = null;
			if (condition == null || !IsActive)
				return false;
			bool result = found != null ? found.Contains(item.PrimaryKey)
				: condition is ICondition c ? c.Matches(item)
				: Convert.ToBoolean(condition.Evaluate(item).AsValue());
			if (result)
				description = Describe(item);
			return result;
		}

		public bool Evaluate(BaseObject item, out string description, HashSet<Tuple<string, string>> errors, List<Process> processes)
		{
			return Evaluate(item, out description);
		}

		public void Dispose()
		{
			found = null;
		}
	}

	/// <summary>Критерий экспертизы CRITERIA_ITEM_LEXEM; код его ошибки берет вызывающий.</summary>
	public class LexemResolver : ConditionResolver
	{
		public readonly CRITERIA_ITEM_LEXEM CriteriaItemLexem;

		public LexemResolver(CRITERIA_ITEM_LEXEM criteriaItemLexem, ILexem scope)
			: base(criteriaItemLexem.Condition.IsEmpty ? null : (Lexem)XmlHRSerializer.ReadString(criteriaItemLexem.Condition.Value), !criteriaItemLexem.MakeCode.IsNull && criteriaItemLexem.MakeCode.Value, scope,
				criteriaItemLexem.CriteriaGroup?.ItemEntity?.EntName.Value)
		{
			CriteriaItemLexem = criteriaItemLexem;
		}

		/// <summary>The criterion with the values the user gave its user query operands (by name).</summary>
		public LexemResolver(CRITERIA_ITEM_LEXEM criteriaItemLexem, ILexem scope, Dictionary<string, ILexem> userOperands)
			: this(criteriaItemLexem, scope)
		{
			UserQueryOperand.ImportResolvedUserQueries(Condition, userOperands);
		}

		protected override bool IsActive => true;

		/// <summary>Описание - значение выражения DescriptionCondition на объекте.</summary>
		protected override string Describe(BaseObject item)
		{
			if (CriteriaItemLexem.DescriptionCondition.IsEmpty)
				return null;
			return Convert.ToString(XmlHRSerializer.ReadString(CriteriaItemLexem.DescriptionCondition.Value).Evaluate(item).AsValue());
		}
	}

	/// <summary>Правило проверки прикрепления VALIDATE_ATTACHMENT_LEXEM, действующее на сегодня; сообщение - его Error.</summary>
	public class ValidateLexemResolver : ConditionResolver
	{
		private readonly VALIDATE_ATTACHMENT_LEXEM criterion;

		public ValidateLexemResolver(VALIDATE_ATTACHMENT_LEXEM criterion, ILexem scope)
			: base(criterion.CompiledCondition, !criterion.MakeCode.IsNull && criterion.MakeCode.Value, scope, null)
		{
			this.criterion = criterion;
		}

		protected override bool IsActive =>
			(criterion.DateBegin.IsNull || criterion.DateBegin.Value <= DateTime.Today)
			&& (criterion.DateEnd.IsNull || criterion.DateEnd.Value >= DateTime.Today);

		protected override string Describe(BaseObject item)
		{
			return criterion.Error.Value;
		}
	}
}
