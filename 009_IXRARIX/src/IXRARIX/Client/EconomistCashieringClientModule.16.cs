/*
 * Defines a client module that overrides module initialization with an empty method, so it
 * registers no commands and uses no features.
 */
namespace IXRARIX.Client
{
    using System.Collections;
    using System.Windows.Forms;
    using CommandCollection = RaldaVia.Expressions.CommandCollection;
    using RaldaVia.Expressions;
    using RaldaVia.Client;
    using RaldaVia.WinForms.Controls;
    using RaldaVia.WinForms.Commands;

    class EconomistCashieringClientModule : ClientModuleBase, RaldaVia.Client.IART
    {

        #region Implementation of IART

        /// <summary>
        /// The override does not call the base InitializeModule, so the base class's version never
        /// runs for this module, and the commands and features table stay unchanged.
        /// </summary>
        public override void InitializeModule(CommandCollection commands, Hashtable features)
        {
        }

        #endregion
    }

}
