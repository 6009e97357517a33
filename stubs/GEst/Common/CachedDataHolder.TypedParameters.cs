// Stand-in for the framework's typed settings of a holder (GEst.Common.CachedDataHolder): a component
// setting read as a flag or a number, the default when it is not set.
namespace GEst.Common
{
	public abstract partial class CachedDataHolder<TKey, TValue>
	{
		protected bool GetParameterValueBool(string name, bool defaultValue)
		{
			bool value;
			return bool.TryParse(GetParameterValue(name), out value) ? value : defaultValue;
		}

		protected int GetParameterValueInt(string name, int defaultValue)
		{
			int value;
			return int.TryParse(GetParameterValue(name), out value) ? value : defaultValue;
		}
	}
}
