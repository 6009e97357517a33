/*
 * Defines a client module whose initialization override is empty, leaving the module without any
 * setup.
 */
namespace IXRARIX.Client
{
    using System.Collections;
    using RaldaVia.Client;
    using CommandCollection = RaldaVia.Expressions.CommandCollection;

    class ViewForForeignSMOClientModule : ClientModuleBase, RaldaVia.Client.IART
    {
        #region Implementation of IART

        /// <summary>
        /// No call reaches the base implementation, and neither the command collection nor the
        /// features table is touched.
        /// </summary>
        public override void InitializeModule(CommandCollection commands, Hashtable features)
        {
        }

        #endregion
    }

}
