// Stands in for the framework's web API entity aliases (RaldaVia.WebApi.Scoped.Stores.EntitiesWebAlias): the name under
// which a web application shows an entity, the entity, and the rights (bit flags) the application has on it.
namespace RaldaVia.WebApi.Scoped.Stores
{
	public partial class EntitiesWebAlias
	{
		public partial class Alias
		{
			public Alias(string name, string entity, int rights)
			{
				Name = name;
				Entity = entity;
				Rights = rights;
			}

			public string Name { get; private set; }

			public string Entity { get; private set; }

			public int Rights { get; private set; }
		}
	}
}
