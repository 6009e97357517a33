// Stand-in for the framework's child list, client side (GEst.Common.Collections.ChildList): a form
// adds a new child object of the child entity, made in the owner's apartment.
namespace GEst.Common.Collections
{
	public partial class ChildList
	{
		/// <summary>Makes a new object of the child entity and adds it as a child.</summary>
		public BaseObject AddNewChild()
		{
			var child = ((GEst.Description.IChildAttributeDescription)Description).RelatedObjectDescription;
			BaseObject bo = (Owner.Apartment ?? Apartment.Root).GetInstance(child.Name, true);
			Add(bo);
			return bo;
		}
	}
}
