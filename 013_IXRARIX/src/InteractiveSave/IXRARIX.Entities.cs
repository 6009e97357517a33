/*
 * Keeps a store of items keyed by HiddenFilters2 records, fills it from a hidden filter, handles
 * the interactive-save action and merges stored entries into caller-supplied parameter sets. The
 * constructor builds the hidden filter once, and ApplyHiddenFilter wraps it in a new filter, loads
 * the matching records and stores one item per record. RunInteractiveSave publishes a wrapped
 * model only for ModifyToBase events with the INTERACTIVE_SAVE action, and it passes every event
 * on to the dispatcher afterwards. MergeHiddenItems holds record loading suspended while it walks
 * the store, and CollectGuids supplies the key sets it uses to skip items already present.
 */
namespace InteractiveSave {

    #region Imports declarations

    using System;
    using System.Collections;
    using System.Collections.Generic;

    using RaldaVia.Common;

    using App.HiddenFilters;
    using EntityModels;

    #endregion

    public partial class InteractiveSaveHandler : KeyedEntryStore<HiddenFilters2, ItemKind>
    {


        #region Override methods

        /// <summary>
        /// The filter combines IsActual on its own with two column sets that pair Planned and
        /// PolicyPeriod each with IsActual. The handler is then registered and assigned to
        /// Instance.
        /// </summary>
        public InteractiveSaveHandler()
        {
            ValidationResult f = new ValidationResult();
            Runtime2.MemberAppender.Append(f, KeyAttributeInfo.IsActual);
            Runtime2.PropertyAdder.Add(f, new ColumnSet(new ParameterValue[] { HiddenFilters2.Planned, KeyAttributeInfo.IsActual }));
            Runtime2.PropertyAdder.Add(f, new ColumnSet(new ParameterValue[] { HiddenFilters2.PolicyPeriod, KeyAttributeInfo.IsActual }));
            HiddenFilter = f;

            Runtime2.ActionRegistry.Register(this, "");

            Instance = this;
        }

        //инициализация
        protected override void ApplyHiddenFilter(Dictionary<string, object> parameters)
        {
            Runtime2.DialogInitializer.Init(this, parameters);

            // Entries are written through the indexer below, so a key loaded twice keeps the item
            // from the last record.
            IDictionary<HiddenFilters2, ItemKind> hashtable = base.GetStore(parameters, true);

            ReasonFilter f = new ReasonFilter("IXRARIX.HIDDEN_FILTER");
            Runtime2.FilterCombiner.AddFilter(f, new ValidationResult(HiddenFilter));
            f.HideNoAccessForRead = true;

            // The using block disposes the enumerator even when a cast or an item creation throws.
            using (IEnumerator<EntityInstance> enumerator = Runtime2.RecordLoader.Load(Runtime2.EventFilter.Modify(f)))
            {
                while (enumerator.MoveNext())
                {
                    // The record is cast directly, so a record that is not HiddenFilters2 throws
                    // InvalidCastException instead of being skipped.
                    HiddenFilters2 key = (HiddenFilters2)enumerator.Current;

                    hashtable[key] = (ItemKind)Runtime2.ItemFactory.Create(Runtime2.StringFormatter.Format(Runtime2.RowAccessor.GetRow(key)));
                }
            }
        }

        public override List<ActionRule> GetInteractiveSaveActions()
        {
            List<ActionRule> L = Runtime2.ActionListProvider.GetStoreActions(this);
            L.Add(new ActionRule("INTERACTIVE_SAVE", "IXRARIX.HIDDEN_FILTER"));
            return L;
        }

        public override void RunInteractiveSave(ActionKind eventType, RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput output)
        {
            // Both conditions must hold: the event is ModifyToBase and the process action matches
            // INTERACTIVE_SAVE under TextComparer.Congruent.
            if (eventType == ActionKind.ModifyToBase &&
                    Runtime2.TextComparer.Congruent(Runtime2.ProcessReader.GetAction(process), "INTERACTIVE_SAVE"))
            {
                HiddenFilters2 issue_policy = Runtime2.ProcessKeyReader.GetKey(process) as HiddenFilters2;

                if (issue_policy != null && Runtime2.RowFilter.HandlesModify(Runtime2.RowAccessor.GetRow(issue_policy)))
                {
                    // The as cast turns a created object that is not ItemKind into null, and then
                    // nothing is published.
                    ItemKind model = Runtime2.ItemFactory.Create(Runtime2.StringFormatter.Format(Runtime2.RowAccessor.GetRow(issue_policy))) as ItemKind;

                    // A model that is already a ParameterSet is not wrapped again; any other model
                    // is put alone into a new ParameterSet and published under the row key.
                    if (model != null && !(model is ParameterSet))
                    {
                        TextValue key = Runtime2.RowAccessor.GetRow(issue_policy);
                        ParameterSet changed_watch_model = new ParameterSet();
                        Runtime2.ParameterSetWriter.Add(changed_watch_model, model);
                        Runtime2.DataPublisher.SetData(key, Runtime2.ValueConverter.ToValue(changed_watch_model));
                    }
                }
            }

            // Dispatch runs for every event, whether or not the branch above published data.
            Runtime2.ProcessDispatcher.Dispatch(this, eventType, process, output);
        }

