/*
 * Handles the UpdatePlanClassificationStructure process in two steps on Execute. First it runs the
 * stored procedure sp_PlanClassificationPrepare. Then it executes the SQL text stored on the
 * process under PREPARED_PLAN_STRUCTURE_COMMAND.
 */
using GEst.Common;
using GEst.Processes;
using IXRARIX.Entities.Processes;
using IXRARIX.Server.Holders.PlanFactCalculation;
using System.Collections.Generic;
using RaldaVia.Common;

namespace IXRARIX.Server.Handlers.FactCalculation
{
    class UpdatePlanClassificationStructureProcessHandler : BaseHandler
    {
        #region Init
        public static new ComponentKey Key = new ComponentKey("IES", nameof(UpdatePlanClassificationStructureProcessHandler));
        private ComponentInfo _planSectionHolder;
        #endregion

        #region Overrides
        public override void Initialize(ComponentInfo info)
        {
            base.Initialize(info);
            _planSectionHolder = info.Provider.GetComponentInfo(PlanSectionHolder.Key);
        }

        public override IList<ComponentKey> GetReferences()
        {
            var references = base.GetReferences();
            // The raw SQL command handler is declared as a reference because Execute runs its
            // process.
            references.Add(ExecuteRawSqlCommandProcessHandler.Key);

            return references;
        }

        public override List<ProcessKey> GetProcessKeys()
        {
            var keys = base.GetProcessKeys();
            keys.Add(new ProcessKey("UpdatePlanClassificationStructure"));

            return keys;
        }

        /// <summary>
        /// Order matters: the stored procedure runs first, then the command. base.Execute is not
        /// called.
        /// </summary>
        public override void Execute(RaldaVia.Common.Process process, ProcessOutput processOutput)
        {
            ExecStoredProcedureProcess.Run("sp_PlanClassificationPrepare");

            // The direct cast throws if the stored value is not a string; a missing value passes
            // on as null.
            var preparedPlanStructureCommand = (string)process.GetDataValue("PREPARED_PLAN_STRUCTURE_COMMAND");
            ExecuteRawSqlCommandProcess.Run(preparedPlanStructureCommand);
        }
        #endregion
    }
}
