/*
 * Keeps an in-memory cache of F014_DENY_REASON entities keyed by integer id, each loaded with its
 * deny types and both lexem links under the read context built in the constructor.
 * catchQueryResult fills the whole cache with one query. After each commit, Notify maps a saved or
 * deleted reason, type or lexem to the reason ids it affects, then reloads or drops just those
 * entries. GetDenyLexemAttributes walks the cached types and merges the attributes their compiled
 * lexem conditions use. Cache writes run under lockUniversal and reads under performLock.
 */
namespace IXRARIX.Entities
{
	using System;
	using System.Text;
	using System.Collections.Generic;
	using System.Linq;
	using System.Collections;
	using GEst.Entities;

	using IES.UI.Generated;
	using IXRARIX.Entities.Holders;
	using RaldaVia.Common;
	using GEst.Expression;
	using RaldaVia.Expressions;
	using System.Diagnostics;

	public class F014DenyReasonHolder : QueriedCachedDataHolder<int, F014_DENY_REASON>
	{
		public F014DenyReasonHolder()
			: base("Холдер причин отказа F014")
		{
			CurrentHolder = this;

			// The same context is passed to every entity query below, so each cached reason
			// carries DenyTypes, DenyLexem and CalcSumLexem, which the attribute collection later
			// reads.
			_pc = new ProtectedContext(Util.AccessLevel.READ);
			_pc.AddPath(PATH.Anchor.Add(F014_DENY_REASON.sicDenyTypes).Add(Util.AccessLevel.READ));
			_pc.AddPath(PATH.Anchor.Add(F014_DENY_REASON.sicDenyTypes).Add(F014_DENY_TYPE.sipCalcSumLexem).Add(Util.AccessLevel.READ));
			_pc.AddPath(PATH.Anchor.Add(F014_DENY_REASON.sicDenyTypes).Add(F014_DENY_TYPE.sipDenyLexem).Add(Util.AccessLevel.READ));
		}

		void RemoveItem(int f014DenyReasonId) => RemoveItems(new() { f014DenyReasonId });
		void RemoveItems(List<int> f014DenyReasonIdList)
		{
			// A null list does nothing.
			if (f014DenyReasonIdList is null) return;

			lockUniversal();
			try
			{
				foreach (var idObj in f014DenyReasonIdList)
				{
					innerHashtable.Remove(idObj);
				}
			}
			finally { unlockUniversal(); }
		}
		void ReloadItem(int f014DenyReasonId) => ReloadItems(new() { f014DenyReasonId });
		void ReloadItems(List<int> f014DenyReasonIdList)
		{
			// Cache entries whose ids the query does not return are left as they were. For
			// example, reloading [5, 7] when only 5 comes back replaces 5 and keeps the old 7.
			if (f014DenyReasonIdList is null) return;

			var query = new EntityQuery("IES.F014_DENY_REASON");
			var ieCondition = new ContainsExpression();
			foreach (var id in f014DenyReasonIdList)
			{
				ieCondition.AddElement(new ConstantExpression((object)id));
			}
			var c = new CompositeExpression();
			// The filter is one IN condition over all ids, so the database is queried once for the
			// whole list.
			c.AddExpression(new BinaryExpression(new Path(F014_DENY_REASON.siaF014DenyReasonID), ieCondition, BinaryOperation.In));
			query.SourceExpression = c;
			query.AddSelectColumns(_pc);
			query.Distinct = true;
			var entities = query.GetEntities();

			// The query has already run, so the write lock covers only the dictionary assignments
			// and not the database round trip.
			lockUniversal();
			try
			{
				foreach (F014_DENY_REASON item in entities)
				{
					var key = item.F014DenyReasonID.GetValue();
					innerHashtable[key] = item;
				}
			}
			finally { unlockUniversal(); }
		}

		/// <summary>
		/// Fills the dictionary from prepareQueryResult with every reason, with no filter. If the
		/// query returned a duplicate id, the later entity would replace the earlier one.
		/// </summary>
		protected override void catchQueryResult(Dictionary<string, object> data)
		{
			base.catchQueryResult(data);

			var rsDict = prepareQueryResult(data, true);

			// запросим в БД сущности F014
			var query = new EntityQuery("IES.F014_DENY_REASON");
			query.AddSelectColumns(_pc);
			query.Distinct = true;
			var entities = query.GetEntities();

			foreach (F014_DENY_REASON entity in entities)
			{
				var key = entity.F014DenyReasonID.GetValue();
				rsDict[key] = entity;
			}
		}

