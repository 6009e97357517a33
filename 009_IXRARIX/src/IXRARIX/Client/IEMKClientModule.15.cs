/*
 * Declares a client module whose only code replaces module initialization with a method that does
 * nothing.
 */
namespace IXRARIX.Client
{
    using System.Collections;
    using System.Windows.Forms;
    using CommandCollection = RaldaVia.Expressions.CommandCollection;
    using RaldaVia.Client;
    using RaldaVia.WinForms.Controls;
    using RaldaVia.WinForms.Commands;
    using RaldaVia.Expressions;

    class IEMKClientModule : ClientModuleBase, RaldaVia.Client.IART
    {
        /// <summary>
        /// The empty override skips the base InitializeModule, so this module adds no commands and
        /// reads nothing from the features table.
        /// </summary>
        public override void InitializeModule(CommandCollection commands, Hashtable features)
        {
        }
    }
}
