// Stands in for the framework's GEst.Common.Apartment, the member IES.Server's dictionary update calls: an
// object of another store taken as the object with its entity and key in this one.
namespace GEst.Common
{
	public partial class Apartment
	{
		public BaseObject this[BaseObject bo]
		{
			get { return bo == null ? null : GetInstance(bo.DataName, bo.PrimaryKey); }
		}
	}
}