		public ProtectedContext GetDenyLexemAttributes(out string errors)
		{
			// The lock must cover the whole call below, because SelectMany is lazy and the cache
			// is only enumerated inside the static overload.
			performLock();
			try
			{
				if (innerHashtable != null)
				{
					var allDenyTypes = innerHashtable.Values.SelectMany(r => r.DenyTypes.Cast<F014_DENY_TYPE>());
					return GetDenyLexemAttributes(allDenyTypes, out errors);
				}
				// With no cache yet, the result is an empty context and errors is null.
				errors = default;
				return new();
			}
			finally { releaseLock(); }
		}
		/// <summary>
		/// Each type adds attributes from up to two lexems. A lexem that fails is skipped and the
		/// rest still run. For example, with two types where one DenyLexem throws, the result holds
		/// the other three lexems' attributes, and errors is the header followed by a newline and
		/// "id : message".
		/// </summary>
		public static ProtectedContext GetDenyLexemAttributes(IEnumerable<F014_DENY_TYPE> denyTypes, out string errors)
		{
			var allDenyLexemAttributes = new ProtectedContext();
			var errorMessages = new StringBuilder();
			foreach (var denyType in denyTypes)
			{
				if (denyType.DenyLexem != null && tryCollectAttributes(denyType.DenyLexem, errorMessages, out var folResultPC))
					allDenyLexemAttributes.Add(folResultPC);
				if (denyType.CalcSumLexem != null && tryCollectAttributes(denyType.CalcSumLexem, errorMessages, out folResultPC))
					allDenyLexemAttributes.Add(folResultPC);
			}
			errors = null;
			if (errorMessages.Length > 0)
				errors = $"Ошибка при сборке атрибутов (<идентификатор> : <ошибка>){errorMessages}";
			return allDenyLexemAttributes;
		}
		private static bool tryCollectAttributes(F014_DENY_LEXEM dl, StringBuilder errors, out ProtectedContext attributes)
		{
			// If CollectAttributes throws midway, the partly filled context is dropped because the
			// method returns false.
			attributes = new ProtectedContext();
			try
			{
				dl.CompiledCondition.CollectAttributes(attributes);
				// необходимо дополнительно добавить признак того, есть ли сопутствующий случай ЗС,
				// т.к. эта информация не требуется при формировании лексем, но используется при расче суммы
				ProtectedContext.AddAttribute(ObjectEntity.GetAttribute("IES.SCHET_SLUCH_ACCOMPLISHED"), attributes);
			}
			catch (Exception ex)
			{
				errors.AppendLine();
				errors.Append($"{dl.DenyLexemID.GetValue()} : {ex.Message}");
				return false;
			}
			return true;
		}

		public override List<NotificationProcessSubject> GetSubscription()
		{
			// These subscriptions make Notify fire on saves and deletes of all three entity kinds
			// that the cached graph is built from.
			var rs = base.GetSubscription();
			rs.Add(new("Delete", "IES.F014_DENY_REASON"));
			rs.Add(new("Save", "IES.F014_DENY_REASON"));
			rs.Add(new("Delete", "IES.F014_DENY_TYPE"));
			rs.Add(new("Save", "IES.F014_DENY_TYPE"));
			rs.Add(new("Delete", "IES.F014_DENY_LEXEM"));
			rs.Add(new("Save", "IES.F014_DENY_LEXEM"));
			return rs;
		}

