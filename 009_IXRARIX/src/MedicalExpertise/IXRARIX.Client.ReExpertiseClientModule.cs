/*
 * Builds this client module's action descriptors: the list returned by aek.mux for this module,
 * extended with five fixed descriptors, each pairing an action name with an IES-prefixed name.
 */
using fd;
using GEst.Client.ClientModules;
using System.Collections.Generic;
using System.Windows;
using RaldaVia.Client;
using RaldaVia.Common;

namespace MedicalExpertise
{
    internal class ReExpertiseClientModule : ClientModuleBase, ILoadableClientModule, IClientModule, IReExpertiseModule
    {
        public override List<ActionDescriptor> GetActionDescriptors()
        {
            // The fixed descriptors are appended to this returned list, so they come after
            // whatever aek.mux supplies.
            List<ActionDescriptor> commandHandlers = aek.mux( this );

            // The add and drop actions share the same second name.
            commandHandlers.Add( new ActionDescriptor(
                "AddToReExpertise", "IES.SCHET_SLUCH_ACCOMPLISHED" ) );
            commandHandlers.Add( new ActionDescriptor(
                "DropFromReExpertise", "IES.SCHET_SLUCH_ACCOMPLISHED" ) );

            commandHandlers.Add( new ActionDescriptor(
                "DeleteMedicalRequestItemErrors", "IES.MEDICAL_REQUEST_ITEM" ) );
            commandHandlers.Add( new ActionDescriptor(
                "DeleteMedicalRequestSubItemErrors", "IES.MEDICAL_REQUEST_SUBITEM" ) );
            commandHandlers.Add( new ActionDescriptor(
               "DeleteSankPreviewMedicalError", "IES.MEDICAL_ERROR" ) );

            return commandHandlers;
        }
    }
}
