/*
 * Declares a client module implementing Core.Client.PostInitializer whose PostInitialize does
 * nothing with the collection, business object, context or request type it receives.
 */
using IXRARIX.BusinessObjects;
using RaldaVia.Client;
using RaldaVia.Client.Commands;
using RaldaVia.Client.SD.Processing;
using RaldaVia.Core;
using VLib.Core.SD.Graphical.SaDiComponents.Commands;

namespace IXRARIX.Client
{
    class SurveyClientModule : ClientModuleBase, Core.Client.PostInitializer
    {
        public void PostInitialize(CommandCollection collection, BusinessObject bo, string context, SDRequest requestType)
        {
        }
    }
}
