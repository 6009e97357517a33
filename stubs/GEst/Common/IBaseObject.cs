// Stands in for the framework's object interface (GEst.Common.IBaseObject): what a value that is an object
// gives, its primary key.
namespace GEst.Common
{
	public partial interface IBaseObject
	{
		object PrimaryKey { get; }
	}

	public abstract partial class BaseObject : IBaseObject
	{
	}
}
