/*
 * A client module combining ClientModuleBase with IClientModule, exposing an Init method that
 * performs no work.
 */
using RaldaVia.Client;
using RaldaVia.Entities;
using RaldaVia.Expressions;
using IXRARIX.Entities;
using System.Windows.Forms;
using RaldaVia.Common.Errors;
namespace IXRARIX.Client
{
    class ControlRegistrationClientModule : RaldaVia.Client.ClientModuleBase, IClientModule
    {
        /// <summary>
        /// Returns immediately, leaving every argument untouched and no state set.
        /// </summary>
        public void Init(EntityCollection collection, EntityBase bo, string context,
            RaldaVia.Common.Services.RequestType requestType)
        {
        }          
    }
}
