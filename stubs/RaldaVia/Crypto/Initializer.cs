// Stands in for the framework's crypto setup (RaldaVia.Crypto.Initializer), which adds the GOST hash and
// signature algorithms and their object identifiers to the runtime's crypto configuration. No GOST provider is
// served here (and Mono's CryptoConfig takes no new OIDs), so there is nothing to add: a plain stand-in.
namespace RaldaVia.Crypto
{
	public static partial class Initializer
	{
		public static void AddKnownAlgorithms()
		{
		}

		public static void AddKnownOIDs()
		{
		}
	}
}
