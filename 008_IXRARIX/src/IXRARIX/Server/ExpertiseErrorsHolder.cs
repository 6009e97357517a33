/*
 * Caches EXPERTISE_ERROR records grouped by their code and picks the version that is valid on a
 * given date. OnLoad runs one query with a fixed set of attribute paths and groups the rows into
 * the inner table. getExpertiseError looks up a code, picks one record and returns GetTheSame over
 * the same paths, so callers receive a copy holding those attributes rather than the cached
 * instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GEst.Common;
using GEst.Expression;
using IXRARIX.Entities;
using IXRARIX.Entities.Holders;
using RaldaVia.Extensions.BaseObject;

namespace IXRARIX.Server
{
    class ExpertiseErrorsHolder : QueriedCachedDataHolder<string, List<EXPERTISE_ERROR>>
    {
        public static ExpertiseErrorsHolder CurrentHolder;
        PathsCollection _pc;
        protected readonly System.Threading.ReaderWriterLock rwl = new();

        public ExpertiseErrorsHolder()
        {
            Description = "Холдер ошибок экспертизы";

            CurrentHolder = this;
        }

        protected override void OnLoad(Dictionary<string, object> data)
        {
            base.OnLoad(data);
            var ht = base.GetInnerHashtable(data, true);
            // The paths are the record's own attributes plus deny-type attributes and lexem
            // conditions reached through F014_DENY_REASON; the same collection later drives the
            // copies returned by getExpertiseError.
            _pc = new PathsCollection();
            _pc.Add(EXPERTISE_ERROR.siaCode);
            _pc.Add(EXPERTISE_ERROR.siaDateAdd);
            _pc.Add(EXPERTISE_ERROR.siaDateRemove);
            _pc.Add(EXPERTISE_ERROR.siaChargeSize);
            _pc.Add(EXPERTISE_ERROR.siaName);
            _pc.Add(EXPERTISE_ERROR.sichErrorType);
            _pc.Add(EXPERTISE_ERROR.sichChargeType);
            _pc.Add(new Path(EXPERTISE_ERROR.sipF014DenyReason, F014_DENY_REASON.sicDenyTypes, F014_DENY_TYPE.siaMEECost));
            _pc.Add(new Path(EXPERTISE_ERROR.sipF014DenyReason, F014_DENY_REASON.sicDenyTypes, F014_DENY_TYPE.siaEKMPCost));
            _pc.Add(new Path(EXPERTISE_ERROR.sipF014DenyReason, F014_DENY_REASON.sicDenyTypes, F014_DENY_TYPE.siaDateBegin));
            _pc.Add(new Path(EXPERTISE_ERROR.sipF014DenyReason, F014_DENY_REASON.sicDenyTypes, F014_DENY_TYPE.siaDateEnd));
            _pc.Add(new Path(EXPERTISE_ERROR.sipF014DenyReason, F014_DENY_REASON.sicDenyTypes, F014_DENY_TYPE.siaMEKCost));
            _pc.Add(new Path(EXPERTISE_ERROR.sipF014DenyReason, F014_DENY_REASON.sicDenyTypes, F014_DENY_TYPE.sichDenyForm));
            _pc.Add(new Path(EXPERTISE_ERROR.sipF014DenyReason, F014_DENY_REASON.sicDenyTypes, F014_DENY_TYPE.sipDenyLexem, F014_DENY_LEXEM.siaCondition));
            _pc.Add(new Path(EXPERTISE_ERROR.sipF014DenyReason, F014_DENY_REASON.sicDenyTypes, F014_DENY_TYPE.sipCalcSumLexem, F014_DENY_LEXEM.siaCondition));

            var q = new Query(nameof(IES) + "." + nameof(EXPERTISE_ERROR));
            q.ReturnAttributes = _pc;
            q.TempTableMode = true;
            var qr = q.Run();
            rwl.AcquireWriterLock(lockTimeout);
            try
            {
                // Several records can share one code; for example, two rows with code X end up as
                // a two-item list under X.
                foreach (EXPERTISE_ERROR code in qr)
                {
                    if (!ht.ContainsKey(code.Code.Value))
                        ht[code.Code.Value] = new List<EXPERTISE_ERROR>();
                    ht[code.Code.Value].Add(code);
                }
            }
            finally
            {
                rwl.ReleaseWriterLock();
            }
        }

        public IES.Entities.EXPERTISE_ERROR getExpertiseError(string code, DateTime? date = null)
        {
            EXPERTISE_ERROR fundRes;


            if (innerHashtable != null && innerHashtable.Count > 0 && innerHashtable.TryGetValue(code, out List<EXPERTISE_ERROR> k))
            {
                // With no date, the record with the latest DateAdd is returned whether or not it
                // has been removed; lists are only created when a record is added, so
                // FirstOrDefault is not null here.
                if (date == null)
                {
                    return k.OrderByDescending(c => c.DateAdd.Value).FirstOrDefault().GetTheSame(_pc);
                }
                else
                {
                    // Both bounds are inclusive: if A is added on day 1 and removed on day 10, and
                    // B is added on day 10 with no removal, day 10 matches both and B wins by its
                    // later DateAdd, day 5 gives A, and day 0 gives null.
                    fundRes = k.Where(c => c.DateAdd.Value <= date && (c.DateRemove.IsNull || c.DateRemove.Value >= date)).OrderByDescending(c => c.DateAdd.Value).FirstOrDefault();

                    if (fundRes != null)
                        fundRes = fundRes.GetTheSame(_pc);

                    return fundRes;
                }
            }

            // Also reached when the cache is null or empty, or when the code is unknown.
            return null;

        }
    }
}
