/*
 * Claim-tasks client module with an empty ProcessingOfNewState, so the command collection passed
 * in comes back unchanged for every object and context.
 */
using RaldaVia.Common;
using RaldaVia.Client;
using System.Windows.Forms;
using RaldaVia.Entities;
using RaldaVia.Client.SelectEditor;
using RaldaVia.Expressions;

namespace IXRARIX.Client
{
    class DispDirectClientModule : ClientModuleBase, IClaimTasksSpecialInterface
    {
        public void ProcessingOfNewState(Commands collection, BusinesObject bo, string context, RequestType requestType)
        {
        }
    }
}