		public override void Notify(RuleStage stage, Process process, ProcessOutput processOutput)
		{
			base.Notify(stage, process, processOutput);

			// Only committed changes touch the cache.
			if (stage == RuleStage.AfterCommit)
				if (process.Object is ObjectEntity entity)
				{
					// This is set for every ObjectEntity that reaches this point, including ones
					// that match none of the branches below.
					process.SendOnServer = false;
					if (entity is F014_DENY_REASON fdr)
					{
						switch (process.Name)
						{
							case "Save":
								// A Save reloads the reason only when HaveInserts() reports true.
								if (fdr.HaveInserts())
									ReloadItem(fdr.F014DenyReasonID.GetValue());
								break;
							case "Delete":
								RemoveItem(fdr.F014DenyReasonID.GetValue());
								break;
						}
					}
					else if (entity is F014_DENY_TYPE fdt)
					{
						// After commit a deleted type row is gone, so its owners are found in the cache.
						if (process.Name == "Delete")
						{
							// The owner ids are gathered under the read lock, which is released
							// before RemoveItems takes the write lock, so the two locks are never
							// nested.
							List<int> ownerIds;
							performLock();
							try
							{
								ownerIds = innerHashtable.Values.Where(r => r.DenyTypes.Cast<F014_DENY_TYPE>().Any(t => Equals(t.DenyTypeID.GetValue(), fdt.DenyTypeID.GetValue()))).Select(r => r.F014DenyReasonID.GetValue()).ToList();
							}
							finally { releaseLock(); }
							RemoveItems(ownerIds);
							return;
						}
						// For a saved type, the database is asked which reasons link to it through
						// DenyTypes, and those reasons are reloaded with fresh type data.
						var query = new DataQuery();
						query.SetEntityName("IES.F014_DENY_REASON");
						query.SelectExpression = new Path(F014_DENY_REASON.siaF014DenyReasonID);

						var denyTypeCondition = new SubQueryExpression();
						denyTypeCondition.SetLink(new Path(F014_DENY_REASON.sicDenyTypes));
						denyTypeCondition.SetEntityName("IES.F014_DENY_TYPE");
						denyTypeCondition.SourceExpression = new BinaryExpression(new Path(F014_DENY_TYPE.siaDenyTypeID), new ConstantExpression((object)fdt.DenyTypeID.GetValue()));
						query.SourceExpression = denyTypeCondition;

						var data = query.ReadQueryResult();
						// A type that no reason links to leaves the cache unchanged.
						if (data.Count == 0) return;
						var idList = new List<int>();
						foreach (var dr in data)
						{
							// The query selects only the reason id, so column 0 holds that id.
							idList.Add((int)dr[0]);
						}

						switch (process.Name)
						{
							case "Save":
								ReloadItems(idList);
								break;
							case "Delete":
								RemoveItems(idList);
								break;
						}
					}
					else if (entity is F014_DENY_LEXEM fdl)
					{
						var query = new DataQuery();
						query.SetEntityName("IES.F014_DENY_REASON");
						query.SelectExpression = new Path(F014_DENY_REASON.siaF014DenyReasonID);

						var sourceCondition = new CompositeExpression();
						// The two subqueries are joined with OR, so a reason matches when any of
						// its types uses the lexem as either its calc-sum lexem or its deny lexem.
						// For example, lexem 12 used as the deny lexem in reason 3 and as the
						// calc-sum lexem in reason 8 gives [3, 8].
						var compSourceCondition = new CompositeExpression(LogicOperation.Or);

						var calcSumLexemCondition = new SubQueryExpression();
						calcSumLexemCondition.SetLink(new Path(F014_DENY_REASON.sicDenyTypes));
						calcSumLexemCondition.SetEntityName("IES.F014_DENY_TYPE");
						calcSumLexemCondition.SourceExpression = new BinaryExpression(new Path(F014_DENY_TYPE.sipCalcSumLexem, F014_DENY_LEXEM.siaDenyLexemID), new ConstantExpression((object)fdl.DenyLexemID.GetValue()));
						compSourceCondition.AddExpression(calcSumLexemCondition);

						var denyLexemCondition = new SubQueryExpression();
						denyLexemCondition.SetLink(new Path(F014_DENY_REASON.sicDenyTypes));
						denyLexemCondition.SetEntityName("IES.F014_DENY_TYPE");
						denyLexemCondition.SourceExpression = new BinaryExpression(new Path(F014_DENY_TYPE.sipDenyLexem, F014_DENY_LEXEM.siaDenyLexemID), new ConstantExpression((object)fdl.DenyLexemID.GetValue()));
						compSourceCondition.AddExpression(denyLexemCondition);

						sourceCondition.AddExpression(compSourceCondition);
						query.SourceExpression = sourceCondition;

						var data = query.ReadQueryResult();
						if (data.Count == 0) return;
						var idList = new List<int>();
						foreach (var dr in data)
						{
							idList.Add((int)dr[0]);
						}

						// Save reloads every matched reason so that it holds the lexem's new
						// condition; Delete drops them from the cache.
						switch (process.Name)
						{
							case "Save":
								ReloadItems(idList);
								break;
							case "Delete":
								RemoveItems(idList);
								break;
						}
					}
				}
		}
	} // class F014DenyReasonHolder
} // namespace IES.Entities
