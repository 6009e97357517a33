// Stands in for the framework's certificate store (CertificateStore): the system's X.509 store of a name and location.
using System.Security.Cryptography.X509Certificates;

namespace RaldaVia.Common
{
	public partial class CertificateStore
	{
		private readonly X509Store store;

		public CertificateStore(StoreName name, StoreLocation location)
		{
			store = new X509Store(name, location);
		}

		public void Open(OpenFlags flags)
		{
			store.Open(flags);
		}

		public X509Certificate2Collection Find(X509FindType findType, object findValue, bool validOnly)
		{
			return store.Certificates.Find(findType, findValue, validOnly);
		}

		public void Close()
		{
			store.Close();
		}
	}
}
