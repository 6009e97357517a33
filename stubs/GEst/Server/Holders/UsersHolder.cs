// Stands in for the framework's users holder (GEst.Server.Holders.UsersHolder): the users of the system, by their key, loaded from
// the users' entity (a schema's holder names its own users entity and the attributes loaded with each user).
using GEst.Common;
using GEst.Common.Holders;
using RaldaVia.Common;

namespace GEst.Server.Holders
{
	public partial class UsersHolder : BaseObjectHolder<object, BaseObject>
	{
		public static readonly ComponentKey Key = new ComponentKey("GEst", "UsersHolder");

		public static UsersHolder CurrentHolder;

		public UsersHolder()
		{
			storedEntity = RaldaVia.Entities.BASE_USERS._Entity;
			CurrentHolder = this;
		}

		protected override object GetHashKey(BaseObject bo)
		{
			return bo.PrimaryKey;
		}
	}
}
