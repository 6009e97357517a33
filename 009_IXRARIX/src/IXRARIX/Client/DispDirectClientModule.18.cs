/*
 * Defines a client module whose request hook exists but performs no processing.
 */
namespace IXRARIX.Client
{
    using RaldaVia.Expressions;
    using RaldaVia.Entities;
    using RaldaVia.Client;

    class DispDirectClientModule : ClientModuleBase, RaldaVia.Client.IART
    {
        #region ART Members

        /// <summary>
        /// The method does nothing: the command collection, data object, context and request type
        /// all go unused.
        /// </summary>
        public void AfterRequestReceived(CommandCollection collection, IDataObject bo, string context, RequestType requestType)
        {
        }

        #endregion
    }
}
