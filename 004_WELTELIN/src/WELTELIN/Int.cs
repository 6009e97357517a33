namespace WELTELIN.Entities
{
    /// <summary>
    /// The WELTELIN schema's access to the framework's settings.
    /// </summary>
    public static class Int
    {
        public static readonly RaldaVia.Entities.Settings.SchemaSettings Settings = new RaldaVia.Entities.Settings.SchemaSettings("WELTELIN");
    }
}
