/*
 * Client module deriving from ClientModuleBase that overrides the command hook with an empty body.
 */
using System.Collections;
using RaldaVia.Client;
using RaldaVia.Entities;
using ics = IXRARIX.Client.Consts;
using RaldaVia.Interfaces;
using RaldaVia.Common;
using iec = IXRARIX.Entities.Consts;

namespace IXRARIX.Client
    {
    class VCRSClientModule : ClientModuleBase, IClientModule
        {
        #region Implementation of IClientModule

        /// <summary>
        /// base.DefineCommands is not called, so the base class adds nothing here, commands is left
        /// unchanged and features is never read.
        /// </summary>
        public override void DefineCommands(CommandsCollection commands, Hashtable features)
            {
            }

        #endregion
        }
    }
