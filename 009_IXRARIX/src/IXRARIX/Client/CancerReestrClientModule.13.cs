/*
 * Client module whose ProcessingOfNewState, from the claim-tasks interface, has an empty body, so
 * a new state leaves the command collection and the object as they were.
 */
using RaldaVia.Common;
using RaldaVia.Client;
using System.Windows.Forms;
using RaldaVia.Entities;
using RaldaVia.Client.SelectEditor;
using RaldaVia.Expressions;
using RaldaVia.SDProcessing;
using System.Security.Cryptography;


namespace IXRARIX.Client
{
    class CancerReestrClientModule : ClientModuleBase, IClaimTasksSpecialInterface
    {
        public void ProcessingOfNewState(Commands collection, BusinesObject bo, string context, RequestType requestType)
        {
        }
    }
}
