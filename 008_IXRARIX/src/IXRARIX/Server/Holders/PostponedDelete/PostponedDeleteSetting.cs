/*
 * Holds one postponed-delete setting for an entity type and works out the paths from that type to
 * the owner types that trigger it. Every setting receives the shared dictionary of all settings,
 * so links to other settings are resolved lazily once that dictionary is filled: first the list of
 * dependent settings, then the combined trigger map. combineTriggers walks dependents recursively
 * and prefixes their paths with this setting's own trigger paths, so a chain of settings yields
 * paths reaching owners several levels up. OwnerDescriptions and GetParentPaths both read the
 * combined map.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using GEst.Common;
using GEst.Description;
using GEst.Expression;
using IXRARIX.Server.ProcessDiagram;
using RaldaVia.Extensions.BaseObject;

namespace IXRARIX.Server.Holders.PostponedDelete
{
    internal class PostponedDeleteSetting
    {
        #region Ctor

        public PostponedDeleteSetting(Entities.POSTPONED_DELETE_ENTITY entity, ConcurrentDictionary<Guid, PostponedDeleteSetting> settings)
        {
            Id = entity.PostponedDeleteEntityID.Value;
            var description = BaseObject.GetObjectDescription(entity.Name.Value);
            Order = entity.Order.Value;
            ObjectDescription = description;
            // The delete flag is the first attribute whose custom IsDeleteAttribute value equals
            // bool.TrueString; a type without one is rejected with an exception.
            IsDeleteAttribute = description.Attributes.FirstOrDefault(a => a.Custom["IsDeleteAttribute"] == bool.TrueString);

            if (IsDeleteAttribute == null)
            {
                throw new Exception($"Некорректная настройка отложенного удаления {entity.PostponedDeleteEntityID.Value}");
            }

            Dictionary<int, List<Path>> dependentTriggers = null;
            if (entity.DependentPathsByEntity != null)
            {
                // Dependent paths of all entities are pooled and grouped by the type each one
                // leads to.
                dependentTriggers = getTriggers(entity.DependentPathsByEntity.Values.SelectMany(p => p.OfType<Path>()), description);
            }

            var dependents = new List<Guid>();
            // Deferred because other settings may not be in the dictionary yet when this one is
            // built; on first use it adds every other setting whose type inherits from, or is
            // inherited by, a dependent trigger type. The bool result only marks that the list was
            // filled.
            _dependentsCollected = new Lazy<bool>(() =>
            {
                if (dependentTriggers != null)
                {
                    foreach (var trigger in dependentTriggers.Keys)
                    {
                        dependents.AddRange(
                            settings.Values
                                .Where(s => BaseObject.IsInheritedFrom(trigger, s.ObjectDescription.Index) || BaseObject.IsInheritedFrom(s.ObjectDescription.Index, trigger))
                                .Where(s => s.Id != entity.PostponedDeleteEntityID.Value)
                                .Select(s => s.Id));
                    }
                }

                return true;
            });
            // PublicationOnly lets concurrent first readers each compute the map, with one result
            // kept for all of them.
            _allTriggers = new Lazy<Dictionary<int, List<Path>>>(() => combineTriggers(entity.PostponedDeleteEntityID.Value, settings), System.Threading.LazyThreadSafetyMode.PublicationOnly);
            _dependents = dependents;
            // Own trigger paths, keyed by the index of the type each path reaches from this
            // entity.
            _currentTriggers = getTriggers(entity.ParentTriggerPathsList.OfType<Path>(), description);
        }

        #endregion

        #region Public interface

        public readonly Guid Id;
        public readonly IObjectDescription ObjectDescription;
        public readonly IAttributeDescription IsDeleteAttribute;
        public readonly int Order;

        private readonly List<Guid> _dependents;
        private readonly Lazy<bool> _dependentsCollected;

        private readonly Dictionary<int, List<Path>> _currentTriggers;
        private readonly Lazy<Dictionary<int, List<Path>>> _allTriggers;

        /// <summary>
        /// Set while combineTriggers is expanding this setting, so a cycle of dependents skips a
        /// setting already on the recursion stack.
        /// </summary>
        private bool _collectingTriggers = false;

        /// <summary>
        /// Reading this builds the combined map if needed and passes the descriptions of its keys
        /// through NormalizeDescriptions.
        /// </summary>
        public List<IObjectDescription> OwnerDescriptions => Entities.POSTPONED_DELETE_ENTITY.NormalizeDescriptions(_allTriggers.Value.Keys.Select(index => BaseObject.GetObjectDescription(index)));

        /// <summary>
        /// Looks up the combined map for the given description and each of its base descriptions,
        /// yielding each path at most once, in the order the bases are returned; the map is built
        /// on first enumeration.
        /// </summary>
        public IEnumerable<Path> GetParentPaths(IObjectDescription forDescription)
        {
            var uniquePaths = new HashSet<Path>();

            foreach (var description in forDescription.GetBaseDescriptions())
            {
                if (_allTriggers.Value.TryGetValue(description.Index, out List<Path> paths))
                {
                    foreach (var path in paths)
                    {
                        if (uniquePaths.Add(path))
                        {
                            yield return path;
                        }
                    }
                }
            }
        }

        #endregion

        #region Private methods

        private static Dictionary<int, List<Path>> getTriggers(IEnumerable<Path> triggerPaths, IObjectDescription description)
        {
            var dictionary = new Dictionary<int, List<Path>>();

            foreach (var path in triggerPaths)
            {
                // Paths whose result type cannot be resolved from the entity's description are
                // dropped.
                var pathResultDescription = path.GetResultDescription(description);

                if (pathResultDescription != null)
                {
                    if (!dictionary.TryGetValue(pathResultDescription.Index, out List<Path> paths))
                    {
                        paths = new List<Path>();
                        dictionary.Add(pathResultDescription.Index, paths);
                    }

                    paths.Add(path);
                }
            }

            return dictionary;
        }

        private static Dictionary<int, List<Path>> combineTriggers(Guid id, ConcurrentDictionary<Guid, PostponedDeleteSetting> settings)
        {
            // An id missing from the dictionary yields an empty map.
            if (!settings.TryGetValue(id, out var current))
            {
                return new Dictionary<int, List<Path>>();
            }

            // Forces the dependents list to be filled before it is read below.
            _ = current._dependentsCollected.Value;

            current._collectingTriggers = true;

            var dictionary = new Dictionary<int, List<Path>>();

            foreach (var trigger in current._currentTriggers)
            {
                if (!dictionary.TryGetValue(trigger.Key, out var currentPaths))
                {
                    currentPaths = new List<Path>();
                    dictionary.Add(trigger.Key, currentPaths);
                }

                currentPaths.AddRange(trigger.Value);

                foreach (var dependentKey in current._dependents)
                {
                    if (settings.TryGetValue(dependentKey, out var dependent) && !dependent._collectingTriggers
                        && (BaseObject.IsInheritedFrom(trigger.Key, dependent.ObjectDescription.Index) || BaseObject.IsInheritedFrom(dependent.ObjectDescription.Index, trigger.Key)))
                    {
                        // Recurses into the dependent's own combination rather than reading its
                        // cached map.
                        foreach (var dependentTrigger in combineTriggers(dependent.Id, settings))
                        {
                            if (!dictionary.TryGetValue(dependentTrigger.Key, out var triggers))
                            {
                                triggers = new List<Path>();
                                dictionary.Add(dependentTrigger.Key, triggers);
                            }

                            // When the dependent's type is exactly the trigger type the paths join
                            // directly; otherwise a StepAs for the dependent's type is inserted
                            // between them. Example: own path p leads to type X, dependent D has
                            // type X and a combined path dp to Y, so key Y gets p followed by dp.
                            if (trigger.Key.Equals(dependent.ObjectDescription.Index))
                            {
                                triggers.AddRange(trigger.Value.SelectMany(p => dependentTrigger.Value.Select(dp => new Path(p, dp))));
                            }
                            else
                            {
                                triggers.AddRange(trigger.Value.SelectMany(p => dependentTrigger.Value.Select(dp => new Path(p, new StepAs(dependent.ObjectDescription.Name), dp))));
                            }
                        }
                    }
                }
            }

            current._collectingTriggers = false;

            return dictionary;
        }

        #endregion
    }
}
