/*
 * A client module built on ClientModuleBase and IClientModule, whose Init method receives the
 * entity collection, entity, context and request type yet ignores all of them.
 */
using System.Windows.Forms;
using IXRARIX.Client.NewFollowMonitoring;
using IXRARIX.Entities;
using RaldaVia.Client;
using RaldaVia.Client.Reporting;
using RaldaVia.Common.Errors;
using RaldaVia.Common.Services;
using RaldaVia.Entities;
using RaldaVia.Expressions;
using RaldaVia.Reporting;
using RaldaVia.Reporting.SDProcessing;
using RaldaVia.SDProcessing;
using RaldaVia.WinForms.Controls;
using RaldaVia.WinForms.Controls.Expressions;
using RaldaVia.WinForms.Controls.Query;
using RaldaVia.WinForms.Controls.Survey;

namespace IXRARIX.Client
{
    class DnListClientModule : RaldaVia.Client.ClientModuleBase, IClientModule
    {
        /// <summary>
        /// Because the body is empty, every call behaves the same whatever arguments arrive,
        /// including null ones, and no state is kept.
        /// </summary>
        public void Init(EntityCollection collection, EntityBase bo, string context, RaldaVia.Common.Services.RequestType requestType)
        {
        }
    }
}
