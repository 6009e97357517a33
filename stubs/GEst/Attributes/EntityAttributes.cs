// Stand-ins for the framework's class attributes (GEst.Attributes) that mark entity classes: the
// class carries an object description, and the entity name it is bound to.
using System;

namespace GEst.Attributes
{
	[AttributeUsage(AttributeTargets.Class, Inherited = false)]
	public partial class IObjectDescriptionClassAttribute : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Class, Inherited = false)]
	public partial class IEntityAttributeAttribute : Attribute
	{
		public IEntityAttributeAttribute(string name)
		{
			Name = name;
		}

		public string Name { get; private set; }
	}
}
