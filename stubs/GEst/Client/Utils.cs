// Stand-in for the framework's client-module access check (GEst.Client.Utils.TryClientModuleAccess),
// which asks the maker's module-licence service. That service is not had here, so the check refuses
// every module, as a licence server's stand-in must: modules whose CanLoad is this check do not load.
namespace GEst.Client
{
    public static partial class Utils
    {
        public static bool TryClientModuleAccess()
        {
            return false;
        }
    }
}
