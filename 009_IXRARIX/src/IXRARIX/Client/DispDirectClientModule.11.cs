/*
 * A client module pairing ClientModuleBase with IClientModule, with an Init method that does
 * nothing.
 */
using IXRARIX.Entities;
using RaldaVia.Client;
using RaldaVia.Entities;
using RaldaVia.Expressions;

namespace IXRARIX.Client
{
    class DispDirectClientModule : ClientModuleBase, IClientModule
    {
        /// <summary>
        /// No argument is used here.
        /// </summary>
        public void Init(EntityCollection collection, EntityBase bo, string context, RaldaVia.Common.Services.RequestType requestType)
        {
           
        }
    }
}
