// Stands in for the framework's keyed lock (GEst.Threading.Locker<T>): Wait(key) blocks while another
// thread holds the same key and then takes it; Set(key) lets it go. Different keys don't block each other.
using System.Collections.Generic;
using System.Threading;

namespace GEst.Threading
{
    public partial class Locker<T>
    {
        private readonly HashSet<T> taken = new HashSet<T>();

        public void Wait(T key)
        {
            lock (taken)
            {
                while (taken.Contains(key))
                    Monitor.Wait(taken);
                taken.Add(key);
            }
        }

        public void Set(T key)
        {
            lock (taken)
            {
                taken.Remove(key);
                Monitor.PulseAll(taken);
            }
        }
    }
}
