// Stand-in for the framework's GEst.Common.CachedDataHolder, members the IES holders and entities (013)
// call: the value kept under a key by indexer, Contains, and the holder's component record (CI),
// whose Refresh reloads the holder.
using System.Linq;

namespace GEst.Common
{
	internal interface IReloadableHolder
	{
		void Load();
	}

	public abstract partial class CachedDataHolder<TKey, TValue> : IReloadableHolder
	{
		public TValue this[TKey key]
		{
			get { return GetValue(key); }
		}

		public bool Contains(TKey key)
		{
			return ContainsKey(key);
		}

		/// <summary>A setting of this holder's component (null when not set).</summary>
		protected string GetParameterValue(string name)
		{
			string value;
			return CI.Parameters.TryGetValue(name, out value) ? value : null;
		}

		/// <summary>The starter's record of this holder (a record of its own when the starter made none).</summary>
		public ComponentInfo CI
		{
			get
			{
				return Starter.CurrentStarter?.Components.FirstOrDefault(c => c.Instance == this)
					?? new ComponentInfo(null, GetType()) { Instance = this };
			}
		}
	}

	public partial class ComponentInfo
	{
		/// <summary>The component's settings by name.</summary>
		public System.Collections.Generic.Dictionary<string, string> Parameters { get; } = new System.Collections.Generic.Dictionary<string, string>();

		/// <summary>Reloads the holder the component is.</summary>
		public void Refresh()
		{
			refreshing = true;
			try
			{
				(Instance as IReloadableHolder)?.Load();
			}
			finally
			{
				refreshing = false;
			}
		}

		/// <summary>The starter that made the component.</summary>
		public Starter Provider
		{
			get { return Starter.CurrentStarter; }
		}
	}
}
