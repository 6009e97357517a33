/*
 * Before a web create of RA_VICTIM, fills the new victim from its insured person. The request is
 * rejected with a client message when no insured person is given, or when no ENP results after
 * initialization.
 */
using System;
using System.Collections.Generic;

using IXRARIX.Entities;

using RaldaVia.WebApi.Scoped.Handlers;
using RaldaVia.Common;
using GEst;
using GEst.Expression;
using GEst.Common;
using GEst.Common.UI;

using RaldaVia.Exceptions;
using System.Data.Common;
using Newtonsoft.Json.Linq;
using System.ComponentModel.Design.Serialization;

namespace IXRARIX.Server.Scoped.Handlers
{
    internal class RaVictimInitializer : BaseHandler, IScopedHandler
    {
        public static ComponentKey Key = new ComponentKey("IES", "RaVictimInitializer");

        public override List<ProcessKey> GetNotifyKeys()
        {
            var list = base.GetNotifyKeys();
            list.Add(new ProcessKey("WebCreateObjectProcess", RA_VICTIM.ClassGUID));
            return list;
        }
        public override void Notify(NotifyStage stage, Process process, ProcessOutput processOutput)
        {
            // Only the Before stage is handled, so the victim is filled before the create process
            // continues.
            if(stage != NotifyStage.Before)
            {
                return;
            }

            switch (process.Name)
            {
                case "WebCreateObjectProcess":
                    {
                        if(process.Object is RA_VICTIM ds)
                        {
                            if(ds.Insured is null)
                            {
                                throw new ClientInformationException("Нужно указать застрахованное лицо, по которому требуется определить потерпевшего");
                            }

                            // The attributes that ProvideInsuredContext requires are added to the
                            // fetch list and fetched, so InitializeFromInsured finds them loaded.
                            ds.Insured.FetchAttributes.Add(ds.Insured.GetRequiredAttributes(new IXRARIX.Entities.RequiredAttributeContexts.ProvideInsuredContext()));
                            ds.Insured.Fetch(false);

                            ds.InitializeFromInsured(ds.Insured);

                            // ENP is checked only after initialization from the insured person; if
                            // it is still empty, the create stops with a client message.
                            if (ds.ENP.IsNull)
                            {
                                throw new ClientInformationException("Не удалось определить ЕНП по застрахованному лицу");
                            }
                        }
                    } break;
            }
        }
    }
}
