// Stand-in for the framework's GEst.Common.ProcessKey, members the IES holders (013) call: the key
// of a process whatever its object.
namespace GEst.Common
{
	public partial class ProcessKey
	{
		public ProcessKey(string processName) : this(processName, null)
		{
		}
	}
}
