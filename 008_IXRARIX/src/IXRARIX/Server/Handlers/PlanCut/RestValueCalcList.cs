using GEst.Common;
using IXRARIX.Entities;
using IXRARIX.Entities.PlanFact;
using JetBrains.Annotations;
using System;
using System.Collections.Generic;
using System.Linq;
using RaldaVia.Extensions.Lexem;
using GEst.Expression;
using GEst.Description;

namespace IXRARIX.Server.Handlers.PlanCut
{
	//Контроль объёмов по группам учёта основных данных это экономический контроль объёмов а не контроль объёмов Плана-Факта
	class RestValueCalcList
	{
		/// <summary>
		/// Groups already refused; once an id is here, Invalidate ignores it and it is never
		/// recounted.
		/// </summary>
		readonly HashSet<Guid> _cutGroups = new HashSet<Guid>();
		readonly Dictionary<RestFieldByLevel, RestValueCalc> _calcs;
		readonly Guid _planCutDictionaryId;
		readonly List<Mapper> _linksMap;
		readonly Dictionary<(int level, string keyField), Mapper> _attributesMap;
		List<CutItem> _cutsInRestGroup = new List<CutItem>();
		/// <summary>
		/// Filled by Invalidate only for groups not yet cut; RestoreInvalidated recounts these and
		/// leaves the set as it is.
		/// </summary>
		readonly HashSet<Guid> _invalidated = new HashSet<Guid>(); //Сгруппированные законченные случаи, изменённые в процессе обработки среза

		public RestValueCalcList(Guid planCutDictionaryId, List<Mapper> linksMap, Dictionary<(int level, string keyField), Mapper> attributesMap)
		{
			_planCutDictionaryId = planCutDictionaryId;
			_calcs = new Dictionary<RestFieldByLevel, RestValueCalc>();
			_linksMap = linksMap;
			_attributesMap = attributesMap;
		}

		/// <summary>
		/// A group that was already cut stays refused, so only uncut groups are queued for recount.
		/// </summary>
		public void Invalidate(Guid accomplishedId)
		{
			if(!_cutGroups.Contains(accomplishedId))
			{
				_invalidated.Add(accomplishedId);
			}
		}

		public bool IsCut(Guid accomplishedId) => _cutGroups.Contains(accomplishedId);

		public void Cut(Guid accomplishedId)
		{
			_cutGroups.Add(accomplishedId);
		}

		/// <summary>
		/// Обработка поля по группе учёта основных данных
		/// </summary>
		/// <returns>Возвращает true, если произошёл отказ</returns>
		public bool Cut([NotNull] KernelId schetItemFactId,
						RestFieldByLevel fieldByLevel,
						int? f014Id,
						decimal value,
						bool isValueControl,
						decimal? rest = null,
						HashSet<RestFieldByLevel> handled = null,
						Guid? accomplishedId = null)
		{
			// Zero and negative amounts never consume the rest and never cause a refusal.
			if(value <= 0)
			{
				return false;
			}
			// The first call for a field fixes its starting rest; later calls ignore the rest
			// argument, so the first value passed wins.
			if(!_calcs.TryGetValue(fieldByLevel, out var calc))
			{
				if(rest is null)
				{
					throw new Exception($"Ошибка среза по группе {_planCutDictionaryId} не передан остаток. Законченный случай: {accomplishedId}, запись расчёта факта: {schetItemFactId}");
				}
				// A refusal needs a reason, so a controlled field without f014Id fails before any
				// state is created.
				if(isValueControl && f014Id is null)
				{
					throw new ArgumentException($"Для поля {fieldByLevel}, учавствующего в контроле объемов не указана причина отказа.", "f014Id");
				}
				calc = new RestValueCalc(rest.Value, f014Id);
				_calcs.Add(fieldByLevel, calc);
			}
			// With a handled set, each field is charged at most once per caller; a repeated field
			// returns false without touching the rest.
			if(handled is null || handled.Add(fieldByLevel))
			{
				// Uncontrolled fields always subtract, even below zero. Example: rest 100, value
				// 30 leaves 70; value 120 on a controlled field refuses and leaves 100.
				if(!isValueControl || calc.CalcRest - value >= 0)
				{
					calc.CalcRest -= value;
					return false;
				}
				if(accomplishedId != null)
				{
					_cutGroups.Add(accomplishedId.Value);
				}
				// The refused amount is not subtracted; it is kept so RestoreInvalidated can retry
				// it after rests grow.
				_cutsInRestGroup.Add(new CutItem(schetItemFactId: schetItemFactId, field: fieldByLevel, isValueControl: isValueControl, f014Id: f014Id, value: value));
				return true;
			}
			return false;
		}

