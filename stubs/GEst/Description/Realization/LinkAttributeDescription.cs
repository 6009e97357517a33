// Stand-in for the framework's GEst.Description.Realization.LinkAttributeDescription: an attribute that links
// its entity to another entity (the parent attributes are such links), with the description of the entity linked.
using System;
using GEst.Description;

namespace GEst.Description.Realization
{
	public abstract partial class LinkAttributeDescription : GEst.EntityDescription.AttributeDescription
	{
		protected LinkAttributeDescription(GEst.EntityDescription.ObjectDescription owner, string name, Type fieldType) : base(owner, name, fieldType) { }

		public abstract IObjectDescription RelatedObjectDescription { get; }
	}
}
