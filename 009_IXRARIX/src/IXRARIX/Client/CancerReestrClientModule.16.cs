/*
 * Defines a client module whose only member takes a received request and does nothing with it.
 */
namespace IXRARIX.Client
{
    using RaldaVia.Expressions;
    using RaldaVia.Entities;
    using RaldaVia.Client;

    class CancerReestrClientModule : ClientModuleBase, RaldaVia.Client.IART
    {
        #region ART Members

        /// <summary>
        /// The body is empty, so the commands, data object, context and request type passed in are
        /// ignored.
        /// </summary>
        public void AfterRequestReceived(CommandCollection collection, IDataObject bo, string context, RequestType requestType)
        {
        }

        #endregion
    }
}
