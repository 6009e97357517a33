/*
 * Keeps every hidden-filter entity in a cache, each mapped to the expression lexem parsed from its
 * stored text, and hands matching lexems out to list criteria. The constructor's query descriptor,
 * with role and entity paths, is reused for every load. On interactive save, a filter's lexem is
 * wrapped in a string-constant lexem before it is written. CollectListCriterias then sorts cached
 * filters into hidden, first-time and preferred lists by entity, context and filter type.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using RaldaVia.Common.Processing;

using IXRARIXLexem = GEst.Expression.Lexem;
using EntityID = System.Guid;
using IXRARIX.Expressions;

namespace IXRARIX.Entities
{
    public class FilterHolder : IXRARIX.Entities.Holders.QueriedCachedDataHolder<HIDDEN_FILTER, IXRARIXLexem>
    {
        public FilterHolder()
        {
            var qd = new RaldaVia.Entities.QueryDescriptor();

            qd.AddCollectableField(RaldaVia.Entities.EntityField.All);
            // Both paths load their related rows in the same query, so the cached keys carry the
            // roles and the Entities reference that CollectListCriterias reads.
            qd.AddCollectablePath(new GEst.Expression.Path(new GEst.Expression.ILexem[] { HIDDEN_FILTER.sicHiddenFilterRoless, RaldaVia.Entities.EntityField.All }));
            qd.AddCollectablePath(new GEst.Expression.Path(new GEst.Expression.ILexem[] { HIDDEN_FILTER.sipEntities, RaldaVia.Entities.EntityField.All }));

            _requredPc = qd;
            Name = "Холдер фильтров";
            CurrentHolder = this;
        }

        protected override void GetQueriedData(System.Collections.Generic.Dictionary<string, object> data)
        {
            base.GetQueriedData(data);

            var dict = FillDictionary(data, true);

            var q = new RaldaVia.Entities.Query("IXRARIX.HIDDEN_FILTER");

            // A copy of the stored descriptor is assigned, so the query works on its own instance
            // rather than _requredPc itself.
            q.AssignDescriptor(new RaldaVia.Entities.QueryDescriptor(_requredPc));

            q.MustBeWithoutWaiting = true;

            foreach (HIDDEN_FILTER item in q.Execute())
            {
                // Each filter's lexem is parsed once per load. Callers get clones of it, never a
                // fresh parse.
                dict[item] = (IXRARIXLexem)IXRARIX.Expressions.LexemService.CreateLexem(item.Lexem.Value);
            }
        }

        public override List<IXRARIXProcess> GetInitialProcesses()
        {
            var rp = base.GetInitialProcesses();

            rp.Add(new IXRARIXProcess("INTERACTIVE_SAVE", "IXRARIX.HIDDEN_FILTER"));

            return rp;
        }

        public override void BeforeProcessProcessing(IXRARIXProcessingStage stage, RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput processOutput)
        {
            if (stage == IXRARIXProcessingStage.PreFormat)
                if (process.Name == "INTERACTIVE_SAVE")
                    if ((process.Object is HIDDEN_FILTER hfilter) && hfilter.Lexem.HasValue)
                    {
                        IXRARIXLexem lexem = IXRARIX.Expressions.LexemService.CreateLexem(hfilter.Lexem.Value) as IXRARIXLexem;

                        // Only a parsed lexem that is not already a StringConstLexem is wrapped.
                        // Unparsable text and an already wrapped lexem are saved unchanged.
                        if (lexem != null && !(lexem is StringConstLexem))
                        {
                            StringConstLexem constLexem = new StringConstLexem();
                            constLexem.Add(lexem);
                            hfilter.Lexem.Value = constLexem.Xml;
                        }
                    }

            base.BeforeProcessProcessing(stage, process, processOutput);
        }

        public void CollectListCriterias(string entity,
            string context,
            StringConstLexem hidden,
            StringConstLexem firstTime,
            StringConstLexem prefered)
        {
            // Reads the IDs already present in a list: items that are not IXRARIXLexem, or whose
            // value does not parse as an entity ID, are skipped. The same id variable is reused
            // across iterations through ref.
            HashSet<Guid> collectIdsSet(System.Collections.IEnumerator enumerator)
            {
                HashSet<Guid> ret = new HashSet<Guid>();

                IXRARIXLexem l;
                EntityID id = default(EntityID);
                while (enumerator.MoveNext())
                {
                    l = enumerator.Current as IXRARIXLexem;

                    if (l != null && AuxHelper.GetEntityIDFromString(l.GetLexemValue(), ref id))
                    {
                        ret.Add(id);
                    }
                }
                return ret;
            }

            if (hidden == null)
                throw new ArgumentNullException("hidden");

            if (firstTime == null)
                throw new ArgumentNullException("firstTime");

            HashSet<EntityID> hiddenSet = collectIdsSet(hidden.InnerEnumerator);

            HashSet<EntityID> firstTimeSet = collectIdsSet(firstTime.InnerEnumerator);

            // The preferred list is optional: with null, its set is empty and the type-2 step
            // below adds nothing to it.
            HashSet<EntityID> preferedSet = prefered == null ? new HashSet<EntityID>() : collectIdsSet(prefered.InnerEnumerator);

            RaldaVia.Entities.EntityDescriptor ed = RaldaVia.Entities.EntityBase.GetEntityDescriptorByNameStatic(entity);

            GuardHashtable();
            try
            {
                if (innerHashtable != null)
                {
                    foreach (var kv in innerHashtable)
                    {
                        // The filter's own entity descriptor is checked against the requested one
                        // with IsTheSameOrAncestor, so a filter can apply to related entity types
                        // as well as an exact match.
                        if (RaldaVia.Entities.EntityBase.IsTheSameOrAncestor(RaldaVia.Entities.EntityBase.GetEntityDescriptorByIDStatic(kv.Key.Entities.EntityID.Value), ed, false))
                        {
                            // A filter with no context matches only a null or empty context. A "*"
                            // context matches any context, and any other value must equal the
                            // argument exactly.
                            if ((kv.Key.Context.IsNull() && string.IsNullOrEmpty(context)) ||
                            (!kv.Key.Context.IsNull() && kv.Key.Context.Value == "*") ||
                            (!kv.Key.Context.IsNull() && kv.Key.Context.Value == context))
                            {
                                // Each list gets a clone with the filter's path as parent, so the
                                // cached lexem is never attached to a caller's list.
                                var l = kv.Value.Clone();
                                l.AssignParent(kv.Key.GetPath());
                                // Type 0 goes to hidden. Types 1 and 2 go to first-time, and type
                                // 2 also goes to preferred. Any other type is ignored.
                                switch (kv.Key.FilterType.Value)
                                {
                                    case 0:
                                        // The ID sets are read once before the loop, so a filter
                                        // is skipped only when its HiddenFilterID was already
                                        // among the list's items on entry.
                                        if (!hiddenSet.Contains(kv.Key.HiddenFilterID.Value))
                                            hidden.Add(l);
                                        break;

                                    case 1:
                                    case 2:
                                        {
                                            if (!firstTimeSet.Contains(kv.Key.HiddenFilterID.Value))
                                                firstTime.Add(l);

                                            if (kv.Key.FilterType.Value == 2 && prefered != null && !preferedSet.Contains(kv.Key.HiddenFilterID.Value))
                                                prefered.Add(l);
                                        }
                                        break;
                                }
                            }
                        }
                    }
                }
            }
            finally
            {
                ReleaseHashtable();
            }
        }
    }

}
