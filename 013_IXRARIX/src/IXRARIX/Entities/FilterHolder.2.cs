/*
 * Caches hidden-filter records, each mapped to its parsed expression lexem. It fills the cache by
 * querying filter records together with their role and entity IDs. Before an interactive save, it
 * rewrites a changed filter lexem so that a predicate sits at its root. For a list of an entity in
 * a user context, it adds the matching filters to the hidden, first-time and preferred predicates
 * the caller passes in. Reads of the shared innerHashtable are bracketed by
 * AcquireConcurrentAccess and ReleaseConcurrentAccess.
 */
using System;
using System.Collections.Generic;
using GEst;

namespace IXRARIX.Entities
{
	public class FilterHolder : Holders.QueriedCachedDataHolder<HIDDEN_FILTER, GEst.Expression.Lexem>
	{
		/// <summary>
		/// Template of the attributes each filter query must load: the role entity IDs and the
		/// target entity IDs. It is built once here, and each query gets a new Primitive made from
		/// it.
		/// </summary>
		private Expression.Primitive _requredPc;

		public FilterHolder()	
		{
			Expression.Path requredPath = new Expression.Path();
			requredPath.Append(HIDDEN_FILTER.sicHiddenFilterRoless);
			requredPath.Append(Entity.WellKnown_ENTITY_ID);

			Expression.Path requredPathEntity = new Expression.Path();
			requredPathEntity.Append(HIDDEN_FILTER.sipEntities);
			requredPathEntity.Append(Entity.WellKnown_ENTITY_ID);

			_requredPc = new Expression.Primitive();
			_requredPc.SetEntity(Entity.WellKnown_ENTITY_ID);
			_requredPc.Add(requredPath);
			_requredPc.Add(requredPathEntity);
			
			SetName("Холдер фильтров");
			CurrentHolder = this;
		}
		/// <summary>
		/// Чтение пользовательских данных о фильтрах
		/// </summary>
		/// <param name="data">Пользовательские данные</param>
		protected override void __AppendFromUserData(System.Collections.Generic.Dictionary<string, object> data)
		{
			base.__AppendFromUserData(data);
			
			System.Collections.Generic.IDictionary<HIDDEN_FILTER, Expression.Lexem> localHashtable =
				GetHashtableFromUserData(data, true);

			// The query runs on HIDDEN_FILTER records, limited to the current context.
			QueryData makeJustSummaryAboutfilters = new QueryData("IXRARIX.HIDDEN_FILTER");
			makeJustSummaryAboutfilters.SetEntityRequiredAttributesPc(new Expression.Primitive(_requredPc));
			makeJustSummaryAboutfilters.BelongsToContext = true;
	
			// Each returned record is stored under its own key with a fresh parse of its lexem
			// XML, so a key already in the table is replaced.
			foreach(HIDDEN_FILTER filter in makeJustSummaryAboutfilters.GetDataObjects())
				localHashtable[filter] =
					(Expression.Lexem)RaldaVia.Expressions.Converter.FromXmlToExpressionLexem(filter.Lexem.Read());
		}

		/// <summary>
		/// Регистрация процессов, в которых участвует данный холдер
		/// </summary>
		/// <returns>Регистрационные сведения о процессах</returns>
		public override System.Collections.Generic.List<KeyValuePair<string, string>> RegisterCommands()
		{
			System.Collections.Generic.List<KeyValuePair<string, string>> commands
				= base.RegisterCommands();
			// Subscribes this holder to INTERACTIVE_SAVE on HIDDEN_FILTER objects, so
			// HandleProcess is called for that command.
			commands.Add(new KeyValuePair<string, string>("INTERACTIVE_SAVE", "IXRARIX.HIDDEN_FILTER"));
            return commands;
		}

        /// <summary>
        /// Промежуточная обработка команды "сохранить изменения"
        /// </summary>
        /// <param name="stage">Этап</param>
        /// <param name="process">Процесс, в котором задействован данный холдер</param>
        /// <param name="processOutput">Данные, помещаемые в сообщение данного процесса</param>
		public override void HandleProcess(PipelineStage stage, RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput processOutput)
		{
			// Only the Before stage of INTERACTIVE_SAVE is changed here. Every other stage and
			// command goes straight to the base handler.
			if (stage == PipelineStage.Before && process.Name == "INTERACTIVE_SAVE")
			{
				HIDDEN_FILTER filter = process.Object as HIDDEN_FILTER;

				if (filter != null && (filter.Lexem as QueriedEntity).IsModified())
				{
					Expression.Lexem lexem =
						RaldaVia.Expressions.Converter.FromXmlToExpressionLexem(filter.Lexem.Read())
						as Expression.Lexem;
					
					// A lexem already rooted in a Predicate is kept as it is. Any other root, such
					// as a single comparison, is wrapped in a new Predicate, and its XML replaces
					// the stored value.
					if(lexem != null && !(lexem is Expression.Predicate))
					{
						QueriedEntity qe = filter.Lexem;
						
						Expression.Predicate pc = new Expression.Predicate();
						pc.Add(lexem);

						qe.Update(pc.Xml);
					}
				}
			}
			// The base handler runs after the rewrite, so it sees the wrapped XML.
			base.HandleProcess(stage, process, processOutput);
		}
		
