/*
 * Defines a client module with an empty hook that receives requests and makes no changes.
 */
namespace IXRARIX.Client
{
    using RaldaVia.Expressions;
    using RaldaVia.Entities;
    using RaldaVia.Client;
    using RaldaVia.WinForms.Controls;

    class SurveyClientModule : ClientModuleBase, RaldaVia.Client.IART
    {
        #region ART Members

        /// <summary>
        /// The body is empty: the method neither inspects nor alters the command collection or the
        /// data object.
        /// </summary>
        public void AfterRequestReceived(CommandCollection collection, IDataObject bo, string context, RequestType requestType)
        {
        }

        #endregion
    }
}
