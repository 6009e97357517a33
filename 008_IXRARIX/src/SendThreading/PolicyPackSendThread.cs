/*
 * Runs one background worker per company setting that sends policy packs through PackTransport,
 * one pack at a time. On each cycle, GetWaitTime sets the wait and calls LoadPolicyPack.
 * LoadPolicyPack alternates between two steps: with no pack held, it picks up the first unsent
 * pack by creation date or creates a new one; with a pack held, it builds and sends that pack's
 * file, then marks, saves and replaces the pack. The held pack is also reachable from the holder
 * through the PolicyPack property, and one ReaderWriterLockSlim guards it in both places.
 */
using System;
using System.IO;
using System.Threading;
using Caches;
using Caching;
using Entities;
using Entities.Policies;
using Queries;
using Queries.Conditions;
using Queries.Execution;
using Queries.Params;
using Queries.Sorting;
using Storage;
using Threads;
using Transport;
using RaldaVia.Common.Logging;
using RaldaVia.Tools;

namespace SendThreading
{
    public partial class PolicyPackSendThread : VCThread
    {
        /// <summary>
        /// Reads take the read lock and writes take the write lock, so a pack set from the holder
        /// waits for a running LoadPolicyPack and is never swapped out in the middle of a send.
        /// </summary>
        public PolicyPack PolicyPack
        {
            get
            {
                stateLock.EnterReadLock();
                try
                {
                    return policyPack;
                }
                finally
                {
                    stateLock.ExitReadLock();
                }
            }
            set
            {
                stateLock.EnterWriteLock();
                try
                {
                    policyPack = value;
                }
                finally
                {
                    stateLock.ExitWriteLock();
                }
            }
        }

        public PolicyPackSendThread(string threadName, InsuranceSource.CompanySettings cs) : base(threadName)
        {
            stateLock = new ReaderWriterLockSlim();
            settings = cs;
        }

        protected override bool GetWaitTime(out TimeSpan timeout)
        {
            // The interval is read again on every cycle, so a SendInterval of 60 gives a 60-second
            // wait; it is set before the try so the wait still applies when loading fails.
            timeout = TimeSpan.FromSeconds(Convert.ToDouble(settings.SendInterval));
            try
            {
                LoadPolicyPack();
                return true;
            }
            catch (Exception e)
            {
                Logger.Log("PolicyPackSendHolder", e.ToFullString(), LogLevel.Error);
            }

            // Errors are only logged, and both paths return true, so the caller cannot tell a
            // failed cycle from a successful one.
            return true;
        }

        public void LoadPolicyPack()
        {
            using (new ConnectionScope())
            {
                stateLock.EnterWriteLock();
                try
                {
                    if (policyPack != null)
                    {
                        policyPack.PackFile = policyPack.BuildPackFile();
                        // A null file means nothing was built, so the same pack stays held and is
                        // built again on the next call.
                        if (policyPack.PackFile != null)
                        {
                            PackTransport.Send(Path.GetFileName(policyPack.PackFile.Name), (byte[])policyPack.PackFile.Content.Value,
                                ((RecordCacheBase<string, InsuranceSource.CompanySettings>)CacheRegistry.EmptyCast).Get(settings.Code.ToString()));
                            // The pack is marked sent and saved only after Send returns, so if
                            // Send throws, the same pack stays held and is sent again on a later
                            // cycle.
                            policyPack.SentFlag.SetValue(true);
                            policyPack.Save();
                            policyPack = (PolicyPack)EntityFactory.Create("IES.POLICY_PACK", true);
                        }
                    }
                    else
                    {
                        var qry = new EntityQuery("IES.POLICY_PACK", new FilterClause(PolicyPack.IsSentField, new ConstParam(false)));
                        qry.AddSort(new MessageList(PolicyPack.CreateDateField));
                        qry.Fields.Add(PolicyPack.IsSentField);
                        qry.Fields.Add(PolicyPack.PackFileField);
                        qry.Fields.Add(PolicyPack.CompanyField);
                        qry.Limit = 1;
                        ExecutionPlan rdt = qry.Execute();
                        if (rdt != null && rdt.Count > 0)
                        {
                            policyPack = (PolicyPack)rdt[0];
                            // The pack just loaded is not sent on this call; it is built and sent
                            // on the next cycle.
                            return;
                        }
                        policyPack = (PolicyPack)EntityFactory.Create("IES.POLICY_PACK", true);
                    }
                }
                finally
                {
                    stateLock.ExitWriteLock();
                }
            }
        }

        static PolicyPackSendThread()
        {
            pollInterval = TimeSpan.FromSeconds(30d);
        }
    }
}
