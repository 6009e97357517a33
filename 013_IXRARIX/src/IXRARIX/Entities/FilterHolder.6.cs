/*
 * Caches hidden filter entities, each mapped to its parsed boolean expression, and merges them
 * into criteria supplied by callers. On load, ProcessData queries every IES.HIDDEN_FILTER with the
 * schema stored by the constructor and parses each Lexem into the cache. HandleProcess rewrites a
 * filter's Lexem into LexemStringValue form on interactive save, then always calls the base
 * handler. Under the read lock, CollectListCriterias picks cached filters matching an entity and
 * context. It appends them to the hidden, first-time and preferred criteria by filter type,
 * skipping IDs those criteria already hold.
 */
using System;
using RaldaVia.Common;
using RaldaVia.Expressions;
using RaldaVia.Holders;
using RaldaVia.Lexems;
using RaldaVia.Lexems.DBase;

namespace IXRARIX.Entities
{
    /// <summary>
    /// Описывает холдер для фильтров.
    /// </summary>
    public class FilterHolder : EntityHolder<HIDDEN_FILTER, BaseBoolExpression>
    {
        /// <summary>
        /// Описывает схему данных для требуемых подключаемых сущностей.
        /// </summary>
        private static DataSchema _requredPc;

        /// <summary>
        /// Инициализирует экземпляр FilterHolder
        /// </summary>
        public FilterHolder()
        {
            // The schema takes the role and entity links, so the loaded filters carry the Entities
            // link that CollectListCriterias compares.
            DataSchema dataSchema = new DataSchema();
            dataSchema.IncludeEntity(LinkDescriptor.All);
            dataSchema.IncludePath(new EntityPath(HIDDEN_FILTER.sicHiddenFilterRoless,
                LinkDescriptor.All));
            dataSchema.IncludePath(new EntityPath(HIDDEN_FILTER.sipEntities,
                LinkDescriptor.All));
            // The field is static, so each new instance replaces the schema that ProcessData reads
            // for all instances.
            _requredPc = dataSchema;
            
            this.base_name = "Холдер фильтров";
            CurrentHolder = this;
        }

        /// <summary>
        /// Выбирает экземпляры заданых классов из хранилища данных и помещает его в холдер.
        /// </summary>
        /// <param name="data">Данные.
        /// Ключ - имя хранилища данных,
        /// Значение - словарь с данными, где ключом является ключ для этого хранилища данных,а значением - выбранные из хранилища данные</param>
        protected override void ProcessData(System.Collections.Generic.Dictionary<string, object> data)
        {
            base.ProcessData(data);
            var cachedEntities = CreateNewCachedEntitiesObject(data, true);
           
            EntityQuery entityQuery = new EntityQuery("IES.HIDDEN_FILTER");
            // The query schema is built from the stored schema, and IsUnion is set on the query
            // before it runs.
            entityQuery.DataSchema = new DataSchema(_requredPc);
            entityQuery.IsUnion = true;

            // Each loaded filter entity becomes a cache key. The explicit cast throws
            // InvalidCastException if the parser returns a non-null value of another type.
            foreach (HIDDEN_FILTER sc in entityQuery.Execute())
                cachedEntities[sc] = (BaseBoolExpression)LexemParser.Parse(sc.Lexem.Val);
        }

        /// <summary>
        /// Получает список процессов для работы с сущностью.
        /// </summary>
        /// <returns>Список процессов.</returns>
        public override System.Collections.Generic.List<IEntityHolderProcessDescriptor> GetEntityProcessDescriptors()
        {
            System.Collections.Generic.List<IEntityHolderProcessDescriptor> optionDescriptors = base.GetEntityProcessDescriptors();
            optionDescriptors.Add(new IEntityHolderProcessDescriptor("INTERACTIVE_SAVE", "IES.HIDDEN_FILTER"));
            return optionDescriptors;
        }

        /// <summary>
        /// Обрабатывает процесс.
        /// </summary>
        /// <param name="stage">Стадия процесса.</param>
        /// <param name="process">Процесс.</param>
        /// <param name="processOutput">Выходные данные процесса.</param>
        public override void HandleProcess(ProcessStage stage, RaldaVia.Common.Process process, ProcessOutput processOutput)
        {
            switch (stage)
            {
                case ProcessStage.ApplyLocalChanges:
                    // A filter with an empty Lexem is left as is. A parsed expression not already
                    // a LexemStringValue is wrapped in a new one, and that wrapper's text replaces
                    // the stored Lexem. Every stage, this one included, still reaches the base
                    // call after the switch.
                    if (process.Name == "INTERACTIVE_SAVE")
                    {
                        HIDDEN_FILTER hiddenFilter = process.Object as HIDDEN_FILTER;
                        if ((hiddenFilter != null) && (hiddenFilter.Lexem.HasValue()))
                        {
                            var lexemParsed = LexemParser.Parse(hiddenFilter.Lexem.Val) as BaseBoolExpression;

                            if ((lexemParsed != null) && (!(lexemParsed is LexemStringValue)))
                            {
                                LexemStringValue dl = new LexemStringValue();
                                dl.AddConstituent(lexemParsed);
                                hiddenFilter.Lexem.Val = dl.GetText();
                            }
                        }
                    }
                    break;
            }
            base.HandleProcess(stage, process, processOutput);
        }

