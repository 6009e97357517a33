// Stand-in for the framework's GEst.Client.ClientModules.ILoadableClientModule: a client module that
// decides whether it may be loaded (its access check); ClientStarter loads it only when CanLoad says so.
namespace GEst.Client.ClientModules
{
    public partial interface ILoadableClientModule
    {
        bool CanLoad();
    }
}
