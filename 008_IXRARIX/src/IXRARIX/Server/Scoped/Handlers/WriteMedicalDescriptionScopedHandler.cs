/*
 * Takes over web creation of MEDICAL_DESCRIPTION. It checks that the caller's web alias is allowed
 * and points at a request item or subitem entity, turns itemIDs into kernel ids, and resolves an
 * optional F042_TREKMP by GUID. It then runs SetMultipleMedicalDescriptionProcess, puts the
 * description in the output and stops further processing. Initialize captures the alias holder's
 * ComponentInfo, so it must run before Notify.
 */
using GEst;
using GEst.Common;
using GEst.Expression;

using IXRARIX.Entities;

using Newtonsoft.Json.Linq;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Serialization;

using RaldaVia.Common;
using RaldaVia.Exceptions;
using RaldaVia.WebApi.Holders;
using RaldaVia.WebApi.Scoped.Handlers;
using RaldaVia.WebApi.Scoped.Stores;

namespace IXRARIX.Server.Scoped.Handlers
{
    internal class WriteMedicalDescriptionScopedHandler : BaseHandler, IScopedHandler
    {
        public static ComponentKey Key = new ComponentKey("IES", "WriteMedicalDescriptionScopedHandler");

        private ComponentInfo _entitiesWebAliasHolderInfo;

        public override List<ProcessKey> GetNotifyKeys()
        {
            var list = base.GetNotifyKeys();
            list.Add(new ProcessKey("WebCreateObjectProcess", MEDICAL_DESCRIPTION._Entity));
            return list;
        }
        public override void Initialize(ComponentInfo info)
        {
            base.Initialize(info);

            _entitiesWebAliasHolderInfo = info.Provider.GetComponentInfo(EntitiesWebAliasHolder.Key);
        }
        public override void Notify(NotifyStage stage, Process process, ProcessOutput processOutput)
        {
            if (stage == NotifyStage.Before && process.Object is MEDICAL_DESCRIPTION md)
            {
                var applicationName = process.GetParameter("WebAppNameParameter") as string;
                var alias = process.GetParameter("alias") as string;

                EntitiesWebAlias.Alias entityAlias = null;

                // TryGetAlias is called with 4, and a result below 1 is refused. If the alias or
                // the application name is missing, there is no lookup and entityAlias stays null,
                // which fails the check that follows.
                if (!string.IsNullOrEmpty(alias) && !string.IsNullOrEmpty(applicationName))
                {
                    var allowed = _entitiesWebAliasHolderInfo.Get<EntitiesWebAliasHolder>().TryGetAlias(applicationName, alias, 4, out entityAlias);
                    if (allowed < 1)
                    {
                        throw new RaldaVia.WebApi.Exceptions.ForbiddenException("Нет прав на редактирование объекта типа " + alias);
                    }
                }
                if (entityAlias is null)
                {
                    throw new ClientInformationException("Псевдоним сущности не найден");
                }
                if (entityAlias.Entity != MEDICAL_REQUEST_ITEM._Entity && entityAlias.Entity != MEDICAL_REQUEST_SUBITEM._Entity)
                {
                    throw new ClientInformationException("Поддерживается привязка только к записям заявки");
                }

                var itemIDs = process.GetParameter("itemIDs") as JArray;
                var itemKernels = PrepareItemKernels(entityAlias.Entity, itemIDs);

                // The list is empty both when itemIDs is missing and when none of its entries
                // parse as GUIDs.
                if (!itemKernels.Any())
                {
                    throw new ClientInformationException("Не указаны записи заявки, к которым относится заполненный шаблон");
                }

                var f042ID = process.GetParameter("f042ID") as string;
                // An empty or unparsable f042ID gives null, not an error.
                var f042 = !string.IsNullOrEmpty(f042ID) && Guid.TryParse(f042ID, out var guid) ? F042_TREKMP.GetInstance(guid) : null;

                Entities.Processes.SetMultipleMedicalDescriptionProcess.Run(md, itemKernels, f042);
                processOutput[process] = md;
                // The result is stored and StopProcessing is set, so the process goes no further
                // after this handler.
                process.StopProcessing = true;
            }
            // base.Notify runs for every stage and object type, including after StopProcessing has
            // been set above.
            base.Notify(stage, process, processOutput);
        }

        private static KernelId[] PrepareItemKernels(string entity, JArray itemIDs)
        {
            var list = new List<KernelId>();
            // A null array gives no items; entries that are not plain JSON values are skipped, as
            // are strings that are not GUIDs. For example, ["abc", {}, "<a GUID>"] yields one
            // kernel id.
            foreach (var itemID in ((IEnumerable<JToken>)itemIDs ?? Enumerable.Empty<JToken>()).OfType<JValue>().Select(v => v.Value<string>()) ?? Enumerable.Empty<string>())
            {
                if (Guid.TryParse(itemID, out var guid))
                {
                    list.Add(new KernelId(entity, guid));
                }
            }
            return list.ToArray();
        }
    }
}
