// Stands in for the framework's web API model RaldaVia.WebApi.API.Models.Field: a search field that the
// IES expertise request (ExpertiseParams.parameters) carries; its members are read by no caller here.
namespace RaldaVia.WebApi.API.Models
{
	public partial class Field
	{
	}
}
