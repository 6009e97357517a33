/*
 * Keeps one ao.jy worker per FOMS_MESSAGE_PACK, keyed by a Guid derived from the pack through gjy
 * and e76933248b244d89b994eb4b84edf4b4, and answers the FOMS_HL7_Send_Process action.
 * ExecuteProcess needs both an IXRARIX.COMPANY_SETTINGS entity from the process and a
 * FOMS_MESSAGE_PACK argument; it loads the pack and hands both to bqq.nsn. SendPack, GetPackThread
 * and RemovePack each call cby.pcv with a different pair of flags, inside the holder's locking
 * calls. TryCreateMessagePackPoolThread adds a worker only when its key is absent. ReleaseAll and
 * RemovePack release workers through the same pcs call.
 */
using IXRARIX.Entities;

namespace b0d04972cc9448c4978961d144e65b1f
{
    public partial class FomsMessagePackSender : __nde15977f2387e2a78361c152.CacheBase<System.Guid, ao.jy>
    {
        public FomsMessagePackSender()
        {
            BillingServices.cac.ovl(this, "");
            Instance = this;
        }

        protected override void ReleaseAll()
        {
            // Walks the key/value pairs and applies pcs, with the shared HolderServiceBase value,
            // to every worker. It then calls ior(this). Entries are not removed from the table
            // here.
            System.Collections.Generic.IEnumerator<System.Collections.Generic.KeyValuePair<System.Guid, ao.jy>> enumerator = innerHashtable.GetEnumerator();
            try
            {
                while (BillingServices.EnumeratorHelper.feh(enumerator))
                {
                    BillingServices.e754336868854cbc9f3047c3be989f0a.pcs(enumerator.Current.Value, __ne5c1887f13233f615d206f4a.HolderServiceBase.__nc69b94a33a467359e2e21dd6);
                }
            }
            finally
            {
                if (enumerator != null) BillingServices.QueryDisposer.fej(enumerator);
            }
            BillingServices.ff92aecda0324287b2360926cbeac4dd.ior(this);
        }

        public override System.Collections.Generic.List<__na28111a40f7f5b6363b86a16.ActionDescriptor> GetProcessDefinitions()
        {
            System.Collections.Generic.List<__na28111a40f7f5b6363b86a16.ActionDescriptor> definitions = BillingServices.cad.ba22245a2d4149d8af0231d834ec4b82(this);
            // The only action this holder registers, bound to IXRARIX.FOMS_MESSAGE_PACK.
            definitions.Add(new __na28111a40f7f5b6363b86a16.ActionDescriptor("FOMS_HL7_Send_Process", "IXRARIX.FOMS_MESSAGE_PACK"));
            return definitions;
        }

