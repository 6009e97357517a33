/*
 * Wraps one database row of fact records used by the plan cut and knows that row's column layout.
 * GetValueLexems builds the first columns: six fixed ones described by FactColumn, followed by the
 * key paths. GetParameterValueLexems appends three columns for each parameter link and writes each
 * Mapper's Index so that rows can locate them. GetParameterValueLexems must therefore be called
 * with the same key count before any row is read. The constructor slices out the key values, and
 * UnwrapRests turns each link's columns into rest fields for each level.
 */
using System;
using RaldaVia.Extensions.Lexem;
using IXRARIX.Entities;
using IXRARIX.Entities.PlanFact;
using JetBrains.Annotations;
using System.Linq;
using GEst.Expression;
using GEst.Common;
using GEst.Description;
using System.Collections.Immutable;
using System.Collections.Generic;

namespace IXRARIX.Server.Handlers.PlanCut
{
	//Предварительный срез для исключения всевозможных случаев отказов, действия пользователя и Оснований для которых были нивелированы действиями других пользователей
	struct SchetItemFactRow
	{
		readonly object[] _dbRow;
		readonly List<Mapper> _parameterLinksMap;
		readonly Dictionary<(int level, string keyField), Mapper> _attributesMap;
		public readonly ImmutableList<object> Keys;

		/// <summary>
		/// Unboxing throws if the column holds null or a different type.
		/// </summary>
		public readonly Guid ID => (Guid)_dbRow[FactColumn.ID];

		public readonly int Entity => (int)_dbRow[FactColumn.Entity];

		/// <summary>
		/// A null or non-decimal value is read as 0.
		/// </summary>
		public readonly decimal FactValue => (_dbRow[FactColumn.FactValue] as decimal?) ?? 0;

		public readonly Guid CutGroupID => (Guid)_dbRow[FactColumn.CutGroupID];

		public readonly bool IsItemExcludedByFilter => (_dbRow[FactColumn.IsItemExcludedByFilter] as bool?) ?? false;

		public readonly bool IsItemExcludedByUser => (_dbRow[FactColumn.IsItemExcludedByUser] as bool?) ?? false;

		public SchetItemFactRow([NotNull] object[] dbRow, int keyPathsCount, [NotNull] List<Mapper> parameterLinksMap, [NotNull] Dictionary<(int level, string keyField), Mapper> attributesMap)
		{
			//Последовательность: ID, Entity, Value, CutGroupId, исключена фильтром, исключена пользователем, Path1, Path2, ...
			this._dbRow = dbRow;
			this._parameterLinksMap = parameterLinksMap;
			this._attributesMap = attributesMap;
			// Keys start right after the last fixed column. For example, with Last = 5 and
			// keyPathsCount = 2, Keys takes indexes 6 and 7.
			Keys = ImmutableList.Create(dbRow.Skip(FactColumn.Last + 1).Take(keyPathsCount).ToArray());
		}

		//В Nullable отаказом устанавливаются до распаковки в остатки
		public IEnumerable<(RestFieldByLevel field, bool isValueControl, int? f014Id, decimal value)> UnwrapRests(int[] levels, RestKey restKey)
		{
			foreach(var linksMapElement in _parameterLinksMap)
			{
				var levelsRepleace = levels; //Для Rider
				foreach(var ol in levelsRepleace)
				{
					// The link's first column holds the field name. The attributes map is keyed by
					// level and that name, so links without a matching attribute for a level yield
					// nothing.
					string attributeName = _dbRow[linksMapElement.Index] as string; //Уровень измерения Х измерения группы учёта по полю, которое может отсутствовать у классифкатора
					if(_attributesMap.TryGetValue((ol, attributeName), out var attributeLinkMapElement))
					{
						// The second and third columns of the link follow at Index+1 and Index+2.
						// This unboxing throws if the flag is null.
						bool isValueControl = (bool)_dbRow[linksMapElement.Index + 1];
						int? f014Id = _dbRow[linksMapElement.Index + 2] as int?; //Причина отказа из классификатора
						// The value comes from the attribute mapper's own column, and null is read
						// as 0.
						decimal value = (_dbRow[attributeLinkMapElement.Index] as decimal?) ?? 0;
						var innerRestKey = new RestKey(ol, restKey);
						// One entry is yielded for each link and level pair that has a matching
						// attribute.
						yield return (new RestFieldByLevel(ol, attributeName, innerRestKey, levels), isValueControl, f014Id, value);
					}
				}
			}
		}

