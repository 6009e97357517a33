/*
 * Registers the handler on a KERNEL_DELETE process for each root description in the
 * postponed-delete holder. During Prepare it queues a postponed-delete-by-order child process for
 * the object being deleted. GetReferences declares the object process handler and the holder
 * component as dependencies. Prepare acts only when the process object is a BaseObject.
 */
using System;
using System.Collections.Generic;
using GEst.Common;
using GEst.Description;
using GEst.Expression;
using GEst.Processes;
using GEst.Parsing;
using GEst.Server;

using IXRARIX.Entities;
using IXRARIX.Entities.Holders;
using IXRARIX.Entities.Processes;
using IXRARIX.Server.Holders;
using IXRARIX.Server.Holders.PostponedDelete;

using RaldaVia.Common;
using RaldaVia.Entities;
using RaldaVia.Server;
using RaldaVia.Server.Holders;
using RaldaVia.SDProcessing;

namespace IXRARIX.Server.Handlers
{
    internal class PostponedDeleteHandler : BaseHandler
    {
        public static ComponentKey Key = new ComponentKey("IES", "PostponedDeleteHandler");

        /// <summary>
        /// Keeps the base references first and appends the two dependencies after them.
        /// </summary>
        public override IList<ComponentKey> GetReferences()
        {
            IList<ComponentKey> result = base.GetReferences();
            result.Add(BaseObjectProcessHandler.Key);

            result.Add(new ComponentKey("IES", "PostponedDeleteEntityHolder"));

            return result;
        }

        public override List<ProcessKey> GetProcessKeys()
        {
            List<ProcessKey> result = base.GetProcessKeys();

            // Adds one key per root description, so with no root descriptions only the base keys
            // are returned.
            foreach (IObjectDescription rootDescription in PostponedDeleteEntityHolder.CurrentHolder.RootDescriptions)
            {
                result.Add(new ProcessKey("KERNEL_DELETE", rootDescription.Name));
            }

            return result;
        }

        public override void Prepare(Process process, ProcessOutput processOutput)
        {
            BaseObject baseObject = process.Object as BaseObject;
            if (baseObject != null)
                process.Add(PostponedDeleteEntityByOrderProcess.Create(baseObject.KernelId));
        }
    }
}