        /// <summary>
        /// Коллекционирует критерии для определённой сущности, контекста, расположения и типа атрибута.
        /// </summary>
        /// <param name="entity">Сущность.</param>
        /// <param name="context">Контекст.</param>
        /// <param name="hidden">Скрытый критерий.</param>
        /// <param name="firstTime">Критерий для первого открытия.</param>
        /// <param name="prefered">Расширенный критерий.</param>
        public void CollectListCriterias(string entity, string context,
            LexemStringValue hidden, LexemStringValue firstTime, LexemStringValue prefered)
        {
            // Only hidden and firstTime are required; a null prefered is skipped.
            if (hidden == null)
                throw new ArgumentNullException("hidden");
            if (firstTime == null)
                throw new ArgumentNullException("firstTime");

            // Keeps only constituents that are BaseBoolExpression and whose StringValue parses as
            // a Guid. Other constituents are ignored, and duplicate IDs collapse in the set.
            System.Collections.Generic.HashSet<Guid> collectIdsSet(System.Collections.IEnumerator enumerator)
            {
                var result = new System.Collections.Generic.HashSet<Guid>();

                while (enumerator.MoveNext())
                {
                    var l = enumerator.Current as BaseBoolExpression;
                    Guid id;
                    if (l != null && GuidHelper.TryParse(l.StringValue, out id))
                    {
                        result.Add(id);
                    }
                }
                return result;
            }

            // These sets hold the filter IDs the caller's criteria already contain, so a filter
            // present there is not appended again.
            var hiddenFilterIds = collectIdsSet(hidden.GetConstituents());
            var firstTimeFilterIds = collectIdsSet(firstTime.GetConstituents());
            var preferedFilterIds = prefered == null ? new System.Collections.Generic.HashSet<Guid>() : collectIdsSet(prefered.GetConstituents());
            
            // Resolved once and compared against each cached filter's entity in the loop.
            var entityAgent = ENTITY_AGENT.GetByEntityCodeAndPackageCode(entity);

            EnterReadLock();

            try
            {

                // If nothing is loaded the loop is skipped and all three criteria are left
                // unchanged.
                if (innerHashtable != null)
                    foreach (var filter in innerHashtable)
                    {
                        if (!ENTITY_AGENT.IsEqualKeys(ENTITY_AGENT.GetByEntityId(filter.Key.Entities.EntityID.Val), entityAgent, false))
                            continue;

                        // A filter whose Context has the default text value applies to every
                        // context; otherwise the context must match exactly. Example: a filter
                        // with Context "A" is skipped for a call with context "B".
                        if ((!filter.Key.Context.IsDefaultTextValue()) && (filter.Key.Context.Val != context))
                            continue;

                        // The ExpressionCopy result is marked with the filter's entity descriptor.
                        // For type 2 that same object is added to both firstTime and prefered.
                        var lexem = filter.Value.ExpressionCopy();
                        lexem.MarkProperties(filter.Key.GetEntityDescriptor());

                        // Type 0 goes to hidden, type 1 to firstTime only, and type 2 to firstTime
                        // and, when given, prefered. Any other value adds nothing.
                        switch (filter.Key.FilterType.Val)
                        {
                            case 0:
                                if (!hiddenFilterIds.Contains(filter.Key.HiddenFilterID.Val))
                                    hidden.AddConstituent(lexem);
                                break;
                            case 1:
                            case 2:
                                if (!firstTimeFilterIds.Contains(filter.Key.HiddenFilterID.Val))
                                    firstTime.AddConstituent(lexem);

                                if ((filter.Key.FilterType.Val == 2) && (prefered != null) && (!preferedFilterIds.Contains(filter.Key.HiddenFilterID.Val)))
                                    prefered.AddConstituent(lexem);
                                break;
                        }
                    }
            }
            finally
            {
                // Released in finally so an exception while marking or adding leaves no read lock
                // held.
                ExitReadLock();
            }
        }
    }
}
