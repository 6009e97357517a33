/*
 * Declares a client module that brings in the command collection through an alias and answers
 * requests with no action.
 */
namespace IXRARIX.Client
{
    using System.Windows.Forms;
    using RaldaVia.Client;
    using RaldaVia.Entities;
    using CommandCollection = RaldaVia.Expressions.CommandCollection;

    class CrutchClientModule : ClientModuleBase, RaldaVia.Client.IART
    {
        #region IART Members

        /// <summary>
        /// The empty body means the collection and data object are returned to the caller exactly
        /// as they arrived.
        /// </summary>
        public void AfterRequestReceived(CommandCollection collection, IDataObject bo, string context, RequestType requestType)
        {
        }

        #endregion
    }

}
