namespace IXRARIX.Server
{
    /// <summary>
    /// The server plug-in's strings (Resources.resx).
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new global::System.Resources.ResourceManager("IXRARIX.Server.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static string HolidayHolderDescription
        {
            get { return ResourceManager.GetString("HolidayHolderDescription"); }
        }

        internal static string MESPricehHolderDescription
        {
            get { return ResourceManager.GetString("MESPricehHolderDescription"); }
        }
    }
}
