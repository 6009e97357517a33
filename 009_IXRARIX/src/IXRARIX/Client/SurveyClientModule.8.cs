/*
 * A client module built on ClientModuleBase and IClientModule, offering an Init method with an
 * empty body.
 */
using System.Windows.Forms;
using RaldaVia.Client;
using RaldaVia.Entities;
using IXRARIX.Entities;
using RaldaVia.Expressions;
using RaldaVia.WinForms.Controls.Survey;
using IXRARIX.Entities.LetterEntities.LetterAccessRequests;
using RaldaVia.WinForms.Controls;
using RaldaVia.Client.Reporting;


namespace IXRARIX.Client
{
    class SurveyClientModule : RaldaVia.Client.ClientModuleBase, IClientModule
    {
        /// <summary>
        /// Every argument is ignored, so a call has no effect on the collection, the entity or any
        /// module state.
        /// </summary>
        public void Init(EntityCollection collection, EntityBase bo, string context,
            RaldaVia.Common.Services.RequestType requestType)
        {
        }
    }
}
