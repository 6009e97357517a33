/*
 * Builds, per tariff agreement, a lazily loaded index of tariff value groups and the logic to
 * evaluate them. AgreementKey identifies an agreement by calendar day and section. AgreementValue
 * fetches its agreement's value groups only on first use, parses their stored XML lexems into
 * TariffValueGroup objects, and files each group under its entity description's name and the name
 * of every description derived from it. Callers then ask AgreementValue for the attribute paths
 * the groups need, or for the groups matching a set of entity names ordered by priority. A
 * TariffValueGroup checks whether it applies to an object, computes a decimal, records it in the
 * shared parameter table, validates it and writes it to its attributes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using GEst.Description;
using GEst.Expression;
using RaldaVia.Expressions;
using RaldaVia.Extensions.BaseObject;
using RaldaVia.SDProcessing;

namespace IXRARIX.Server.Holders.TariffValueGroups
{
	/// <summary>
	/// Identifies an agreement by start day and section.
	/// </summary>
	[System.Diagnostics.DebuggerDisplay("Date={Date}, Section={Section}")]
	internal struct AgreementKey : IEquatable<AgreementKey>
	{
		public readonly DateTime Date;
		public readonly Guid Section;
		public AgreementKey(DateTime date, Guid sectionId)
		{
			// Truncated to midnight, so 10:30 and 18:00 on the same day give equal keys.
			Date = date.Date;
			Section = sectionId;
		}
		public override int GetHashCode()
		{
			// Uses the same two fields as Equals, so equal keys always hash alike.
			return Date.GetHashCode() ^ Section.GetHashCode();
		}

		public bool Equals(AgreementKey other)
		{
			return Date.Equals(other.Date) && Section.Equals(other.Section);
		}
	}
	/// <summary>
	/// One agreement's value groups, indexed by entity name and loaded once on first access.
	/// </summary>
	internal class AgreementValue
	{
		#region Fields
		/// <summary>
		/// Maps an entity description name to every value group that applies to it; built on the
		/// first read of Value and reused afterwards.
		/// </summary>
		private readonly Lazy<Dictionary<string,List<TariffValueGroup>>> _valueGroups;
		public readonly DateTime Date;
		public readonly Guid Section;
		public AgreementValue(AgreementKey key, Guid agreementId)
		{
			Date = key.Date;
			Section = key.Section;
			// The loader runs on first access, not here, so constructing an AgreementValue
			// performs no fetch.
			_valueGroups = new Lazy<Dictionary<string,List<TariffValueGroup>>>(() =>
			{
				var valueGroupsByEntity = new Dictionary<string, List<TariffValueGroup>>();
				var agreement = Entities.TARIFF_AGREEMENT.GetInstance(agreementId);
				// Lists every value group attribute the loop reads, plus the linked condition's
				// text, so one fetch loads them all.
				var atts = new GEst.Expression.PathsCollection();

				var valueGroupAtt = atts.GetCollection(Entities.TARIFF_AGREEMENT.sicTariffValueGroups);
				valueGroupAtt.Add(Entities.TARIFF_VALUE_GROUP.siaPriority);
				valueGroupAtt.Add(Entities.TARIFF_VALUE_GROUP.siaName);
				valueGroupAtt.Add(Entities.TARIFF_VALUE_GROUP.sipEntities);
				valueGroupAtt.Add(Entities.TARIFF_VALUE_GROUP.siaConditionLexem);
				valueGroupAtt.Add(Entities.TARIFF_VALUE_GROUP.siaCalcLexem);
				valueGroupAtt.Add(Entities.TARIFF_VALUE_GROUP.siaValidateLexem);
				valueGroupAtt.Add(Entities.TARIFF_VALUE_GROUP.siaAttrNames);
				valueGroupAtt.Add(Entities.TARIFF_VALUE_GROUP.siaTariffParameters);
				valueGroupAtt.Add(Entities.TARIFF_VALUE_GROUP.siaParametersPaths);
				valueGroupAtt.Add(Entities.TARIFF_VALUE_GROUP.siaGroupDescription);
				valueGroupAtt.Add(new GEst.Expression.Path(Entities.TARIFF_VALUE_GROUP.sipTariffValueCondition, Entities.TARIFF_VALUE_CONDITION.siaCondition));

				agreement.FetchAttributes = atts;
				agreement.Fetch(true, true, System.Data.IsolationLevel.Snapshot);

				foreach (Entities.TARIFF_VALUE_GROUP valueGroupEntity in agreement.TariffValueGroups)
				{
					var objectDescription = GEst.Common.BaseObject.GetObjectDescription(valueGroupEntity.Entities.EntityID!.Value!);
					var calculate = (GEst.Expression.Lexem)GEst.Expression.LexemProcessor.ParseXml(valueGroupEntity.CalcLexem.Value)!;
					GEst.Expression.Lexem? condition = null;
					// An empty condition leaves condition null, which IsApplicable treats as
					// always true.
					if (!valueGroupEntity.ConditionLexem.IsEmpty)
					{
						condition = (GEst.Expression.Lexem)GEst.Expression.LexemProcessor.ParseXml(valueGroupEntity.ConditionLexem.Value)!;
					}
					// With a linked value condition, the group's own condition and the linked one
					// are combined into a Criteria, which then becomes condition.
					if(valueGroupEntity.TariffValueCondition != null)
					{
						var criterias = new GEst.Expression.Criteria();
						criterias.Add(condition);
						criterias.Add((GEst.Expression.Lexem)GEst.Expression.LexemProcessor.ParseXml(valueGroupEntity.TariffValueCondition.Condition.Value)!);
						condition = criterias;
					}

					GEst.Expression.Lexem? validation = null;
					if (!valueGroupEntity.ValidateLexem.IsEmpty)
					{
						validation = (GEst.Expression.Lexem)GEst.Expression.LexemProcessor.ParseXml(valueGroupEntity.ValidateLexem.Value)!;
					}
					GEst.Expression.PathsList? paths = null;
					if (!valueGroupEntity.AttrNames.IsEmpty)
					{
						paths = GEst.Expression.LexemProcessor.ParseToPathsList(valueGroupEntity.AttrNames.Value);
					}
					GEst.Expression.LexemList? paramListl = null;
					var paramList = new GEst.Expression.PathsCollection();
					// Parameters and their paths are parsed together; when TariffParameters is
					// empty, paramListl stays null and paramList stays an empty collection.
					if (!valueGroupEntity.TariffParameters.IsEmpty)
					{
						paramListl = (GEst.Expression.LexemList)GEst.Expression.LexemProcessor.ParseXml(valueGroupEntity.TariffParameters.Value)!;
						paramList.Add((GEst.Expression.PathsCollection)GEst.Expression.LexemProcessor.ParseXml(valueGroupEntity.ParametersPaths.Value)!);
					}

					var valueGroup = new TariffValueGroup(valueGroupEntity.Priority!.Value!, valueGroupEntity.Name!.Value!,
						valueGroupEntity.GroupDescription!.Value!, objectDescription,
						condition, calculate, paths, validation, paramListl, paramList);

					// ooo holds the group's description plus the tree of descriptions derived from
					// it, so a group defined on description A with derived B and C is added to the
					// lists for A, B and C.
					var ooo = GEst.Description.ObjectDescriptionHelper.CurrentSet.DerivedDescriptions[objectDescription].AsTree().Concat(new[] { objectDescription });
					foreach (var item in ooo)
					{
						// Creates the list for a name on its first occurrence.
						if (!valueGroupsByEntity.TryGetValue(item.Name, out var entityValueGroups))
						{
							entityValueGroups = new List<TariffValueGroup>();
							valueGroupsByEntity.Add(item.Name, entityValueGroups);
						}
						entityValueGroups.Add(valueGroup);
					}
				}
				return valueGroupsByEntity;
			});
		}
		/// <summary>
		/// Returns the condition paths of the groups filed under entity, each nested under a StepAs
		/// named after the group's description; an unknown entity yields an empty collection.
		/// </summary>
		public GEst.Expression.PathsCollection GetConditionAttributes(string entity)
		{
			var pc = new GEst.Expression.PathsCollection();
			if (_valueGroups.Value.TryGetValue(entity, out var valueGroups))
			{
				valueGroups.ForEach(vg => pc.GetCollection(new GEst.Expression.StepAs(vg.ObjectDescription.Name)).Add(vg.ConditionRequiredAttributes));
			}
			return pc;
		}
		/// <summary>
		/// Same shape as GetConditionAttributes, but with the paths needed for calculation,
		/// validation, result attributes and parameters.
		/// </summary>
		public GEst.Expression.PathsCollection GetCalculationAttributes(string entity)
		{
			var pc = new GEst.Expression.PathsCollection();
			if (_valueGroups.Value.TryGetValue(entity, out var valueGroups))
			{
				valueGroups.ForEach(vg => pc.GetCollection(new GEst.Expression.StepAs(vg.ObjectDescription.Name)).Add(vg.CalculationRequiredAttributes));
			}
			
			return pc;
		}
		/// <summary>
		/// Orders by ascending Priority. A group filed under two listed names, such as a base and a
		/// derived entity, is returned twice.
		/// </summary>
		public IEnumerable<TariffValueGroup> GetValueGroups(string[] entities)
        {
            return from item in _valueGroups.Value.Where(x => entities.Contains(x.Key)).SelectMany(item => item.Value)
				   orderby item.Priority
					select item;
		}
		#endregion
	}
	/// <summary>
	/// One parsed value group: when it applies, what it computes and which attributes receive the
	/// result.
	/// </summary>
	internal class TariffValueGroup
	{
		#region Fields
		public readonly int Priority;
		public readonly string Descr;
		public readonly string Name;
		public readonly GEst.Description.IObjectDescription ObjectDescription;
		public readonly GEst.Expression.PathsList? Attributes;
		private readonly GEst.Expression.Lexem? _condition;
		private readonly GEst.Expression.Lexem? _calculate;
		private readonly GEst.Expression.Lexem? _validation;
		private readonly GEst.Expression.LexemList? _parameters;
		/// <summary>
		/// Both required-attribute sets are computed once, on first use.
		/// </summary>
		private readonly Lazy<GEst.Expression.PathsCollection> _conditionPc;
		private readonly Lazy<GEst.Expression.PathsCollection> _calculationPc;
		public TariffValueGroup(int priority, string name, string groupDescription, GEst.Description.IObjectDescription objDescription, GEst.Expression.Lexem? condition, GEst.Expression.Lexem? calc, GEst.Expression.PathsList? attributes, GEst.Expression.Lexem? validation, GEst.Expression.LexemList? parameters, GEst.Expression.PathsCollection parametersPc)
		{
			Priority = priority;
			Name = name;
			Descr = groupDescription;
			ObjectDescription = objDescription;
			Attributes = attributes;
			_condition = condition;
			_calculate = calc;
			_validation = validation;
			_parameters = parameters;
			// A null condition needs no attributes.
			_conditionPc = new Lazy<GEst.Expression.PathsCollection>(() => _condition == null ? new GEst.Expression.PathsCollection() : GEst.Expression.LexemProcessor.GetRequiredAttributes(_condition, null));
			// Paths needed to calculate: those of the calculation lexem and validation lexem, the
			// result target attributes and, when parameters exist, their paths.
			_calculationPc = new Lazy<GEst.Expression.PathsCollection>(() =>
			{
				var tmpPc = new GEst.Expression.PathsCollection();
				tmpPc.Add(GEst.Expression.LexemProcessor.GetRequiredAttributes(_calculate, null));
				if (_validation != null)
				{
					tmpPc.Add(GEst.Expression.LexemProcessor.GetRequiredAttributes(_validation, null));
				}
				if (Attributes != null)
				{
					tmpPc.Add(Attributes);
				}
                if (_parameters != null)
                {
					tmpPc.Add(parametersPc);
				}
				return tmpPc;
			});
		}

		
		#endregion

		#region Properties
		/// <summary>
		/// Builds a new PathsCollection from the cached set on every read.
		/// </summary>
		public GEst.Expression.PathsCollection ConditionRequiredAttributes => new GEst.Expression.PathsCollection(_conditionPc.Value);

		public GEst.Expression.PathsCollection CalculationRequiredAttributes => new GEst.Expression.PathsCollection(_calculationPc.Value);

		#endregion

		#region Methods
		/// <summary>
		/// Applies when obj's description inherits from the group's description and the condition,
		/// if any, evaluates to true; a null or non-boolean result counts as not applicable.
		/// </summary>
		public bool IsApplicable(GEst.Common.BaseObject obj, Hashtable parameters)
		{
			return GEst.Common.BaseObject.IsInheritedFrom(ObjectDescription, obj.Description)
				&& (_condition == null || GEst.Expression.Lexem.AsValue(_condition.Evaluate(obj, parameters)) as bool? == true);
		}
		/// <summary>
		/// Order matters: parameters are pushed first so the calculation can read them, the result
		/// is pushed under Name and appended to All_Name before validation so the validation lexem
		/// can use it, and attributes are written only after validation passes. Returns false with
		/// error set when validation yields a code.
		/// </summary>
		public bool CalculateAndSet(GEst.Common.BaseObject inputObj, Hashtable parameters, out Entities.EXPERTISE_ERROR? error)
		{

			// Calculation runs against the object GetTheSame returns for the required attributes,
			// while validation and SetAttribute use inputObj.
			var obj = inputObj.GetTheSame(CalculationRequiredAttributes);
			if(_parameters != null)
			{			
                foreach (GEst.Expression.UserQueryOperand item in _parameters)
                {
					// Each parameter is evaluated on obj and stored under its name; a parameter
					// without a value lexem is stored as null.
					new GEst.Expression.VariableLexem(item.Name).PushValue(parameters, item.Value?.Evaluate(obj, parameters));
				}
            }
            object? result;
			// Any evaluation failure is rethrown with the group's name attached.
			try
			{
				result = GEst.Expression.Lexem.AsValue(_calculate?.Evaluate(obj, parameters));

			}
			catch (Exception ex)
			{
				throw new Exception("Не удалось вычислить значение функции " + Name, ex);
			}
			
			decimal? decRes = null;
			
			// A null result stays null and is pushed and recorded as such; any other result must
			// convert to decimal, for example an integer 5 becomes 5m.
			if (result != null)
			{
				try
				{
					decRes = (decimal)GEst.Common.U.ChangeType(result, GEst.Common.DataType.Decimal)!;

				}
				catch (Exception ex)
				{
					throw new Exception("Не удалось привести значение функции " + Name + " к числовому значению.", ex);
				}
				
			}
			new GEst.Expression.VariableLexem(Name).PushValue(parameters, decRes);
			var allFuncLexem = new GEst.Expression.VariableLexem("All_" + Name);
			// All_<Name> starts as an empty list and collects every result of this group across
			// calls sharing the same parameter table; after results 3 and null it holds [3, null].
			if (!parameters.ContainsKey(allFuncLexem.VariableName))
			{
				allFuncLexem.PushValue(parameters, new List<decimal?>());
			}
			var allDecRes = allFuncLexem.GetValue(parameters) as List<decimal?>;
			if (allDecRes != null)
			{
				allDecRes.Add(decRes);
			}

			error = null;
			// An empty code means the value passed validation; a non-empty code must exist in the
			// expertise error holder, or a client-facing exception is thrown.
			var errorCode = GEst.Expression.Str.Evaluate(inputObj, parameters, _validation);
			if (!string.IsNullOrEmpty(errorCode))
			{
				error = ExpertiseErrorsHolder.CurrentHolder.getExpertiseError(errorCode)
					?? throw new RaldaVia.Exceptions.ClientInformationException("В функции расчета тарифа указан несуществующий код ошибки экспертизы: " + errorCode);
				return false;
			}

			// Every listed path on inputObj receives the decimal, null included.
			if (Attributes != null)
			{
				foreach (GEst.Expression.Path attrPath in Attributes)
				{
					inputObj.SetAttribute(attrPath, decRes);
				}
			}
			return true;
		}
		/// <summary>
		/// Renders only the calculation expression against the group's description; empty when
		/// there is none.
		/// </summary>
		public override string ToString()
		{
			var sb = new System.Text.StringBuilder();
			if (_calculate != null)
			{
				sb.AppendLine(GEst.Expression.Lexem.ToString(_calculate, ObjectDescription));
			}
			return sb.ToString();
		}
		#endregion
	}
}