		/// <summary>
		/// Walks a non-generic enumerator and keeps the values of items that are lexems and convert
		/// to a Guid. Other items are skipped, and a repeated ID is kept once.
		/// </summary>
		internal static System.Collections.Generic.HashSet<Guid> CollectRuleIds(System.Collections.IEnumerator enumerator)
		{
			System.Collections.Generic.HashSet<Guid> ids = 
				new System.Collections.Generic.HashSet<Guid>();

			Expression.Lexem lexem;
			Guid guid = Guid.Empty;

			while(enumerator.MoveNext())
			{
				lexem = enumerator.Current as Expression.Lexem;
				if(lexem != null && Expression.Converter.ToGuidFromUni(lexem.GetValue(), ref guid))
					ids.Add(guid);
			}
			return ids;
		}

		/// <summary>
		/// Filters whose IDs already appear inside hidden, firstTime or prefered are treated as
		/// applied and are not added to that predicate again. hidden and firstTime are required;
		/// prefered may be null.
		/// </summary>
		public void CollectListCriterias(
			string entity,
			string context,
			
			// Результат
			Expression.Predicate hidden,
			Expression.Predicate firstTime,
			Expression.Predicate prefered)
		{
			if (hidden == null)
				throw new ArgumentNullException("hidden");
			if (firstTime == null)
				throw new ArgumentNullException("firstTime");

			System.Collections.Generic.HashSet<Guid> idRules = CollectRuleIds(
				((Expression.Predicate)hidden).InnerEnumerator);
			System.Collections.Generic.HashSet<Guid> idFirstTime = CollectRuleIds(
				((Expression.Predicate)firstTime).InnerEnumerator);
			// A null prefered gives an empty ID set, and the preferred output is skipped below.
			System.Collections.Generic.HashSet<Guid> idPrefered = prefered == null ? new System.Collections.Generic.HashSet<Guid>() : CollectRuleIds(
				((Expression.Predicate)prefered).InnerEnumerator);

			RaldaVia.Expressions.ClassType classType =			
				Entity.DefaultClassOf(entity);

			// The lock covers the whole scan of the cache and is released in finally, even if a
			// filter throws.
			AcquireConcurrentAccess();
			try
			{
				if(innerHashtable != null)
					foreach(System.Collections.Generic.KeyValuePair<HIDDEN_FILTER, Expression.Lexem> pair in innerHashtable)
						// выбирать только подходящие по имени сущности
						if(Entity.IsClassOf(Entity.DefaultClassOf(pair.Key.Entities.EntityID.Read()), classType, false)
							// и контексту пользователя
							&& ((pair.Key.Context.IsNull() && String.IsNullOrEmpty(context))
							|| (!pair.Key.Context.IsNull() && pair.Key.Context.Read() == "*")
							|| (!pair.Key.Context.IsNull() && pair.Key.Context.Read() == context)
							))
						{
							// The cached lexem is cloned, so setting the comment and adding it to
							// a predicate leave the cache unchanged.
							Expression.Lexem lexem = (Expression.Lexem)pair.Value.Clone();
							lexem.SetComment(((Entity)pair.Key).GetComments());

							switch(pair.Key.FilterType.Read())
							{
							// Context rule for the check above: a null record context matches only
							// a null or empty context, "*" matches any context, and any other
							// value must equal it. With context "A", records "*" and "A" match,
							// but a null record does not.
							case 0: // Обычный фильтр
								// Применялся хоть раз?
								if(idRules.Contains(pair.Key.HiddenFilterID.Read()))
									continue;
								// вкладывать результат фильтра в общее логическое выражение
								hidden.Add(lexem);
								break;
							// Types 1 and 2 go to firstTime unless their ID is already there. Type
							// 2 is also a preferred candidate. A type outside 0 to 2 is ignored.
							case 1: // Сначало фильтр
							case 2:
								// Показывать первый раз?
								if(!idFirstTime.Contains(pair.Key.HiddenFilterID.Read()))
									firstTime.Add(lexem);
								if(pair.Key.FilterType.Read() == 2 && prefered != null)
									if(!idPrefered.Contains(pair.Key.HiddenFilterID.Read()))// Предпочитительный?
										prefered.Add(lexem);
								break;
							}
						}
			}
			finally { ReleaseConcurrentAccess(); }
		}
	}
}
