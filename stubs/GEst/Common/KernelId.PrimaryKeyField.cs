// Stand-in for the framework's GEst.Common.KernelId.PrimaryKeyField: the key as a field with a Value.
using System.Runtime.CompilerServices;

namespace GEst.Common
{
	public partial class KernelId
	{
		public StrongBox<object> PrimaryKeyField { get { return new StrongBox<object>(PrimaryKeyValue); } }
	}
}
