/*
 * A client module derived from ClientModuleBase that also implements IClientModule; its public
 * Init method has an empty body, so calling it changes nothing.
 */
using RaldaVia.Client;
using RaldaVia.Expressions;
using RaldaVia.Entities;
using System.Windows.Forms;
using IXRARIX.Entities;
using RaldaVia.WinForms.Controls.Survey;
using RaldaVia.WinForms.Controls.Query;
using RaldaVia.Reporting;
using RaldaVia.Common.Errors;
using RaldaVia.WinForms.Controls;
using RaldaVia.WinForms.Controls.Expressions;
using IXRARIX.Entities.LetterEntities;
using IXRARIX.Entities.LetterEntities.LetterAccessRequests;

namespace IXRARIX.Client
{
    class CrutchClientModule : ClientModuleBase, IClientModule
    {
        /// <summary>
        /// Null or any other values in the four parameters make no difference, because none is
        /// read.
        /// </summary>
        public void Init(EntityCollection collection, EntityBase bo, string context, RaldaVia.Common.Services.RequestType requestType)
        {
        }
    }    
}
