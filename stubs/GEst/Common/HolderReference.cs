// Stand-in for the framework's holder dependencies (GEst.Common: HolderReference, HolderReferences,
// HolderSettings, CachedDataHolder.GetRequiredHolders): the holders a holder names as needed before it
// (by schema and name), and the holder settings of the server (postponed deletes are off unless set).
using System.Collections.Generic;

namespace GEst.Common
{
	public partial class HolderReference
	{
		public HolderReference(string schema, string name)
		{
			Schema = schema;
			Name = name;
		}

		public string Schema { get; private set; }
		public string Name { get; private set; }

		public override string ToString()
		{
			return Schema + "." + Name;
		}
	}

	public static partial class HolderReferences
	{
		/// <summary>The framework's holder of entity descriptions.</summary>
		public static readonly HolderReference EntityHolder = new HolderReference("GEst", "EntityHolder");
	}

	public partial class HolderSettings
	{
		private static readonly HolderSettings current = new HolderSettings();

		public static HolderSettings GetCurrent()
		{
			return current;
		}

		/// <summary>Deleted objects are kept aside for a postponed delete.</summary>
		public bool PostponedDelete { get; set; }

		public bool IsPostponedDeleteEnabled()
		{
			return PostponedDelete;
		}
	}

	public abstract partial class CachedDataHolder<TKey, TValue>
	{
		/// <summary>Holders that must be loaded before this one.</summary>
		public virtual IList<HolderReference> GetRequiredHolders()
		{
			return new List<HolderReference>();
		}
	}
}
