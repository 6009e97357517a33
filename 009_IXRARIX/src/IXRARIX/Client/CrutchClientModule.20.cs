/*
 * Defines a client module whose Core.Client.PostInitializer callback, PostInitialize, returns at
 * once without using any of its four arguments.
 */
using System;
using IXRARIX.BusinessObjects;
using RaldaVia.Client;
using RaldaVia.Client.Commands;
using RaldaVia.Client.SD.Processing;
using RaldaVia.Core;
using VLib.Core.SD.Graphical.SaDiComponents.Commands;

namespace IXRARIX.Client
{
    class CrutchClientModule : ClientModuleBase, Core.Client.PostInitializer
    {
        public void PostInitialize(CommandCollection collection, BusinessObject bo, String context, SDRequest requestType)
        {
        }
    }
}
