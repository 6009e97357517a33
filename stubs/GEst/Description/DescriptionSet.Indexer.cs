// Stand-in for the framework's GEst.Description.DescriptionSet: an entity's description by its name.
namespace GEst.Description
{
	public partial class DescriptionSet
	{
		public IObjectDescription this[string entity]
		{
			get { return GetObjectDescription(entity); }
		}
	}
}
