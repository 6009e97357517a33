// Stand-in for the framework's attribute descriptions, members the plan/fact entities (013) read: the
// attribute's own settings by name (Custom: e.g. "SchetPath", "FieldName") and its long description
// (the caption unless one is set).
using System.Collections.Specialized;

namespace GEst.Description
{
	public partial interface IAttributeDescription
	{
		NameValueCollection Custom { get; }
		string Description { get; }
	}
}

namespace GEst.EntityDescription
{
	public abstract partial class AttributeDescription
	{
		private readonly NameValueCollection custom = new NameValueCollection();
		private string description;

		public NameValueCollection Custom { get { return custom; } }

		public string Description
		{
			get { return description ?? Caption; }
			set { description = value; }
		}
	}
}
