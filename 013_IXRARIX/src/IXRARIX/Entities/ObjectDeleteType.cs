namespace IXRARIX.Entities
{
    /// <summary>
    /// How a deleted object's dependent rows go (PostponedDeleteEntityHolder's parameter "ObjectDeleteType"):
    /// flagged as deleted at once, or deleted later in the order of the settings.
    /// </summary>
    public enum ObjectDeleteType
    {
        Direct,
        Postponed
    }
}
