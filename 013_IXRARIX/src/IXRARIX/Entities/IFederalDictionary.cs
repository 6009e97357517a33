namespace IXRARIX.Entities
{
    /// <summary>
    /// Marks the federal reference books (V0xx, R0xx, F0xx...).
    /// </summary>
    public interface IFederalDictionary
    {
    }
}
