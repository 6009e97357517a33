/*
 * Caches every HIDDEN_FILTER, with its roles and entities, as a key mapped to the Lexem
 * deserialized from its stored XML. Before an interactive save, Notify wraps an edited
 * non-Criteria lexem in a Criteria, so stored filters hold a Criteria at the root.
 * CollectListCriterias copies the cached filters that match an entity and context into the
 * caller's hidden, first-time and preferred criteria. It skips filters already present there,
 * which it identifies by the Guid taken from each lexem's alias.
 */
using System;
using System.Collections.Generic;
using RaldaVia.Common;
using GEst.Common;
using GEst.Expression;
using IXRARIX.Entities.Holders;

namespace IXRARIX.Entities
{
    /// <summary>Холдер фильтров</summary>
    public class FilterHolder : QueriedCachedDataHolder<HIDDEN_FILTER, Lexem>
    {
        #region Constructors

        /// <summary>Конструктор</summary>
        public FilterHolder()
        {
            var pathsCollection = new PathsCollection(Step.All);
            pathsCollection.Add(new Path(HIDDEN_FILTER.sicHiddenFilterRoless, Step.All));
            pathsCollection.Add(new Path(HIDDEN_FILTER.sipEntities, Step.All));
            _requredPc = pathsCollection;
            Description = "Холдер фильтров";
            CurrentHolder = this;
        }

        /// <summary>
        /// Метод вызывается после того, как холдер загрузит порцию данных со склада
        /// и прежде чем холдер поменяет данные во внутреннем хэше
        /// </summary>
        /// <param name="data"></param>
        protected override void OnLoad(Dictionary<string, object> data)
        {
            base.OnLoad(data);
            var ht = GetInnerHashtable(data);
            var q = new Query(HIDDEN_FILTER.EntityName) { ReturnAttributes = new PathsCollection(_requredPc), TempTableMode = true };
            QueryResult qr = q.Run();
            foreach (HIDDEN_FILTER p in qr)
            {
                // The explicit cast throws if the XML deserializes to something other than a
                // Lexem, and that failure aborts the whole load.
                ht[p] = (Lexem)XmlHRSerializer.ReadString(p.Lexem.Value);
            }
        }

        #endregion

        #region Data

        /// <summary>Экземпляр холдера на клиенте</summary>
        public static FilterHolder CurrentHolder;

        readonly PathsCollection _requredPc;

        #endregion

        #region Methods

        /// <summary>Метод с помощью которого холдер может сообщить на клиенте о том,
        /// какие процессы и объекты на сервере ему интересны.
        /// За выполнение метода отвечает серверный холдер
        /// </summary>
        /// <returns>Ключи событий</returns>
        public override List<ProcessKey> GetNotifyKeys()
        {
            var list = base.GetNotifyKeys();
            list.Add(new ProcessKey("INTERACTIVE_SAVE", HIDDEN_FILTER.EntityName));
            return list;
        }

        /// <summary>
        /// Обрабатывает уведомление о том, что был запущен процесс/изменен объект, ссылка на который передается
        /// в качестве объекта события
        /// </summary>
        /// <param name="stage">Стадия</param>
        /// <param name="process">Процесс</param>
        /// <param name="processOutput">Исходящие данные процесса</param>
        public override void Notify(NotifyStage stage, Process process, ProcessOutput processOutput)
        {
            // This runs before base.Notify and before execution, so the rewritten XML is what gets
            // saved. For example, a single edited criterion is stored as a Criteria holding just
            // that one element.
            if (stage == NotifyStage.BeforeExecute)
            {
                if (process.Name == "INTERACTIVE_SAVE")
                {
                    var hiddenFilter = process.Object as HIDDEN_FILTER;
                    if (hiddenFilter != null && hiddenFilter.Lexem.WasEdited)
                    {
                        if (XmlHRSerializer.ReadString(hiddenFilter.Lexem.Value) is Lexem lexem && !(lexem is Criteria))
                        {
                            hiddenFilter.Lexem.Value = new Criteria() { lexem }.Xml;
                        }
                    }
                }
            }
            base.Notify(stage, process, processOutput);
        }

        #endregion

        #region CollectListCriterias

        /// <summary>
        /// hidden and firstTime are required and throw when null; prefered is optional. A filter
        /// matches when its entity inherits from the requested entity and its context fits. A null
        /// filter context fits only a null or empty context, "*" fits every context, and any other
        /// value must equal the context exactly.
        /// </summary>
        public void CollectListCriterias(string entity, string context, Criteria hidden, Criteria firstTime, Criteria prefered)
        {
            if (hidden == null)
            {
                throw new ArgumentNullException(nameof(hidden));
            }

            if (firstTime == null)
            {
                throw new ArgumentNullException(nameof(firstTime));
            }

            // These sets record which filters the target criteria already contain, so repeated
            // calls do not add the same filter twice.
            var h = hz(hidden.InnerEnumerator);
            var f = hz(firstTime.InnerEnumerator);
            var p = prefered == null ? new HashSet<Guid>() : hz(prefered.InnerEnumerator);

            var val = BaseObject.GetObjectDescription(entity);
            AcquireReaderLock();
            try
            {
                if (innerHashtable != null)
                {
                    foreach (var item in innerHashtable)
                    {
                        var bod = BaseObject.GetObjectDescription(item.Key.Entities.EntityID.Value);
                        if (BaseObject.IsInheritedFrom(bod, val, false) &&
                            ((item.Key.Context.IsNull && string.IsNullOrEmpty(context)) ||
                                !item.Key.Context.IsNull && (item.Key.Context.Value == "*" || item.Key.Context.Value == context)))
                        {
                            // Each filter is cloned so that the cached lexem is never placed in
                            // the caller's tree. The alias is set to the filter's primary key,
                            // which hz reads back on later calls.
                            var op = item.Value.Clone();
                            op.Alias = item.Key.PrimaryKeyAsString;
                            switch (item.Key.FilterType.Value)
                            {
                                // Type 0 goes to hidden only. Types 1 and 2 go to firstTime, and
                                // type 2 also goes to prefered when it is given. Any other type
                                // value is ignored.
                                case 0://interactive
                                    if (!h.Contains(item.Key.HiddenFilterID.Value))
                                    {
                                        hidden.Add(op);
                                    }
                                    break;
                                case 1://defaultFilter
                                case 2://prefered
                                    if (!f.Contains(item.Key.HiddenFilterID.Value))
                                    {
                                        firstTime.Add(op);
                                    }
                                    if (item.Key.FilterType.Value == 2 && prefered != null && !p.Contains(item.Key.HiddenFilterID.Value))
                                    {
                                        prefered.Add(op);
                                    }
                                    break;
                            }
                        }
                    }
                }
            }
            finally
            {
                ReleaseReaderLock();
            }
        }

        /// <summary>
        /// Walks the enumerator once and gathers, from its Lexem items only, the Guids obtained
        /// from their aliases. Items that are not lexems, or whose alias yields no Guid, add
        /// nothing.
        /// </summary>
        internal static HashSet<Guid> hz(System.Collections.IEnumerator enumerator)
        {
            var hs = new HashSet<Guid>();
            while (enumerator.MoveNext())
            {
                if (enumerator.Current is Lexem lexem)
                {
                    if (U.GuidTryParse(lexem.Alias, out var g))
                    {
                        hs.Add(g);
                    }
                }
            }
            return hs;
        }

        #endregion

        public static ComponentKey Key = new ComponentKey("IXRARIX", nameof(FilterHolder));
    }
}
