/*
 * A client module on ClientModuleBase and IClientModule whose Init method takes the request
 * arguments and returns without acting on them.
 */
using RaldaVia.Client;
using RaldaVia.Entities;
using IXRARIX.Entities;
using RaldaVia.Expressions;
using RaldaVia.WinForms.Controls.Survey;
using RaldaVia.WinForms.Controls.Query;
using System.Windows.Forms;
using RaldaVia.Common.Services;
using RaldaVia.Common.Errors;

namespace IXRARIX.Client
{
    class CancerReestrClientModule : RaldaVia.Client.ClientModuleBase, IClientModule
    {
        /// <summary>
        /// The empty body means a collection, entity, context or request type passed here has no
        /// effect.
        /// </summary>
        public void Init(EntityCollection collection, EntityBase bo, string context, RaldaVia.Common.Services.RequestType requestType)
        {   
        }
    }
}
