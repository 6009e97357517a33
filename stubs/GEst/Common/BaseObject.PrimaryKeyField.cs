// Stands in for the framework's object (GEst.Common.BaseObject): the field of its primary key (null for an object
// whose entity has none).
using GEst.Common.Fields;

namespace GEst.Common
{
	public partial class BaseObject
	{
		public ObjectField PrimaryKeyField
		{
			get
			{
				var key = Description?.PrimaryKey;
				return key != null && Fields.Contains(key.Name) ? Fields[key.Name] : null;
			}
		}
	}
}