        /// <summary>
        /// Adds each eligible stored entry to the sets its state selects, skipping a set that
        /// already holds the entry's Guid. For example, a state 2 entry whose key is in neither
        /// firstTime nor add_to_firstTime goes into both. A state 0 entry goes only to hidden, and
        /// entries with any other state are ignored.
        /// </summary>
        public void MergeHiddenItems(string db_adapter, string reason, ParameterSet hidden, ParameterSet firstTime, ParameterSet add_to_firstTime)
        {
            if (hidden == null)
                throw new ArgumentNullException("hidden");

            if (firstTime == null)
                throw new ArgumentNullException("firstTime");


            // The key sets are taken once before the loop, and copies added during the loop are
            // not added to them.
            HashSet<System.Guid> old_all_keys = CollectGuids(Runtime2.ParameterSetReader.GetEnumerator(hidden));
            HashSet<System.Guid> curr_all_keys = CollectGuids(Runtime2.ParameterSetReader.GetEnumerator(firstTime));
            HashSet<System.Guid> add_all_keys = CollectGuids(Runtime2.ParameterSetReader.GetEnumerator(add_to_firstTime));

            Data2.ObjectDefinition _db_adapter = Runtime2.DefinitionLookup.Find(db_adapter);

            //не загружать записи до построения зависимостей !
            Runtime2.LoadQueue.Suspend(this);

            // The finally block resumes the load queue even when the loop throws, so loading does
            // not stay suspended after a failed merge.
            try
            {
                // With no inner table nothing is added, but the queue is still suspended and
                // resumed.
                if (innerHashtable != null)
                {
                    using (IEnumerator<KeyValuePair<HiddenFilters2, ItemKind>> enumerator = innerHashtable.GetEnumerator())
                    {
                        while (enumerator.MoveNext())
                        {
                            KeyValuePair<HiddenFilters2, ItemKind> item = enumerator.Current;

                            // An entry is skipped when the aggregate found through its record key
                            // is not loaded for the given adapter definition.
                            if (!Runtime2.AggregateCache.IsLoaded(Runtime2.AggregateKey.Create(Runtime2.KeyReader.Read(Runtime2.KeyAccessor.GetKey(Runtime2.RecordAccessor.GetRecord(item.Key)))), _db_adapter, false))
                            {
                                continue;
                            }

                            // An entry with a non-empty source is kept only when its source text
                            // matches reason; an entry with an empty source passes whatever reason
                            // is.
                            if (!Runtime2.RowFilter.IsEmpty(Runtime2.RowAccessor.GetSource(item.Key)) &&
                                !Runtime2.TextComparer.Congruent(Runtime2.StringFormatter.Format(Runtime2.RowAccessor.GetSource(item.Key)), reason))
                            {
                                continue;
                            }

                            // The entry's value is cloned and given the entry's key, and that one
                            // copy is added to every set the entry qualifies for.
                            ItemKind copy = Runtime2.ItemCloner.Clone(item.Value);
                            Runtime2.ItemKeySetter.SetKey(copy, Runtime2.EntityHelper.GetKey(item.Key));

                            int state = Runtime2.StateReader.ToState(Runtime2.StateAccessor.GetState(item.Key));
                            switch (state)
                            {
                                case 0:
                                    if (!old_all_keys.Contains(Runtime2.GuidConverter.ToGuid(Runtime2.KeyValueReader.GetKeyValue(item.Key))))
                                    {
                                        Runtime2.ParameterSetWriter.Add(hidden, copy);
                                    }
                                    break;

                                case 1:
                                case 2:
                                    if (!curr_all_keys.Contains(Runtime2.GuidConverter.ToGuid(Runtime2.KeyValueReader.GetKeyValue(item.Key))))
                                    {
                                        Runtime2.ParameterSetWriter.Add(firstTime, copy);
                                    }

                                    // The state is read again here; for state 1 this test is
                                    // false, so only state 2 entries reach add_to_firstTime.
                                    if (Runtime2.StateReader.ToState(Runtime2.StateAccessor.GetState(item.Key)) == 2 &&
                                        !add_all_keys.Contains(Runtime2.GuidConverter.ToGuid(Runtime2.KeyValueReader.GetKeyValue(item.Key))))
                                    {
                                        Runtime2.ParameterSetWriter.Add(add_to_firstTime, copy);
                                    }
                                    break;
                            }
                        }
                    }
                }
            }
            finally
            {
                //теперь можно загружать записи !
                Runtime2.LoadQueue.Resume(this);
            }
        }

        /// <summary>
        /// Collects the Guid values of the ItemKind elements the enumerator yields. Elements that
        /// are null, are not ItemKind, or do not parse are skipped, and duplicates collapse in the
        /// HashSet. The key variable is passed by ref and reused, and it is added only when
        /// TryParse returns true.
        /// </summary>
        internal static HashSet<System.Guid> CollectGuids(System.Collections.IEnumerator enumerator)
        {
            HashSet<System.Guid> L = new HashSet<System.Guid>();
            ItemKind item;
            System.Guid key = default(System.Guid);

            while (enumerator.MoveNext())
            {
                item = enumerator.Current as ItemKind;

                if (item != null && Runtime2.GuidParser.TryParse(Runtime2.ValueConverter.GetValue(item), ref key))
                {
                    L.Add(key);
                }
            }
            return L;
        }
        #endregion
    }
}
