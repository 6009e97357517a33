namespace IXRARIX.Client
{
    /// <summary>
    /// The client schema's settings: its name, the first part of every key SchemaClientStarter registers.
    /// </summary>
    public static class Settings
    {
        public static string SchemaName
        {
            get { return IXRARIX.Entities.SchemaEntities.SchemaName; }
        }
    }
}
