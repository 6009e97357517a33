// Stands in for the framework's marker of a component that belongs to a schema's plug-in (RaldaVia.ISchemaComponent).
namespace RaldaVia
{
	public partial interface ISchemaComponent
	{
	}
}
