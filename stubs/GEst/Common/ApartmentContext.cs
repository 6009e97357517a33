// Stands in for the framework's GEst.Common.ApartmentContext: a scope, per thread, in which the objects taken
// again share one apartment (new, or the one around it); disposing it restores the scope around it.
using System;

namespace GEst.Common
{
    public partial class ApartmentContext : IDisposable
    {
        [ThreadStatic]
        private static ApartmentContext current;
        private readonly ApartmentContext outer;

        public ApartmentContext(bool createNew)
        {
            outer = current;
            Apartment = createNew || outer == null ? new Apartment() : outer.Apartment;
            current = this;
        }

        /// <summary>The scope this thread is in (null outside any).</summary>
        public static ApartmentContext Current
        {
            get { return current; }
        }

        public Apartment Apartment { get; private set; }

        public void Dispose()
        {
            if (current == this)
                current = outer;
        }
    }
}
