// Stand-in for the framework's entity descriptions: the entity's own settings by name (Custom, e.g. "HistoryEntity":
// the entity that keeps its rows' history).
using System.Collections.Specialized;

namespace GEst.Description
{
	public partial interface IObjectDescription
	{
		NameValueCollection Custom { get; }
	}
}

namespace GEst.EntityDescription
{
	public partial class ObjectDescription
	{
		private readonly NameValueCollection custom = new NameValueCollection();

		public NameValueCollection Custom { get { return custom; } }
	}
}
