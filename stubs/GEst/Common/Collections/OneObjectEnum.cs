// Stands in for the framework's GEst.Common.Collections.OneObjectEnum: an enumerator over one object (none when null).
using System.Collections;

namespace GEst.Common.Collections
{
	public partial class OneObjectEnum : IEnumerator
	{
		private readonly object value;
		private int position = -1;

		public OneObjectEnum(object value)
		{
			this.value = value;
		}

		public object Current { get { return value; } }

		public bool MoveNext()
		{
			return value != null && ++position == 0;
		}

		public void Reset()
		{
			position = -1;
		}
	}
}
