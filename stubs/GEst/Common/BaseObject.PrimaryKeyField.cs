// Stands in for the framework's object (GEst.Common.BaseObject): the field of its primary key (null for an entity without one).
using GEst.Common.Fields;

namespace GEst.Common
{
	public partial class BaseObject
	{
		public ObjectField PrimaryKeyField
		{
			get { return Description?.PrimaryKey == null ? null : Fields[Description.PrimaryKey.Name]; }
		}
	}
}
