// Stands in for the framework's object (GEst.Common.BaseObject): the field of its primary key.
using GEst.Common.Fields;

namespace GEst.Common
{
	public partial class BaseObject
	{
		public ObjectField PrimaryKeyField
		{
			get { return Fields[Description.PrimaryKey.Name]; }
		}
	}
}
