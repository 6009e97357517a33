// Stand-in for the framework's IObjectDescription.SchemaName: the schema part of an entity's name
// ("IES" for "IES.POSTPONED_DELETE_ENTITY").
namespace GEst.Description
{
	public partial interface IObjectDescription
	{
		string SchemaName { get; }
	}
}

namespace GEst.EntityDescription
{
	public partial class ObjectDescription
	{
		public string SchemaName { get { return Name.Contains(".") ? Name.Substring(0, Name.IndexOf('.')) : ""; } }
	}
}