        public override void ExecuteProcess(RaldaVia.Common.Process ToDo, RaldaVia.Common.ProcessOutput Result)
        {
            if (BillingServices.StringUtil.fec(BillingServices.ProcessInfo2.jfx(ToDo), "FOMS_HL7_Send_Process"))
            {
                BillingServices.sw.fam(true);
                // packId stays Guid.Empty until the pack has been loaded and ivy has run. An error
                // raised before that point is logged with an empty id.
                System.Guid packId = System.Guid.Empty;
                try
                {
                    // The company settings are fetched from the process by entity type name,
                    // separately from the main argument.
                    COMPANY_SETTINGS entity = BillingServices.anm.jfu(ToDo, "IXRARIX.COMPANY_SETTINGS") as COMPANY_SETTINGS;
                    // If the settings or the pack argument is missing, nothing happens and nothing
                    // is logged. Result is not written anywhere in this branch.
                    if (entity != null && BillingServices.ProcessArguments.dbdace881bf74552ab545b74e0216cdf(ToDo) is FOMS_MESSAGE_PACK)
                    {
                        FOMS_MESSAGE_PACK entity2 = (FOMS_MESSAGE_PACK)BillingServices.ProcessArguments.dbdace881bf74552ab545b74e0216cdf(ToDo);
                        // The pack is loaded with the columns returned by ahu.icg() before ivy
                        // runs and before its id is read.
                        BillingServices.c5e75a4a16784bbe95458a365af7c001.fd5d9c47788641c2a6422d8deaa1c193(entity2, BillingServices.ahu.icg());
                        BillingServices.cb866936bce14c69b69eb286e6c97785.ivy(entity2);
                        // Uses the same key derivation as innerHashtable, so the logged id matches
                        // the worker's key for this pack.
                        packId = BillingServices.c41876e1669145d8b022fbb2ed1176f4.e76933248b244d89b994eb4b84edf4b4(BillingServices.f74d9e7290d44dc081aacd23ebb492de.gjy(entity2));
                        // Both the pack and the company settings go to bqq.nsn together with this
                        // holder.
                        BillingServices.bqq.nsn(this, entity2, entity);
                    }
                }
                catch (System.Exception e)
                {
                    // The error is logged under category FMPP at Error level and swallowed, with
                    // packId as the first format argument.
                    BillingServices.wh.dc5b80bc3ce54a51b1e4bfe9d138a557(BillingServices.wm.frp("Ошибка отправки пакета {0}: {1}", packId, BillingServices.CodeFormatter.a77253887aac4984956ac050b4546214(e)), "FMPP", RaldaVia.Common.Logging.LogLevel.Error);
                }
                finally
                {
                    BillingServices.sw.fam(false);
                }
            }
            else
            {
                BillingServices.cal.dc6bce46a2cb40bdb1ec8e27314efdf1(this, ToDo, Result);
            }
        }

        public void SendPack(FOMS_MESSAGE_PACK entity, COMPANY_SETTINGS company)
        {
            // The iop/ioq pair guards the pcv call, and ioq runs even if pcv throws.
            BillingServices.ff92aecda0324287b2360926cbeac4dd.iop(this);
            try
            {
                // Passes true, true. GetPackThread passes false, false and RemovePack passes true,
                // false; the two flags are the only difference between these calls.
                BillingServices.cby.pcv(this, entity, company, true, true);
            }
            finally
            {
                BillingServices.ff92aecda0324287b2360926cbeac4dd.ioq(this);
            }
        }

        public ao.jy GetPackThread(FOMS_MESSAGE_PACK entity, COMPANY_SETTINGS company)
        {
            BillingServices.ff92aecda0324287b2360926cbeac4dd.iop(this);
            try
            {
                // A null table raises an exception whose message includes the holder's state,
                // taken twice from d45957e61c714b628e58d9b179655a62(this) and formatted two ways.
                if (innerHashtable == null)
                {
                    throw new System.Exception(BillingServices.wm.frp("Ошибка получения потоков, состояние холдера {0}: {1}, innerHashtable == null", BillingServices.e47b76612a87459ea95a10f89a866326.pbt(BillingServices.d63d16e9273a4c5c8b70db6cf052505e.d45957e61c714b628e58d9b179655a62(this)).__n3717382c7d6f6f5924a6aa10, BillingServices.akb.cf8ce4e491e0448f8f921296a17b3c0c(BillingServices.d63d16e9273a4c5c8b70db6cf052505e.d45957e61c714b628e58d9b179655a62(this))));
                }
                // pcv runs before the lookup. The indexer then returns whatever is stored under
                // the pack's key at that moment.
                BillingServices.cby.pcv(this, entity, company, false, false);
                return innerHashtable[BillingServices.c41876e1669145d8b022fbb2ed1176f4.e76933248b244d89b994eb4b84edf4b4(BillingServices.f74d9e7290d44dc081aacd23ebb492de.gjy(entity))];
            }
            finally
            {
                BillingServices.ff92aecda0324287b2360926cbeac4dd.ioq(this);
            }
        }

