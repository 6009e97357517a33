/*
 * Declares a client module that overrides initialization with an empty method and so performs no
 * setup of its own.
 */
namespace IXRARIX.Client
{
    using System.Collections;
    using CommandCollection = RaldaVia.Expressions.CommandCollection;
    using RaldaVia.Client;
    using RaldaVia.WinForms.Controls;
    using RaldaVia.WinForms.Commands;
    using RaldaVia.Expressions;

    class VCRSClientModule : ClientModuleBase, RaldaVia.Client.IART
    {
        #region Implementation of IART

        /// <summary>
        /// The base InitializeModule is never invoked, so the base class's initialization does not
        /// run, and the commands and features passed in go unused.
        /// </summary>
        public override void InitializeModule(CommandCollection commands, Hashtable features)
        {
        }

        #endregion
    }

}
