/*
 * Rewrites stored procedure names before they are executed, using a cached table of
 * 'IES.SP_REPLACE' rows keyed by their original name. GetNotifyKeys subscribes the holder to
 * ExecStoredProcedureProcess. In the Before stage, Notify swaps that process's ParamSPName for the
 * name GetReplacedSPName returns, then passes the call on to the base holder. Names with no row
 * pass through unchanged, and the static CurrentHolder refers to the most recently constructed
 * instance.
 */
using GEst;
using GEst.Server;
using System;
using System.Collections.Generic;
using RaldaVia.Common;
using IXRARIX.Entities;
using System.Linq;
using GEst.Expression;
using RaldaVia.Common.Logging;
using RaldaVia.Extensions.Lexem;
using RaldaVia.Server;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using GEst.Common.Holders;
using System.Collections.Concurrent;
using GEst.Common;
using IXRARIX.Entities.Holders;

namespace IXRARIX.Server
{
    /// <summary>
    /// This CachedDataHolder class represents a replace table for stored procedures, holding data from the 'IES.SP_REPLACE' table database entity.
    /// </summary>
    public class SPReplaceHolder : BaseObjectHolder<String, SP_REPLACE>
    {
        public static readonly ComponentKey Key = new ComponentKey("IES", "SPReplaceHolder");
        public static SPReplaceHolder CurrentHolder;
        public const string SP_GetSchetOmsXml = "sp_GetSchetOmsXml";
        public SPReplaceHolder()
            : base()
        {
            Description = @"";
            storedEntity = "IES.SP_REPLACE";
            CurrentHolder = this;
        }

        protected override PathsCollection GetRequiredAttributes()
        {
            PathsCollection ret = base.GetRequiredAttributes();
            // Step.All asks for every attribute of each row, which covers both the original and
            // the current procedure names read by this holder.
            ret.Add(Step.All);
            return ret;
        }

        protected override string GetHashKey(SP_REPLACE bo) => bo.OriginalSPName.Value;

        public override void Notify(NotifyStage stage, RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput processOutput)
        {
            switch (stage)
            {
                case NotifyStage.Before:
                    {
                        switch (process.Name)
                        {
                            case @"ExecStoredProcedureProcess":
                                {
                                    String ART = (String)process.GetParameterValue(@"ParamSPName");
                                    // The parameter is replaced before the process runs, so the
                                    // process executes the mapped procedure instead of the one
                                    // requested.
                                    process.SetParameterValue(@"ParamSPName", GetReplacedSPName(ART));
                                    break;
                                }
                            default: break;
                        }
                        break;
                    }
                default: break;
            }
            base.Notify(stage, process, processOutput);
        }

        public String GetReplacedSPName(String originalname)
        {
            AcquireReaderLock();
            try
            {
                // One reader lock spans both Contains and the indexer, so the check and the read
                // see the same table; a row mapping A to B turns A into B, while an unmapped C
                // comes back as C.
                if (Contains(originalname)) return this[originalname].CurrentSPName.Value;
                else return originalname;
            }
            finally
            {
                ReleaseReaderLock();
            }
        }

        public override List<ProcessKey> GetNotifyKeys()
        {
            List<ProcessKey> ret = base.GetNotifyKeys();
            ret.Add(new ProcessKey(@"ExecStoredProcedureProcess", null));
            return ret;
        }
    }
}
