/*
 * Holds one postponed-delete setting and resolves which paths lead to the entity type it deletes.
 * The constructor groups the setting's delete paths and analysis paths by the model entity each
 * path reaches. The full index is deferred to a Lazy, which runs only after all settings are in
 * the shared dictionary. On first use it collects the ids of related settings, and MergePaths
 * recursively joins their paths onto this setting's own.
 */
#pragma warning disable 0105

using GEst.Expression;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO.Compression;
using System.Linq;
using System.Threading;
using IXRARIX.Entities;
using IXRARIX.Extensibility;
using IXRARIX.Extensibility.Expression;
using LexemNamespace;
using cf02ebf359954b11bf31ba8c255b80cf;

namespace PostponedDelete
{
/**
 * Настройки отложенного удаления
 */
internal readonly struct PostponedDeleteInfo
{
	private readonly Guid _entityId;
	private readonly ModelEntity _entityType;
	private readonly Guid _typeKey;
	private readonly EntityAttribute _deleteAttribute;
	/// <summary>
	/// Copies of the struct share this Lazy reference, so the index is built once for all of them.
	/// </summary>
	private readonly Lazy<Dictionary<ModelEntity, List<Path>>> _pathIndex;
	/// <summary>
	/// Filled inside the Lazy, not here; because the closure and this field share one list, even a
	/// readonly struct sees the ids added later.
	/// </summary>
	private readonly List<Guid> _relatedIds;
	private readonly Dictionary<ModelEntity, List<Path>> _ownPaths;

	/**
	 * Конструктор
	 */
	public PostponedDeleteInfo(POSTPONED_DELETE_ENTITY entity,
		ConcurrentDictionary<Guid, PostponedDeleteInfo> settings)
	{
		_entityId = entity.ManagingMetadata.UniqueKey;
		var targetType = entity.PrimaryKey.PrimaryKey.UniqueKey;
		_typeKey = entity.PrimaryKey.UniqueKey;
		_entityType = targetType;

		// A setting with no attribute whose IsDeleteAttribute property equals the string "True" is
		// rejected just below.
		_deleteAttribute = targetType.GetAttributes()
			.FirstOrDefault(a => a.Properties.GetValue("IsDeleteAttribute") == "True");

		if (_deleteAttribute == null)
		{
			throw new Exception(
				string.Format("Некорректная настройка отложенного удаления {0}",
					entity.ManagingMetadata.UniqueKey));
		}

		// Stays null without analysis parameters, and then the Lazy adds no related ids.
		Dictionary<ModelEntity, List<Path>> dependencies = null;

		if (entity.PARAMETERS_FOR_ANALYSIS != null)
		{
			var dependenciesDictionaries = entity.PARAMETERS_FOR_ANALYSIS.Values;
			var dependencyPaths = dependenciesDictionaries
				.SelectMany(a => a.OfType<Path>());

			dependencies = GroupByEntity(dependencyPaths, targetType);
		}

		var relatedIds = new List<Guid>();

		// Built on first use, not here, because the other settings may not be in the dictionary
		// yet. Only one thread builds it; the others wait for its result.
		_pathIndex = new Lazy<Dictionary<ModelEntity, List<Path>>>(() => {
			if (dependencies != null)
			{
				foreach (var dependencyKey in dependencies.Keys)
				{
					relatedIds.AddRange(settings.Values
						.Where(a => dependencyKey.IsDescendantOf(a._entityType, false))
						.Where(a => a._entityId != entity.ManagingMetadata.UniqueKey)
						.Select(a => a._entityId));
				}
			}

			return MergePaths(entity.ManagingMetadata.UniqueKey, settings);
		}, LazyThreadSafetyMode.ExecutionAndPublication);

		_relatedIds = relatedIds;

		var paths = entity.PATHS_FOR_DELETE.OfType<Path>();

		_ownPaths = GroupByEntity(paths, targetType);
	}

	/**
	 * Вернуть сущности, для которых заданы пути
	 */
	public List<ModelEntity> GetEntityKeys()
	{
		return _pathIndex.Value.Keys.ToList();
	}

	/**
	 * Получить зависимости по сущности модели
	 */
	public IEnumerable<Path> EnumeratePathsFor(ModelEntity refModel)
	{
		var returnedPaths = new HashSet<Path>();

		// Looks up the entity first and then each entity GetSelfAndAncestors returns, so paths
		// registered for those entities are included too.
		foreach (var modelEntity in refModel.GetSelfAndAncestors())
		{
			if (!_pathIndex.Value.TryGetValue(modelEntity, out var enPaths))
			{
				continue;
			}

			foreach (var path in enPaths)
			{
				// A path listed under several of these entities is yielded only once.
				if (!returnedPaths.Add(path))
				{
					continue;
				}

				yield return path;
			}
		}
	}

	/**
	 * Сгруппировать пути по сущностям модели
	 */
	private static Dictionary<ModelEntity, List<Path>> GroupByEntity(IEnumerable<Path> paths, ModelEntity entityType)
	{
		var groups = new Dictionary<ModelEntity, List<Path>>();

		foreach (var path in paths)
		{
			// Paths for which GetEntity returns null are dropped, and each group keeps the input
			// order.
			var refModel = path.GetEntity(entityType);
			if (refModel == null)
			{
				continue;
			}

			if (!groups.TryGetValue(refModel, out var group))
			{
				group = new List<Path>();
				groups.Add(refModel, group);
			}

			group.Add(path);
		}

		return groups;
	}

	/**
	 * Объединить словари и при необходимости дополнить зависимостями от зависимостей
	 */
	private static Dictionary<ModelEntity, List<Path>> MergePaths(Guid entityId,
		ConcurrentDictionary<Guid, PostponedDeleteInfo> settings)
	{
		return MergePaths(entityId, settings, new HashSet<Guid>());
	}

	private static Dictionary<ModelEntity, List<Path>> MergePaths(Guid entityId,
		ConcurrentDictionary<Guid, PostponedDeleteInfo> settings, HashSet<Guid> visited)
	{
		// visited holds the ids on the current recursion chain, so a cycle such as A to B to A
		// ends with an empty result.
		if (!settings.TryGetValue(entityId, out var info) || !visited.Add(entityId))
		{
			return new Dictionary<ModelEntity, List<Path>>();
		}

		var merged = new Dictionary<ModelEntity, List<Path>>();

		foreach (var ownPaths in info._ownPaths)
		{
			merged.Add(ownPaths.Key, new List<Path>(ownPaths.Value));

			foreach (var relatedId in info._relatedIds)
			{
				if (!settings.TryGetValue(relatedId, out var related))
				{
					continue;
				}

				// A related setting is used only when this own-path key is a descendant of its
				// entity type.
				if (!ownPaths.Key.IsDescendantOf(related._entityType, false))
				{
					continue;
				}

				foreach (var relatedPaths in MergePaths(related._entityId, settings, visited))
				{
					// A key first met here starts with a copy of the related paths, and the joined
					// paths are then appended.
					if (!merged.TryGetValue(relatedPaths.Key, out var target))
					{
						target = new List<Path>(relatedPaths.Value);
						merged.Add(relatedPaths.Key, target);
					}

					// Own paths a1 and a2 with related path b1 give a1·b1 and a2·b1. When the
					// types differ, an alias of the related type goes between them, as in
					// a1·alias·b1.
					if (ownPaths.Key == related._entityType)
					{
						target.AddRange(ownPaths.Value.SelectMany(a => relatedPaths.Value.Select(b => new Path(new Lexem[] { a, b }))));
					}
					else
					{
						target.AddRange(ownPaths.Value.SelectMany(a => relatedPaths.Value.Select(b => new Path(new Lexem[] { a, new EntityAlias(related._entityType.Name), b }))));
					}
				}
			}
		}

		// Removed on exit, so the same setting can still be merged through another branch.
		visited.Remove(entityId);
		return merged;
	}
}
}
