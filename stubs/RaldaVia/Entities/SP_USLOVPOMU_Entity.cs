// Stand-in for the framework's enumeration of the conditions of medical care (RaldaVia.Entities.SP_USLOVPOMU_Entity,
// the keys of the SP_USLOVPOMU reference table): the tariff checks cast a case's USL_OK key to it and name no value.
namespace RaldaVia.Entities
{
	public enum SP_USLOVPOMU_Entity
	{
	}
}
