/*
 * Builds, for one postponed-delete rule, the paths to check grouped by an integer kind key,
 * including paths reached through other rules held in a shared settings dictionary keyed by entity
 * id. The constructor reads the entity's id, kind, source value and delete attribute, groups its
 * own paths, and defers resolving related rules to a lazy factory. On first use of that factory,
 * related rule ids are collected and BuildPaths recurses through the settings, prefixing each
 * related rule's paths with this rule's own paths. The settings dictionary should hold every rule
 * before GetKinds or EnumeratePathsByKind is first called.
 */
namespace PostponedDelete
{
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using GEst.Expression;
    using IXRARIX.Entities;
    using Kind = __n8dc83a1f5e545b7068f77691.__nc8021b4ebc2a2eadc7f1de8b;

    /// <summary>
    /// Because the struct is readonly and holds only references, the copy stored in settings and
    /// any other copy share the same Lazy instance and the same lists, so lazy results computed
    /// through one copy are visible through all of them.
    /// </summary>
    internal readonly struct PostponedDeleteContext
    {
        private readonly Guid entityId;
        private readonly Kind kind;
        private readonly object sourceValue;
        private readonly EntityAttribute deleteAttribute;
        private readonly Lazy<Dictionary<int, List<Path>>> pathsByKind;
        /// <summary>
        /// This is the same list instance the lazy factory fills, so it stays empty until that
        /// factory has run for this rule.
        /// </summary>
        private readonly List<Guid> relatedIds;
        private readonly Dictionary<int, List<Path>> ownPaths;

        public PostponedDeleteContext(POSTPONED_DELETE_ENTITY entity, ConcurrentDictionary<Guid, PostponedDeleteContext> settings)
        {
            entityId = Runtime2.ahq.iqx(Runtime2.dzu.snl(entity));
            Kind entityKind = Runtime2.amw.jnp(Runtime2.aie.itb(Runtime2.ebl.a4adf18cefff4876bbc97c5f71d6d8ca(entity)));
            sourceValue = Runtime2.aii.ivk(Runtime2.ebm.srg(entity));
            kind = entityKind;
            // Takes the first attribute of the kind that passes the string check against "True";
            // when none matches, the constructor throws with the entity id in the message.
            deleteAttribute = Runtime2.aoa.jqi(entityKind)
                .FirstOrDefault(attribute => Runtime2.ws.hjr(Runtime2.bys.nvr(Runtime2.ebt.srt(attribute), "IsDeleteAttribute"), "True"));
            if (deleteAttribute is null)
            {
                throw new Exception(Runtime2.ww.hjz("Некорректная настройка отложенного удаления {0}", Runtime2.ahq.iqx(Runtime2.dzu.snl(entity))));
            }

            Dictionary<int, List<Path>> groups = null;
            // When this value is null, groups stays null and the factory collects no related ids,
            // so BuildPaths only copies this rule's own paths.
            if (Runtime2.ebn.sri(entity) != null)
            {
                groups = GroupByKind(Runtime2.ebn.sri(entity).Values.SelectMany(group => group.OfType<Path>()), entityKind);
            }

            var related = new List<Guid>();
            // Computed on first use rather than here, so the settings dictionary can be filled
            // with every rule before related rules are looked up. ExecutionAndPublication lets only
            // one caller run the factory; the others wait for its result.
            pathsByKind = new Lazy<Dictionary<int, List<Path>>>(() =>
            {
                if (groups != null)
                {
                    foreach (int key in groups.Keys)
                    {
                        // Runs once per group key, so a setting that matches several keys is added
                        // several times, which makes BuildPaths expand it more than once.
                        related.AddRange(settings.Values
                            .Where(setting => Runtime2.ebr.srp(key, Runtime2.amx.jnr(setting.kind), false))
                            .Where(setting => Runtime2.alj.b91914345b004a30a287cd2c2f4769d3(setting.entityId, Runtime2.ahq.iqx(Runtime2.dzu.snl(entity))))
                            .Select(setting => setting.entityId));
                    }
                }

                return BuildPaths(Runtime2.ahq.iqx(Runtime2.dzu.snl(entity)), settings);
            }, LazyThreadSafetyMode.ExecutionAndPublication);
            relatedIds = related;
            ownPaths = GroupByKind(Runtime2.ebp.b593353b9089409e832d6383e3a04f6a(entity).OfType<Path>(), entityKind);
        }

        public List<Kind> GetKinds()
        {
            // Reading Value runs the lazy factory on first call, which may walk the whole settings
            // dictionary.
            return Runtime2.eae.ff69daeebe3548a291cab8d034a22bc4(pathsByKind.Value.Keys.Select(key => Runtime2.dei.qrg(key)));
        }

        /// <summary>
        /// Iterator: nothing runs until enumeration starts, and a path listed under several of the
        /// kinds yielded for requestedKind is returned only the first time, as judged by Path's
        /// equality.
        /// </summary>
        public IEnumerable<Path> EnumeratePathsByKind(Kind requestedKind)
        {
            var seen = new HashSet<Path>();
            foreach (Kind current in Runtime2.ebv.ssa(requestedKind))
            {
                if (!pathsByKind.Value.TryGetValue(Runtime2.amx.jnr(current), out var paths))
                {
                    continue;
                }

                foreach (Path path in paths)
                {
                    if (seen.Add(path))
                    {
                        yield return path;
                    }
                }
            }
        }

        /// <summary>
        /// Keeps input order inside each list; paths whose kind resolves to null are dropped.
        /// </summary>
        private static Dictionary<int, List<Path>> GroupByKind(IEnumerable<Path> paths, Kind rootKind)
        {
            var result = new Dictionary<int, List<Path>>();
            foreach (Path path in paths)
            {
                Kind pathKind = Runtime2.ebq.srn(path, rootKind);
                if (pathKind is null)
                {
                    continue;
                }

                if (!result.TryGetValue(Runtime2.amx.jnr(pathKind), out var list))
                {
                    list = new List<Path>();
                    result.Add(Runtime2.amx.jnr(pathKind), list);
                }

                list.Add(path);
            }

            return result;
        }

        private static Dictionary<int, List<Path>> BuildPaths(Guid id, ConcurrentDictionary<Guid, PostponedDeleteContext> settings)
        {
            return BuildPaths(id, settings, new HashSet<Guid>());
        }

        /// <summary>
        /// visited is added to on entry and removed on exit, so it only stops cycles along the
        /// current chain; a rule reached by two separate routes is expanded each time. Unknown ids
        /// and ids already on the chain yield an empty dictionary.
        /// </summary>
        private static Dictionary<int, List<Path>> BuildPaths(Guid id, ConcurrentDictionary<Guid, PostponedDeleteContext> settings, HashSet<Guid> visited)
        {
            if (!settings.TryGetValue(id, out var context) || !visited.Add(id))
            {
                return new Dictionary<int, List<Path>>();
            }

            var result = new Dictionary<int, List<Path>>();
            foreach (var own in context.ownPaths)
            {
                result.Add(own.Key, new List<Path>(own.Value));
                foreach (Guid relatedId in context.relatedIds)
                {
                    if (!settings.TryGetValue(relatedId, out var parent)
                        || !Runtime2.ebr.srp(own.Key, Runtime2.amx.jnr(parent.kind), false))
                    {
                        continue;
                    }

                    // Example: own key K with paths [a], and a parent whose kind key equals K
                    // returning {K2: [c]}. K2 is new, so its list starts as [c] and then receives
                    // Path(a, c), giving K2: [c, (a, c)]. If the parent's kind key differed from
                    // K, the path would be (a, key part for parent's kind, c).
                    foreach (var child in BuildPaths(parent.entityId, settings, visited))
                    {
                        if (!result.TryGetValue(child.Key, out var paths))
                        {
                            paths = new List<Path>(child.Value);
                            result.Add(child.Key, paths);
                        }

                        if (own.Key == Runtime2.amx.jnr(parent.kind))
                        {
                            paths.AddRange(own.Value.SelectMany(prefix => child.Value.Select(
                                childPath => new Path(new PathSegment[] { prefix, childPath }))));
                        }
                        else
                        {
                            paths.AddRange(own.Value.SelectMany(prefix => child.Value.Select(
                                childPath => new Path(new PathSegment[]
                                {
                                    prefix,
                                    new PathKeyPart(Runtime2.axs.a4adf18cefff4876bbc97c5f71d6d8ca(parent.kind)),
                                    childPath
                                }))));
                        }
                    }
                }
            }

            // Removing the id lets sibling branches expand this rule again.
            visited.Remove(id);
            return result;
        }
    }
}