		/// <summary>
		/// Gives back to the rests the fact amounts of invalidated groups, then re-runs the pending
		/// refusals against the larger rests. Writes into keys in place.
		/// </summary>
		public void RestoreInvalidated(ILexem groupCondition,
									   [NotNull] QueryValue mainQv,
									   List<(Path keyPath, int order, object keyValue)> keys,
									   int[] restLevelsToCheck)
		{
			if(_invalidated.Count > 0)
			{
				//необходимо клонировать, т. к. уже выполняемый запрос не может быть
				//сериализован повторно для запуска внешним классом
				mainQv = (QueryValue)mainQv.Clone();
				var whereClauseOfMain = mainQv.Condition;
				// 2500 ids run as batches of 1000, 1000 and 500.
				const int INCR_STEP = 1000; //ограничение числа констант в списке условий
				var invalidatedArr = _invalidated.ToArray().AsSpan();
				for(int start = 0; start < _invalidated.Count;)
				{
					int step = INCR_STEP;
					// The last batch takes only what remains, so Slice never runs past the array.
					if(start + INCR_STEP > _invalidated.Count)
					{
						step = _invalidated.Count - start;
					}
					var invGroupCondition = new Criteria(ConditionType.Or);
					// Each fact type keeps its group id in its own column, so one OR branch per
					// type matches the batch.
					foreach(var itemFactDesc in SCHET_ITEM_FAKT.CollectItemFactDescriptions())
					{
						var typicalItemFact = (ISchetItemFact)itemFactDesc.TypicalObject();
						var cutGroupIdPath = typicalItemFact.CutGroupIdPath;
						var cutGroupCondition = new Criteria
						{
							cutGroupIdPath.NotEquals(new ConstOperand(null)),
							new Criterion(cutGroupIdPath, new ConstOperand(invalidatedArr.Slice(start, step).ToArray()), CriterionOperator.@in)
						};
						invGroupCondition.Add(cutGroupCondition);
					}
					var whereClauseOfDeps = new Criteria
					{
						whereClauseOfMain,
						groupCondition,
						invGroupCondition,
						new Criterion(SCHET_ITEM_FAKT.siaValue, new ConstOperand(0), CriterionOperator.greater)
					};
					mainQv.Condition = whereClauseOfDeps;
					var itemFaktsOfInvalidatedGroup = mainQv.Run();
					foreach(object[] dbRow in itemFaktsOfInvalidatedGroup)
					{
						// A fresh set per row: one row adds its amount once per field even if
						// several levels map to the same field.
						var handled = new HashSet<RestFieldByLevel>(); //Обработанные уровни ключей одного объекта, что бы избежать подсчёта во временную сущность
						var schetItemFactRow = new SchetItemFactRow(dbRow: dbRow, keyPathsCount: keys.Count, parameterLinksMap: _linksMap, attributesMap: _attributesMap);
						//Фактическая сумма прибавляется к осноаным данным из групп учёта основных данных
						for(int i = 0; i < keys.Count; i++)
						{
							// Overwrites the key values of the shared list with this row's keys
							// before building the rest key.
							keys[i] = (keys[i].keyPath, keys[i].order, schetItemFactRow.Keys[i]);
						}
						var restKey = new RestKey(restLevelsToCheck.Last(), keys);
						foreach((RestFieldByLevel restField, bool isValueControl, int? f014Id, decimal value) in schetItemFactRow.UnwrapRests(restLevelsToCheck, restKey))
						{
							// Only fields that already have a calc are restored; unknown fields
							// are skipped rather than created.
							if(handled.Add(restField) && _calcs.TryGetValue(restField, out var calc))
							{
								// Adds the row's whole fact value, not the per-field value from
								// UnwrapRests.
								calc.CalcRest += schetItemFactRow.FactValue;
							}
						}
					}
					start += step;
				}
				var processedFields = new HashSet<RestFieldByLevel>();
				var tmp = _cutsInRestGroup;
				// The list is swapped before the retries, so Cut appends only the refusals that
				// still fail.
				_cutsInRestGroup = new List<CutItem>(); //Для исключения отказа более одного случая по одной группе ключей сброс несрезанных отказов делается на время выполнения предварительного среза по группам учёта
				foreach(CutItem cutItem in tmp)
				{
					// No rest is passed here, so a field with no calc makes Cut throw; every
					// pending item was created with one.
					if(Cut(cutItem.SchetItemFactId, cutItem.Field, cutItem.F014Id, cutItem.Value, cutItem.IsValueControl, handled: processedFields)) //Пытаемся сделать прерывание не больше одного раза по одной группе учёта основных данных, у которой может быть на каждом уровне по одному отказу, превышающему остаток
					{
						processedFields.Add(cutItem.Field);
					}
				}
			}
		}