        public void RemovePack(FOMS_MESSAGE_PACK entity)
        {
            // Set inside the locks but used by pcs only after both locks have been released.
            ao.jy thread = null;
            // cdbd83dc286c4955a2053d498230cd4e and af11dfd910fb4400b59a024806c6480a bracket the
            // outer section.
            BillingServices.ff92aecda0324287b2360926cbeac4dd.cdbd83dc286c4955a2053d498230cd4e(this);
            try
            {
                thread = innerHashtable[BillingServices.c41876e1669145d8b022fbb2ed1176f4.e76933248b244d89b994eb4b84edf4b4(BillingServices.f74d9e7290d44dc081aacd23ebb492de.gjy(entity))];
                // LockCookie is the token System.Threading.ReaderWriterLock issues on upgrade to a
                // writer and takes back on downgrade. Here it is handed back by ref to aka.ipb in
                // the inner finally.
                System.Threading.LockCookie cookie = BillingServices.e047b6c98d6046a68f66db4ade7bda02.iox(this);
                try
                {
                    innerHashtable.Remove(BillingServices.c41876e1669145d8b022fbb2ed1176f4.e76933248b244d89b994eb4b84edf4b4(BillingServices.f74d9e7290d44dc081aacd23ebb492de.gjy(entity)));
                    // When dvb is true, pcv is called after the entry has been removed, with the
                    // worker's stored b4cc35db26dc45ea97524846a62f3a4c value and the flags true,
                    // false.
                    if (thread.dvb)
                    {
                        BillingServices.cby.pcv(this, entity, thread.b4cc35db26dc45ea97524846a62f3a4c, true, false);
                    }
                }
                finally
                {
                    BillingServices.aka.ipb(this, ref cookie);
                }
            }
            finally
            {
                BillingServices.ff92aecda0324287b2360926cbeac4dd.af11dfd910fb4400b59a024806c6480a(this);
            }
            if (thread != null)
            {
                // Runs outside both lock sections on the worker already taken out of the table,
                // using the same shared value as ReleaseAll.
                BillingServices.e754336868854cbc9f3047c3be989f0a.pcs(thread, __ne5c1887f13233f615d206f4a.HolderServiceBase.__nc69b94a33a467359e2e21dd6);
            }
        }

        private void TryCreateMessagePackPoolThread(FOMS_MESSAGE_PACK entity, COMPANY_SETTINGS company, bool sendImmediately, bool refreshMessageQueue)
        {
            // Checks the key first, so a second call for the same pack keeps the existing worker
            // and ignores the new company and flags.
            if (!innerHashtable.ContainsKey(BillingServices.c41876e1669145d8b022fbb2ed1176f4.e76933248b244d89b994eb4b84edf4b4(BillingServices.f74d9e7290d44dc081aacd23ebb492de.gjy(entity))))
            {
                // The worker gets the fixed name FomsMessagePackPoolThread, the pack, the company
                // and refreshMessageQueue. sendImmediately goes to pcx before the worker is
                // stored, and pdd runs only after it is in the table.
                ao.jy thread = new ao.jy("FomsMessagePackPoolThread", entity, company, refreshMessageQueue);
                BillingServices.cbz.pcx(thread, sendImmediately);
                innerHashtable.Add(BillingServices.c41876e1669145d8b022fbb2ed1176f4.e76933248b244d89b994eb4b84edf4b4(BillingServices.f74d9e7290d44dc081aacd23ebb492de.gjy(entity)), thread);
                BillingServices.cca.pdd(thread);
            }
        }

