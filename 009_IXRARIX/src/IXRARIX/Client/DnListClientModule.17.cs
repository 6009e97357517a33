/*
 * Supplies a client module meeting the PostInitializer contract; its PostInitialize has an empty
 * body, so calling it adds no commands and changes no argument.
 */
using System;
using IXRARIX.BusinessObjects;
using IXRARIX.Client.Commands;
using RaldaVia.Client;
using RaldaVia.Client.Commands;
using RaldaVia.Client.SD.Processing;
using RaldaVia.Core;
using VLib.Core.SD.Graphical.SaDiComponents.Commands;

namespace IXRARIX.Client
{
    class DnListClientModule : ClientModuleBase, Core.Client.PostInitializer
    {
        public void PostInitialize(CommandCollection collection, BusinessObject bo, String context, SDRequest requestType)
        {
        }
    }
}
