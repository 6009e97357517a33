/*
 * Declares a client module; its single request hook is empty, so receiving a request triggers no
 * client-side work.
 */
namespace IXRARIX.Client
{
    using RaldaVia.Expressions;
    using RaldaVia.Entities;
    using RaldaVia.Client;
    using RaldaVia.WinForms.Controls;
    using System.Windows.Forms;

    class ControlRegistrationClientModule : ClientModuleBase, IART
    {
        #region IART Members

        /// <summary>
        /// No statements run here, and none of the four arguments is read or modified.
        /// </summary>
        public void AfterRequestReceived(CommandCollection collection, IDataObject bo, string context, RequestType requestType)
        {
        }

        #endregion
    }

}
