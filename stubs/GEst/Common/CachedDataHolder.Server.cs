// Stands in for the framework's cached-data holder, its server-component half (GEst.Common.CachedDataHolder):
// a holder is a handler; it loads its table when the server starts and drops it when the server stops.
namespace GEst.Common
{
    public abstract partial class CachedDataHolder<TKey, TValue> : BaseHandler
    {
        protected override void OnStart()
        {
            base.OnStart();
            Load();
        }

        protected override void OnStop()
        {
            Unload();
            base.OnStop();
        }
    }
}
