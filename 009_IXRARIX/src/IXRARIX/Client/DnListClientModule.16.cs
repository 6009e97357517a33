/*
 * Declares a client module whose single request callback is left empty.
 */
namespace IXRARIX.Client
{
    using RaldaVia.Expressions;
    using RaldaVia.Entities;
    using RaldaVia.Client;

    class DnListClientModule : ClientModuleBase, RaldaVia.Client.IART
    {
        #region ART Members

        /// <summary>
        /// With no statements in the body, a received request causes no reads, writes or errors
        /// here.
        /// </summary>
        public void AfterRequestReceived(CommandCollection collection, IDataObject bo, string context, RequestType requestType)
        {
        }

        #endregion
    }

}