        /// <summary>
        /// Eleven paths. The first gives each message's MessageType. For both FOMS_MESSAGE_TYPE_A
        /// and FOMS_MESSAGE_TYPE_ZP there is one path to POLICY_PACK StatusFOMS through
        /// PackedPolicyLink and one to TEMP_INSURED_POLICY Insured. One more reaches SCHET_ZAP
        /// Schet for ZP messages. The last three read the pack's own Uprmes, Uprak1 and Uprak2 file
        /// links.
        /// </summary>
        private static __nb44d0becb5c56872529412e7.ColumnSet GetPackColumns()
        {
            __nb44d0becb5c56872529412e7.ColumnSet columns = new __nb44d0becb5c56872529412e7.ColumnSet();
            BillingServices.PathAdder.gjm(columns, new GEst.Expression.Path(new __n52f5fdb874bb66eac355e7c1.PathSegment[]
                    {
                        FOMS_MESSAGE_PACK.sicFomsMessages,
                        FOMS_MESSAGE.sichMessageType
                    }));
            BillingServices.PathAdder.gjm(columns, new GEst.Expression.Path(new __n52f5fdb874bb66eac355e7c1.PathSegment[]
                    {
                        FOMS_MESSAGE_PACK.sicFomsMessages,
                        new __n5fbb5b4ad8fe225c4fea5dc5.EntityPathSegment("IXRARIX.FOMS_MESSAGE_TYPE_A"),
                        FOMS_MESSAGE_TYPE_A.sipPackedPolicyLink,
                        PACKED_POLICY_LINK.sipPolicyPack,
                        POLICY_PACK.sichStatusFOMS
                    }));
            BillingServices.PathAdder.gjm(columns, new GEst.Expression.Path(new __n52f5fdb874bb66eac355e7c1.PathSegment[]
                    {
                        FOMS_MESSAGE_PACK.sicFomsMessages,
                        new __n5fbb5b4ad8fe225c4fea5dc5.EntityPathSegment("IXRARIX.FOMS_MESSAGE_TYPE_ZP"),
                        FOMS_MESSAGE_TYPE_ZP.sipPackedPolicyLink,
                        PACKED_POLICY_LINK.sipPolicyPack,
                        POLICY_PACK.sichStatusFOMS
                    }));
            BillingServices.PathAdder.gjm(columns, new GEst.Expression.Path(new __n52f5fdb874bb66eac355e7c1.PathSegment[]
                    {
                        FOMS_MESSAGE_PACK.sicFomsMessages,
                        new __n5fbb5b4ad8fe225c4fea5dc5.EntityPathSegment("IXRARIX.FOMS_MESSAGE_TYPE_A"),
                        FOMS_MESSAGE_TYPE_A.sipTempInsuredPolicy,
                        TEMP_INSURED_POLICY.sipInsured
                    }));
            BillingServices.PathAdder.gjm(columns, new GEst.Expression.Path(new __n52f5fdb874bb66eac355e7c1.PathSegment[]
                    {
                        FOMS_MESSAGE_PACK.sicFomsMessages,
                        new __n5fbb5b4ad8fe225c4fea5dc5.EntityPathSegment("IXRARIX.FOMS_MESSAGE_TYPE_ZP"),
                        FOMS_MESSAGE_TYPE_ZP.sipTempInsuredPolicy,
                        TEMP_INSURED_POLICY.sipInsured
                    }));
            BillingServices.PathAdder.gjm(columns, new GEst.Expression.Path(new __n52f5fdb874bb66eac355e7c1.PathSegment[]
                    {
                        FOMS_MESSAGE_PACK.sicFomsMessages,
                        new __n5fbb5b4ad8fe225c4fea5dc5.EntityPathSegment("IXRARIX.FOMS_MESSAGE_TYPE_ZP"),
                        FOMS_MESSAGE_TYPE_ZP.sipSchetZap,
                        SCHET_ZAP.sipSchet
                    }));
            // The file-link references are cast to FieldReference so the single-reference Path
            // constructor is used instead of a segment array.
            BillingServices.PathAdder.gjm(columns, new GEst.Expression.Path((__nd9b4ff4e94a1d2d6f2145cf7.FieldReference)FOMS_MESSAGE_PACK.silMessagePackUprmesFile));
            BillingServices.PathAdder.gjm(columns, new GEst.Expression.Path((__nd9b4ff4e94a1d2d6f2145cf7.FieldReference)FOMS_MESSAGE_PACK.silMessagePackUprak1File));
            BillingServices.PathAdder.gjm(columns, new GEst.Expression.Path((__nd9b4ff4e94a1d2d6f2145cf7.FieldReference)FOMS_MESSAGE_PACK.silMessagePackUprak2File));
            return columns;
        }
    }
}
