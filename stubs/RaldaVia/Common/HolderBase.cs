// Stands in for the framework's component holder (RaldaVia.Common.HolderBase): a handler that loads its data
// when the server starts (OnLoad, then OnStart with the same data), hears OnAfterStart once every handler is
// started, stops its loop threads (GetThreads) at stop, and unloads and loads anew when its record is refreshed (and
// again when the server run that refreshed it fails, ServerProcessor).
using System;
using System.Collections.Generic;
using GEst.Common;
using GEst.Threading;

namespace RaldaVia.Common
{
    public abstract partial class HolderBase : BaseHandler, IReloadableHolder
    {
        public static readonly TimeSpan lockTimeout = TimeSpan.FromSeconds(30);

        protected virtual void OnLoad(Dictionary<string, object> data) { }

        protected virtual void OnUnload() { }

        protected virtual void OnStart(Dictionary<string, object> data) { }

        protected virtual void OnAfterStart() { }

        /// <summary>
        /// The holder's loop threads by name; stopped with the holder.
        /// </summary>
        public virtual Dictionary<string, SafeLoopThread> GetThreads() { return new Dictionary<string, SafeLoopThread>(); }

        protected override void OnStart()
        {
            var data = new Dictionary<string, object>();
            OnLoad(data);
            OnStart(data);
        }

        protected override void OnStop()
        {
            foreach (var thread in GetThreads().Values)
                thread?.TryStop(lockTimeout);
        }

        internal void AfterStart() { OnAfterStart(); }

        void IReloadableHolder.Load()
        {
            GEst.Server.Processing.ServerProcessor.Reloading(this);
            OnUnload();
            OnLoad(new Dictionary<string, object>());
        }
    }
}
