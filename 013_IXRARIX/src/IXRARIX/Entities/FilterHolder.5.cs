/*
 * Caches every loaded HIDDEN_FILTER next to its parsed lexem and hands initialised copies of those
 * lexems to callers building filter collections. IncomeData loads filters with the paths fixed in
 * the constructor and parses their Lexem XML. An interactive save first wraps a lone lexem in a
 * collection. CollectListCriterias reads the cache under the compute lock to sort matching filters
 * into hidden, first-time and preferred collections.
 */
namespace IXRARIX.Entities
{ 
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Linq;
	using GEst.Expression;
	using IXRARIX.Entities.CachedDataProperties;
	using IXRARIX.Entities.Holders;
	using RaldaVia.Common;

	public class FilterHolder : QueriedCachedDataHolder<HIDDEN_FILTER, GEst.Expression.Lexem>
	{
		public FilterHolder()
			: base()
		{
			// Kept in _requredPc so that every IncomeData call queries HIDDEN_FILTER with the same
			// paths. Entities is fetched with all its attributes because CollectListCriterias
			// reads Entities.EntityID.
			QueryParams requredPc = new QueryParams();
			requredPc.AddPath(SchemaItem.AllAttributes);
			requredPc.AddExpressionPath(new GEst.Expression.Path(new ILexem[] { HIDDEN_FILTER.sicHiddenFilterRoless, SchemaItem.AllAttributes }));
			requredPc.AddExpressionPath(new GEst.Expression.Path(new ILexem[] { HIDDEN_FILTER.sipEntities, SchemaItem.AllAttributes }));
			_requredPc = requredPc;

			SetName("Холдер фильтров");

			CurrentHolder = this;
		}

		protected override void IncomeData(Dictionary<string, object> data)
		{
			base.IncomeData(data);

			// Each loaded filter is the key, and its Lexem XML turned into a lexem object is the
			// value, in the dictionary that CollectData returns.
			var dict = CollectData(data, true);
			var newObjects = new CachedDataFilter("IXRARIX.HIDDEN_FILTER");
			newObjects.AddAttribute(new QueryParams(_requredPc));
			newObjects.ShowEntityAttributes = true;
			foreach (HIDDEN_FILTER obj in newObjects.GetObjects())
			{
				dict[obj] = (GEst.Expression.Lexem)LexemFactory.InitByVal(obj.Lexem.Value);
			}
		}

		public override List<ProcessHolder> GetActions()
		{
	 		List<ProcessHolder> result = base.GetActions();
			var actionName = "INTERACTIVE_SAVE";
			result.Add(new ProcessHolder(actionName, "IXRARIX.HIDDEN_FILTER"));
			return result;
		}

		public override void SetRunQueryParams(ProcessRunStage stage, RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput processOutput)
		{
			if (stage == ProcessRunStage.BeforeRun && process.Name == "INTERACTIVE_SAVE")
			{
				var filt = process.Object as HIDDEN_FILTER;

				// A single saved lexem is wrapped in a IXRARIXCollection, so stored filters always
				// hold a collection. Empty lexems and existing collections are saved as is.
				if (filt != null && filt.Lexem.IsNotNull)
				{ 
					var lex = LexemFactory.InitByVal(filt.Lexem.Value) as GEst.Expression.Lexem;

					if (lex != null && !(lex is IXRARIXCollection))
					{
						var collection = new IXRARIXCollection();
						collection.AddLexem(lex);
						filt.Lexem.Value = collection.Xml;
					}
				}
			}
			base.SetRunQueryParams(stage, process, processOutput);
		}

		//Собирает критерии фильтров для сущности и контекста
		public void CollectListCriterias(string entity,string context,IXRARIXCollection hidden, IXRARIXCollection firstTime, IXRARIXCollection prefered)
		{
			// hidden and firstTime are required. prefered may be null, and then its id set is
			// empty and type 2 filters go only to firstTime.
			if (hidden == null)
				throw new ArgumentNullException("hidden");
			if (firstTime == null)
				throw new ArgumentNullException("firstTime");

			var hiddenIds = collectIdsSet(hidden.GetEnumerator());
			var firstTimeIds = collectIdsSet(firstTime.GetEnumerator());
			var preferedIds = prefered == null ? new HashSet<Guid>() : collectIdsSet(prefered.GetEnumerator());
			IXRARIXEntity currEntity = EntityObject.GetEntityFromCache(entity);

			// The lock is released in finally, so an exception from cloning or initialising a
			// lexem still frees it.
			this.ComputeGetAndWaitAction();
			try
			{
				if (this.innerHashtable != null) 
				{
					foreach (var pair in this.innerHashtable)
					{
						// A filter applies when its entity is a parent of the requested one and
						// its context fits. A null context matches only a null or empty request,
						// "*" matches any request, and otherwise the strings must be equal. For
						// example, a request for "orders" matches "*" and "orders" but not a
						// filter without a context.
						if (EntityObject.IsParentOf(EntityObject.GetEntityFromCache(pair.Key.Entities.EntityID.Value), currEntity, false) &&
							((pair.Key.Context.IsNull && string.IsNullOrEmpty(context)) ||
								(pair.Key.Context.IsNotNull && pair.Key.Context.Value == "*") || (pair.Key.Context.IsNotNull && pair.Key.Context.Value == context)))
						{
							// Init runs on a clone with the filter's own lexem context, so the
							// cached lexem is not the object that gets initialised and added.
							GEst.Expression.Lexem lexem = pair.Value.Clone();
							lexem.Init(pair.Key.GetLexemContext());
							switch (pair.Key.FilterType.Value)
							{
								//Скрытые фильтры
								case 0:
									// The id sets hold each Guid parsed from lexems already in the
									// target collection, and a filter whose HiddenFilterID is
									// among them is skipped.
									if (!hiddenIds.Contains(pair.Key.HiddenFilterID.Value))
									{
										hidden.AddLexem(lexem);
									}
									break;
								//Предпочтительные и обязательные фильтры
								case 1:
								case 2:
									if (!firstTimeIds.Contains(pair.Key.HiddenFilterID.Value))
									{
										firstTime.AddLexem(lexem);
									}
									// Type 2 goes to both firstTime and prefered, and type 1 goes
									// only to firstTime.
									if (pair.Key.FilterType.Value == 2 && prefered != null && !preferedIds.Contains(pair.Key.HiddenFilterID.Value))
									{
										prefered.AddLexem(lexem);
									}
									break;
								default: break;
							}
						}
					}
				}
			}
			finally
			{
				this.FreeComputeAndWaitAction();
			}
		}

		/// <summary>
		/// Items that are not lexems, and lexems whose ToValue does not parse as a Guid, are left
		/// out of the set.
		/// </summary>
		HashSet<Guid> collectIdsSet(IEnumerator enumerator)
		{
			HashSet<Guid> result = new HashSet<Guid>();
			while (enumerator.MoveNext())
			{
				var l = enumerator.Current as GEst.Expression.Lexem;
				if (l != null)
				{
					Guid id;
					if (GuidHelper.TryParse(l.ToValue(), out id))
						result.Add(id);
				}
			}
			return result;
		}
	}
}
