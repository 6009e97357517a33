// Stands in for the framework's holder of the web applications' entity aliases (RaldaVia.WebApi.Holders.EntitiesWebAliasHolder):
// per application, its aliases by name; an entity no alias names is shown under its own name.
using System;
using System.Collections.Concurrent;
using System.Linq;
using RaldaVia.Common;
using RaldaVia.WebApi.Scoped.Stores;

namespace RaldaVia.WebApi.Holders
{
	public partial class EntitiesWebAliasHolder : HolderBase
	{
		public static readonly ComponentKey Key = new ComponentKey("RaldaVia", nameof(EntitiesWebAliasHolder));

		private readonly ConcurrentDictionary<string, ConcurrentDictionary<string, EntitiesWebAlias.Alias>> applications =
			new ConcurrentDictionary<string, ConcurrentDictionary<string, EntitiesWebAlias.Alias>>(StringComparer.OrdinalIgnoreCase);

		public void AddAlias(string applicationName, EntitiesWebAlias.Alias alias)
		{
			applications.GetOrAdd(applicationName, a => new ConcurrentDictionary<string, EntitiesWebAlias.Alias>(StringComparer.OrdinalIgnoreCase))[alias.Name] = alias;
		}

		/// <summary>The application's first alias of the entity, else the entity under its own name.</summary>
		public EntitiesWebAlias.Alias GetDefaultAlias(string applicationName, string entity)
		{
			ConcurrentDictionary<string, EntitiesWebAlias.Alias> aliases;
			return (applications.TryGetValue(applicationName, out aliases) ? aliases.Values.FirstOrDefault(a => a.Entity == entity) : null)
				?? new EntitiesWebAlias.Alias(entity, entity, 0);
		}

		/// <summary>
		/// The alias of the application by name: 1 when it grants the rights asked (bit flags), 0 when it does not,
		/// -1 when the application has no such alias.
		/// </summary>
		public int TryGetAlias(string applicationName, string aliasName, int rights, out EntitiesWebAlias.Alias alias)
		{
			ConcurrentDictionary<string, EntitiesWebAlias.Alias> aliases;
			alias = null;
			if (!applications.TryGetValue(applicationName, out aliases) || !aliases.TryGetValue(aliasName, out alias))
				return -1;
			return (alias.Rights & rights) == rights ? 1 : 0;
		}
	}
}
