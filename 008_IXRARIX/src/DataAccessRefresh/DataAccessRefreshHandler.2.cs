/*
 * After a Save or Delete operation on a DATA_ACCESS entity, this rule triggers LifeUpdate, and it
 * adds Delete on DATA_ACCESS to the commands the base rule exposes. The refresh runs from
 * HandleDataAccessEvent only in the AfterOperation stage.
 */
using IXRARIX.Server;
using RaldaVia.Common;
using RaldaVia.Server;
using System.Collections.Generic;
using RaldaVia.Tools;
using RaldaVia;
using RaldaVia.Entities;
using IXRARIX.Entities;
using IXRARIX.Server.ProcessXpo;

namespace DataAccessRefresh
{
    public class DataAccessRefreshHandler : RaldaVia.Server.BusinessRule
    {
        public override List<ActionDescriptor> GetCommands()
        {
            var rules = base.GetCommands();
            rules.Add(new ActionDescriptor("Delete", "RaldaVia.DATA_ACCESS"));
            return rules;
        }

        public override void HandleDataAccessEvent(
            ProcessStage eventRule,
            RaldaVia.Common.Process p,
            RaldaVia.Common.ProcessOutput  output)
        {
            if (eventRule == ProcessStage.AfterOperation)
            {
                if (RaldaVia.Tools.Helper.EqualsT(p.GetName(),"Save") || RaldaVia.Tools.Helper.EqualsT( p.GetName(), "Delete"))
                {
                    if (p.GetArgument() is RaldaVia.Entities.DATA_ACCESS && p.GetOption("DATA_ACCESS_REFRESHED") == null)
                    {
                        // Setting the flag in the process options first means a later
                        // AfterOperation call for the same process sees it and skips a second
                        // LifeUpdate.
                        p.GetOptions().Add("DATA_ACCESS_REFRESHED", true);
                        LifeUpdate.Invoke(this);
                    }
                }
            }
        }


    }
}
