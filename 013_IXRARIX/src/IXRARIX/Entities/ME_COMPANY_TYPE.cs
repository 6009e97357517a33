// Values of COMPANY.CompanyType as the medical expertise names them (CreateMedicalExpertiseByFilterProcessHandler):
// an SMO (0) makes re-expertises, the fund (1, TFOMS) makes the first medical-economic expertise (MEE).
namespace IXRARIX.Entities
{
	public enum ME_COMPANY_TYPE
	{
		Smo = 0,
		Mee = 1,
	}
}
