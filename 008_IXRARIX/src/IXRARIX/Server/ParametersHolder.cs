using GEst.Common;
using GEst.Expression;
using IXRARIX.Entities;
using System;
using RaldaVia.Exceptions;

namespace IXRARIX.Server
{
    /// <summary>
    /// Adds session parameters for the current worker, branch, its company and expert code; each
    /// yields null when the underlying value is absent.
    /// </summary>
    class ParametersHolder : GEst.Server.Holders.ParametersHolder
    {
        public static readonly StepString StepCurrentPost = new StepString("CURRENT_POST");
        public static readonly StepString StepCurrentBranch = new StepString("CURRENT_BRANCH");
        public static readonly StepString StepCurrentInsurance = new StepString("CURRENT_INSURANCE");
        public static readonly StepString StepCurrentNExpert = new StepString("CURRENT_N_EXPERT");

        public override object GetRequestAttribute(ILexem step)
        {
            if (object.Equals(step, StepCurrentPost))
            {
                return LocalConfiguration.CurrentWorker?.PrimaryKey;
            }

            else if (object.Equals(step, StepCurrentBranch))
            {
                return LocalConfiguration.CurrentBrunch?.PrimaryKey;
            }

            else if (object.Equals(step, StepCurrentInsurance))
            {
                // The insurance parameter is taken from the company of the current branch.
                return LocalConfiguration.CurrentBrunch?.Company?.PrimaryKey;
            }

            else if (object.Equals(step, StepCurrentNExpert))
            {
                return LocalConfiguration.CurrentExpertCode?.PrimaryKey;
            }

            return base.GetRequestAttribute(step);
        }

        public override void Prepare(RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput processOutput)
        {
            switch (process.Name)
            {
                case RaldaVia.Common.StandartNames.SendLocalParametersToServer:
                    var od = GEst.Common.BaseObject.GetObjectDescription(RaldaVia.Entities.BASE_USERS.ObjectName);
                    // When the users table is mapped to a view, local parameters are not passed to
                    // the base handler.
                    if (od.MappingInfo.DefaultTable.IsView)//Работает с PostgreSQL
                        return;
                    break;
            }
            base.Prepare(process, processOutput);
        }   
    }
}
