using System.Collections.Generic;
using IXRARIX.Server.Holders.SchetWatcherInterceptors;
using RaldaVia.Common;

namespace IXRARIX.Server
{
    /// <summary>
    /// The interceptors every queue's watcher asks: their types register themselves (in their static constructors),
    /// RobotFolderHolder finds them by these keys.
    /// </summary>
    internal partial class SchetWatcher
    {
        private static readonly List<ComponentKey> interceptorKeys = new List<ComponentKey>();

        public static IReadOnlyList<ComponentKey> InterceptorKeys
        {
            get
            {
                lock (interceptorKeys)
                    return interceptorKeys.ToArray();
            }
        }

        public static void RegisterInterceptor<T>() where T : ISchetWatcherInterceptor, new()
        {
            var key = ((ISchetWatcherInterceptor)new T()).Key;
            lock (interceptorKeys)
                if (!interceptorKeys.Contains(key))
                    interceptorKeys.Add(key);
        }
    }
}
