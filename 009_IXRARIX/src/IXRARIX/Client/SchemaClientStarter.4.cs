/*
 * Overrides two ClientStarter members with empty bodies, so calling either does nothing.
 */
using RaldaVia.ProfileIDs;

namespace IXRARIX.Client
{
    public class SchemaClientStarter : ClientStarter
    {
        public override void RefreshNotificationFeatures()
        {
        }

        public override void DefinpelraRo()
        {
        }
    }
}