		/// <summary>
		/// Lazy: objects are built only as the result is enumerated, and each call starts a new
		/// pass over the current refusals.
		/// </summary>
		public IEnumerable<PLAN_CUT_ITEM> GetCutItems(Apartment apartment)
		{
			//Уменьшаем для объединения фактических сумм по уровням
			//т. к. остаток по верхнему уровню учтён изначально, а остатки по всем остальным уровням это остток верхнего уровня уменьшенный на фактические суммы
			var topLevelCutSums = _cutsInRestGroup.Where(c => c.Field.GetNextLevelField() is null).GroupBy(c => c.Field).ToDictionary(g => g.Key, g => g.Sum(c => c.Value));
			// Only refusals at a level with no previous level are emitted, each charged against
			// its next-level sum.
			foreach(CutItem cutItem in _cutsInRestGroup.Where(c => c.Field.GetPrevLevelField() is null))
			{
				//т. к. ненулевые суммы сданы только на самом нижнем уровне, будем бежать сначала
				RestFieldByLevel baseField = cutItem.Field.GetNextLevelField() ?? cutItem.Field;
				// Example: next-level sum 150 and items of 100 then 80: the first is emitted,
				// leaving 50, and the second is skipped.
				if(topLevelCutSums.TryGetValue(baseField, out var cutSum) && cutSum - cutItem.Value >= 0)
				{
					topLevelCutSums[baseField] = cutSum - cutItem.Value;
					var cutItemObject = PLAN_CUT_ITEM.GetInstance(isNew: true, apartment: apartment);
					cutItemObject.PlanCutDictionary = PLAN_CUT_DICTIONARY.GetInstance(_planCutDictionaryId, apartment);
					cutItemObject.F014DenyReason = F014_DENY_REASON.GetInstance(cutItem.F014Id, apartment);
					cutItemObject.SchetItemFakt = (SCHET_ITEM_FAKT)apartment.GetInstance(cutItem.SchetItemFactId.Entity, cutItem.SchetItemFactId.ObjectId);
					// Zero stands in when the base field has no calc.
					cutItemObject.Rest.Value = 0;
					cutItemObject.CalcRest.Value = 0;
					if(_calcs.TryGetValue(baseField, out var calc))
					{
						cutItemObject.Rest.Value = calc.Rest;
						cutItemObject.CalcRest.Value = calc.CalcRest; //на самом деле не нужно, расчётный остаток при контроле равен отрицанию превышения, но может быть полезно, если для одной сущности превышения будут разрешены, а для остальных нет
					}
					yield return cutItemObject;
					calc = null; //Для запуска сборки мусора
				}
			}
		}

		/// <summary>
		/// Rest is the starting value; CalcRest is what remains after charges and may go negative
		/// for uncontrolled fields.
		/// </summary>
		class RestValueCalc
		{
			public readonly decimal Rest;
			public decimal CalcRest;
			public readonly int F014Id;

			public RestValueCalc(decimal rest, int? f014Id)
			{
				Rest = rest;
				CalcRest = rest;
				// A missing reason is stored as 0.
				F014Id = f014Id ?? 0;
			}
		}
	}
}
