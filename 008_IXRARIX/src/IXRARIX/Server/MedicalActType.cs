namespace IXRARIX.Server
{
    /// <summary>
    /// The kind of a medical act (MEDICAL_ACT.MedicalActType), as the sanction type of its errors:
    /// MEK, MEE, EKMP.
    /// </summary>
    public enum MedicalActType
    {
        MEK = 0,
        MEE = 1,
        EKMP = 2,
    }

    /// <summary>The project's key, under which its server components are registered.</summary>
    public static class ProjectProviderCom_Server
    {
        public const string ProjectKeyStr = "IES";
    }
}
