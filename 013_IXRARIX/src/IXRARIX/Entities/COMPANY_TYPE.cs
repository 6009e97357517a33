// Values of COMPANY.CompanyType and COMPANY_SETTINGS.SankBy/StrafBy that CompanySettingsHolder names
// (COMPANY's validation: 0 SMO, 1 TFOMS; CompanySettingsHolder.2.cs: 1 request date, 2 acts date).
namespace IXRARIX.Entities
{
	public enum COMPANY_TYPE
	{
		ctSMO = 0,
		ctTFOMS = 1,
	}

	public enum SANKS_BY_TYPE
	{
		ByRequestInCheckListFilling = 1,
		ByRequestInConclusionFilling = 2,
	}
}
