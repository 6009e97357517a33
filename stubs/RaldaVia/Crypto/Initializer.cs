// Stands in for the framework's crypto setup (RaldaVia.Crypto.Initializer): the names of the GOST hash and
// signature algorithms by their object identifiers. No GOST implementation is served here, so no algorithm
// class is added for them.
using System.Security.Cryptography;

namespace RaldaVia.Crypto
{
	public static partial class Initializer
	{
		public static void AddKnownAlgorithms()
		{
		}

		public static void AddKnownOIDs()
		{
			CryptoConfig.AddOID("1.2.643.2.2.9", "GOST3411");
			CryptoConfig.AddOID("1.2.643.7.1.1.2.2", "GOST3411_2012_256");
			CryptoConfig.AddOID("1.2.643.7.1.1.2.3", "GOST3411_2012_512");
			CryptoConfig.AddOID("1.2.643.2.2.19", "GOST3410");
			CryptoConfig.AddOID("1.2.643.7.1.1.1.1", "GOST3410_2012_256");
			CryptoConfig.AddOID("1.2.643.7.1.1.1.2", "GOST3410_2012_512");
		}
	}
}
