namespace IXRARIX.Server
{
    /// <summary>
    /// The invoice type (SCHET's SchetType choice) a medical expertise folder selects: Temp, the
    /// temporary (hospital) invoices.
    /// </summary>
    public enum SchetType
    {
        Temp = 1,
    }
}
