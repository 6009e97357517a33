/*
 * Defines value-type keys for rest values split by level. RestKey keeps all origin key tuples
 * together with the subset at or below its own level. Equality, hashing and GetGroupCondition all
 * work from that subset. RestFieldByLevel pairs a name with a RestKey cut at its level and builds
 * the matching fields for the neighbouring levels found in a list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GEst.Common;
using GEst.Expression;
using RaldaVia.Common; 
using IXRARIX.Entities;

namespace IXRARIX.Server.Handlers.PlanCut
{
	struct RestKey
	{
		private readonly int _level;
		private readonly HashSet<(Path, int, object)> _originKeys;
		private readonly HashSet<(Path, int, object)> _keys;

		/// <summary>
		/// Rebuilds from the other key's full origin set, so tuples cut off at a low level are
		/// still there when re-cutting at a higher one.
		/// </summary>
		public RestKey(int level, RestKey key) : this(level, key._originKeys) { }
		public RestKey(int level, IEnumerable<(Path path, int level, object value)> originKeys)
		{
			// A null or empty origin throws InvalidOperationException.
			if (originKeys == null || !originKeys.Any())
			{
				throw new InvalidOperationException("Не переданы объекты для ключа остатка");
			}
			_level = level;
			HashSet<(Path, int, object)> hs = new();

			foreach (var originKey in originKeys)
			{
				hs.Add(originKey);
			}
			_originKeys = hs;
			HashSet<(Path, int, object)> hs2 = new();
			
			// Example: origin tuples at levels 1, 2 and 3 with level 2 keep only the level 1 and
			// level 2 tuples.
			foreach (var key in originKeys.Where(k => k.level <= level))
			{
				hs2.Add(key);
			}
			_keys = hs2;
		}

		public override int GetHashCode()
		{
			// XOR does not depend on order, which suits comparing unordered sets.
			return _keys.Aggregate(0, (input, aggregation) => aggregation.GetHashCode() ^ input);
		}

		public override bool Equals(object obj)
		{
			// Equal when the levels match and the kept sets hold the same tuples; origin tuples
			// above the level are ignored.
			return !(!(obj is RestKey key) || !(_level == key._level) || !(_keys.Count == key._keys.Count)) && _keys.All(k => key._keys.Contains(k));
		}

		public ILexem GetGroupCondition()
		{
			var criteria = new Criteria();

			foreach (var (path, level, value) in _keys)
			{
				// One equality criterion per kept tuple; the tuple's level is not used.
				criteria.Add(new Criterion(path, value.GetConstOperand()));
			}
			
			return criteria;
		}
	}

	struct RestFieldByLevel
	{
		private readonly int _level;
		private readonly string _name;
		private readonly RestKey _restKey;

		private readonly int? _nextLevel;
		private readonly int? _prevLevel;

		
		public RestFieldByLevel(int level, string name, RestKey restKey, int[] restLevelsToCheck) 
		{
			_level = level;
			_name = name;
			_restKey = new RestKey(level, restKey);
			// Takes the first listed level below this one and the last listed level above it, so
			// array order matters: [3, 2, 1] at level 2 gives next 1 and previous 3. A null array
			// or no match leaves null.
			_nextLevel = restLevelsToCheck?.Cast<int?>().FirstOrDefault(l => l < level);
			_prevLevel = restLevelsToCheck?.Cast<int?>().LastOrDefault(l => l > level);
		}

		public override int GetHashCode() => _level.GetHashCode() ^ (_name?.GetHashCode() ?? 0) ^ _restKey.GetHashCode();

		public override bool Equals(object obj)
		{
			return obj is RestFieldByLevel restFieldByLevel
				&& Equals(restFieldByLevel._level, _level)
				&& string.Equals(restFieldByLevel._name, _name)
				&& Equals(restFieldByLevel._restKey, _restKey);
		}

		public RestFieldByLevel? GetNextLevelField()
		{
			if (_nextLevel.HasValue)
			{
				// The neighbour field gets null levels, so it has no neighbours of its own; with
				// no neighbour level the method returns null.
				return new RestFieldByLevel(_nextLevel.Value, _name, new RestKey(_nextLevel.Value, _restKey), null);
			}
			return default;
		}

		public RestFieldByLevel? GetPrevLevelField()
		{
			if (_prevLevel.HasValue)
			{
				return new RestFieldByLevel(_prevLevel.Value, _name, new RestKey(_prevLevel.Value, _restKey), null);
			}
			return default;
		}

		public override string ToString()
		{
			return $"{_name} с уровня {_level}";
		}
	}
}
