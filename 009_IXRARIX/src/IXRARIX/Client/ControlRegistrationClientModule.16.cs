/*
 * Defines a ClientModuleBase subclass that satisfies Core.Client.PostInitializer with a callback
 * that does nothing.
 */
using System;

using RaldaVia.Client;
using RaldaVia.Client.Commands;
using RaldaVia.Client.SD.Processing;
using RaldaVia.Core;
using RaldaVia.Presentation;
using VLib.Core.SD.Graphical.SaDiComponents.Commands;
using RaldaVia.Core.Commands;
using Prism.Mvvm;

using IXRARIX.BusinessObjects;
using IXRARIX.Model;
using IESlib.Client.Controls;
using VLib.Core.SD.Graphical.SaDiComponents.Controls;

namespace IXRARIX.Client
{
    class ControlRegistrationClientModule : ClientModuleBase, Core.Client.PostInitializer
    {
        /// <summary>
        /// Nothing here reads or changes collection, bo, context or requestType, and the call
        /// simply returns.
        /// </summary>
        public void PostInitialize(CommandCollection collection, BusinessObject bo, String context, SDRequest requestType)
        {
        }
    }
}
