// Stand-in for the framework's GEst.Common.Holders.BaseObjectHolder, members the IES holders and
// entities (013) call: a kept object taken again through GetTheSame, and when the holder refreshes.
namespace GEst.Common.Holders
{
	/// <summary>When a holder reloads its objects.</summary>
	public enum RefreshMode
	{
		Batch,
		Interval,
		BySchedule,
		/// <summary>Reloaded objects stay the same objects (GetTheSame).</summary>
		TheSameState
	}

	/// <summary>The refresh modes under the name the holders of another generation use.</summary>
	public static partial class BaseObjectHolderRefreshMode
	{
		public const RefreshMode TheSameState = RefreshMode.TheSameState;
	}

	public abstract partial class BaseObjectHolder<TKey, T>
	{
		/// <summary>When the holder reloads its objects (none of the modes is timed here: Load reloads).</summary>
		protected RefreshMode refreshMode;

		/// <summary>The object kept under the key (null when none); theSame: the same object found again by key.</summary>
		public T GetValue(TKey key, bool theSame)
		{
			T value = GetValue(key);
			return theSame && value != null ? value.GetTheSame() : value;
		}
	}
}
