// Stands in for the framework's server settings (GEst.Server.Configuration), whether state diagrams are on:
// appSettings "StateDiagramEnabled", off unless set to true.
namespace GEst.Server
{
    public static partial class Configuration
    {
        public static bool StateDiagramEnabled
        {
            get
            {
                bool value;
                return bool.TryParse(System.Configuration.ConfigurationManager.AppSettings["StateDiagramEnabled"], out value) && value;
            }
        }
    }
}
