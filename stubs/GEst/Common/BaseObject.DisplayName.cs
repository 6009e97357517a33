// Stands in for the framework's object (GEst.Common.BaseObject): its display text, as read by the
// displayname_ step.
namespace GEst.Common
{
	public partial class BaseObject
	{
		public string DisplayName
		{
			get { return ToString(); }
		}
	}
}
