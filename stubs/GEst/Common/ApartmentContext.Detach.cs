// Stands in for the framework's GEst.Common.ApartmentContext, handed to another thread: DetachContect gives a scope on
// the same apartment, set on no thread, which a background run attaches to its own thread.
namespace GEst.Common
{
    public partial class ApartmentContext
    {
        private ApartmentContext(Apartment apartment)
        {
            Apartment = apartment;
        }

        public ApartmentContext DetachContect()
        {
            return new ApartmentContext(Apartment);
        }

        internal void AttachToThread()
        {
            current = this;
        }
    }
}
