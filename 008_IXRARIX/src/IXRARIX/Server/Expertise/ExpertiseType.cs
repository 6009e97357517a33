namespace IXRARIX.Server.Expertise
{
    /// <summary>
    /// The expertise a criteria group (CRITERIA_GROUP.ExpertiseType) belongs to: MEK and its MEE
    /// checks, repeated MEK, the material and technical checks of one case, the groups that make a
    /// medical expertise of a control type (F006), and MTR invoices, whose act items get fines.
    /// </summary>
    public enum ExpertiseType
    {
        Mek = 1,
        Mee = 2,
        ReMek = 3,
        Material = 4,
        Exo = 5,
        Mtr = 6,
        Technical = 7,
    }
}
