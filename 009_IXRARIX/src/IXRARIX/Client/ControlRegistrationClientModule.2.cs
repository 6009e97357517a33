/*
 * Gives this client module the collection-command hook from IBOCollectionCommandsModule, with an
 * empty body.
 */
using RaldaVia.Common;
using RaldaVia.BOModel;
using RaldaVia.Copyright;
using RaldaVia.Client;
using IXRARIX.Entities;
using RaldaVia.Common.Processes;
using RaldaVia.Client.Entities.Processes;
using RaldaVia.Forms;


namespace IXRARIX.Client
{
    class ControlRegistrationClientModule : ClientModuleBase, IBOCollectionCommandsModule
    {
        /// <summary>
        /// Leaves the collection unchanged for every business object, context and request type.
        /// </summary>
        public void DefineCommands(CommandCreationCollection collection, BusinessObject bo, string context, JournalContextRequestType requestType)
        {
        }
    }
}
