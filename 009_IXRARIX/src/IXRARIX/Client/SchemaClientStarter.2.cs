/*
 * Public starter class that overrides two parameterless members of its base type, giving each an
 * empty body so base behaviour is not invoked.
 */
using RaldaVia.Clientproxy;
using RaldaVia.Common;
using RaldaVia;

namespace IXRARIX.Client
{
    public class SchemaClientStarter : d4b3b7ff98d745cfa21abb5ee7a4b399.__n7bc88c96997be5385fee188a
    {
        public override void b0cb2986568944d9b3e54af58d42a7dc()
        {

        }

        public override void __n4990b7f29197de4137ba72d8()
        {

        }
    }
}