		//Невключённые в расчёт записи факта не влияют на остатки
		public static List<ILexem> GetValueLexems(string exclusionFilter, IEnumerable<Path> keyPaths)
		{
			List<ILexem> lexems = new List<ILexem>();
			lexems.Add(new Path(SCHET_ITEM_FAKT.siaSchetItemFaktID));
			lexems.Add(new Path(BaseObject.SSObjectTypeID));
			lexems.Add(new Path(SCHET_ITEM_FAKT.siaValue));
			//Подзапрос с ISNULL для определения ID группы основных данных забирает её по первому ненулевому ID типа объекта
			Lexem groupCondition = null;
			foreach(IObjectDescription itemFaktDesc in SCHET_ITEM_FAKT.CollectItemFactDescriptions())
			{
				var typicalItemFact = (ISchetItemFact)itemFaktDesc.TypicalObject();
				var cutGroupIdPath = typicalItemFact.CutGroupIdPath;
				// Builds a nested IsNull chain. For descriptions A, B and C it gives
				// IsNull(IsNull(A, B), C), which is the first non-null cut group ID.
				groupCondition = groupCondition is null ? cutGroupIdPath : new IsNull(groupCondition, cutGroupIdPath);
			}
			lexems.Add(groupCondition);
			//Учёт записей которые не загружены в аналитику
			if(string.IsNullOrEmpty(exclusionFilter))
			{
				// With no filter, the excluded-by-filter column is the constant false.
				lexems.Add(new ConstOperand(false));
			}
			else
			{
				Criteria whereLoadOut = new Criteria();
				// OwnerQueryLevel = 1 ties the subquery to the outer row, which makes it a
				// correlated lookup of the same fact record.
				whereLoadOut.Add(new Criterion(SCHET_ITEM_FAKT.siaSchetItemFaktID, new Path(SCHET_ITEM_FAKT.siaSchetItemFaktID) { OwnerQueryLevel = 1 }));
				whereLoadOut.Add(LexemProcessor.ParseAny(exclusionFilter));
				// Top 1 returning true yields true when the filter matches and null otherwise. The
				// row reader maps null to false.
				QueryValue loadOutBack = new QueryValue("IES.SCHET_ITEM_FAKT", whereLoadOut) { Top = 1, Value = new ConstOperand(true) };
				lexems.Add(loadOutBack);
			}
			//Учёт записей, которые были исключены пользователем
			Criteria whereUserExcluded = new Criteria();
			whereUserExcluded.Add(new Criterion(SCHET_ITEM_FAKT.siaSchetItemFaktID, new Path(SCHET_ITEM_FAKT.siaSchetItemFaktID) { OwnerQueryLevel = 1 }));
			whereUserExcluded.Add(new Criterion(new Path(SCHET_ITEM_FAKT.silPlanCutItem, PLAN_CUT_ITEM.sichCutReason), new ChoiceOperand(3, "IES.PLAN_CUT_ITEM", "CutReason")));
			QueryValue whereUserExcludedBack = new QueryValue("IES.SCHET_ITEM_FAKT", whereUserExcluded) { Top = 1, Value = new ConstOperand(true) };
			// Here the null case is turned into false in the query itself.
			var isItemExcludedByUser = new IsNull(new LexemList { whereUserExcludedBack, new ConstOperand(false) });
			lexems.Add(isItemExcludedByUser);
			lexems.AddRange(keyPaths);
			return lexems;
		}

		public static List<ILexem> GetParameterValueLexems(int keysCount, List<Mapper> parameterLinksMap)
		{
			var valuePathes = new List<ILexem>();
			for(int i = 0; i < parameterLinksMap.Count; i++)
			{
				// Each link takes three columns. For example, with keysCount = 2 the first link's
				// Index is 5+1+2+0 = 8 and the second link's is 11.
				parameterLinksMap[i].Index = FactColumn.Last + 1 + keysCount + valuePathes.Count;
				valuePathes.Add(new Path(parameterLinksMap[i].MapPath, CLASSIFICATION_SETTING.siaFieldName));
				valuePathes.Add(new Path(parameterLinksMap[i].MapPath, CLASSIFICATION_SETTING.siaIsValueControlParameter));
				Criteria whereF014DenyReason = F014_DENY_REASON.siaKod.Equality(new ConstOperand(PlanCutHandler.DefaultF014DenyReasonKod)).And(F014_DENY_REASON.siaOsn.Equality(new ConstOperand(PlanCutHandler.DefaultF014DenyReasonOsn)));
				QueryValue qvF014IdNullStab = new QueryValue("IES.F014_DENY_REASON", whereF014DenyReason) { Top = 1, Value = F014_DENY_REASON.siaF014DenyReasonID };
				qvF014IdNullStab.AddLexemToOrderBy(F014_DENY_REASON.siaDATEBEG, true);
				qvF014IdNullStab.AddLexemToOrderBy(F014_DENY_REASON.siaF014DenyReasonID);
				// When the setting has no deny reason, a default is looked up by code and basis
				// and taken from the first row ordered by DATEBEG and then ID.
				valuePathes.Add(new IsNull(new Path(parameterLinksMap[i].MapPath, CLASSIFICATION_SETTING.sipF014DenyReason), qvF014IdNullStab));
			}
			return valuePathes;
		}

		static class FactColumn
		{
			public const int ID = 0;
			public const int Entity = 1;
			public const int FactValue = 2;
			public const int CutGroupID = 3;
			public const int IsItemExcludedByFilter = 4;
			public const int IsItemExcludedByUser = 5;
			/// <summary>
			/// Key columns begin at Last + 1, so adding a fixed column means raising Last.
			/// </summary>
			public const int Last = IsItemExcludedByUser;
		}

		static class PlanColumn
		{
			public const int FieldName = 0;
			public const int IsValueControl = 1;
			public const int F014Id = 2;
		}
	}
}
