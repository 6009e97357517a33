/*
 * Static class that holds a single private string field named settingName.
 */
namespace Configuration
{
    public static class ProgramSettings
    {
        private static string settingName;
    }
}
