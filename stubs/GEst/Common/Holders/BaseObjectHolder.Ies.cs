// Stand-in for the framework's GEst.Common.Holders.BaseObjectHolder, members the IES holders and
// entities (013) call: a kept object taken again through GetTheSame.
namespace GEst.Common.Holders
{
	public abstract partial class BaseObjectHolder<TKey, T>
	{
		/// <summary>The object kept under the key (null when none); theSame: the same object found again by key.</summary>
		public T GetValue(TKey key, bool theSame)
		{
			T value = GetValue(key);
			return theSame && value != null ? value.GetTheSame() : value;
		}
	}
}
