/*
 * Runs a FrzlMessages.FrzlMessagePool and answers one process action, FRZL_Send_Process, for
 * IXRARIX.FRZL_MESSAGE_PACK entities. InitHolderInternal builds and starts the pool, and
 * ShutdownPool waits for it to go idle, stops it only if that wait fails, and drops the reference.
 * ExecuteProcess loads the pack, runs several helper calls on it, then walks its messages and
 * passes each one, converted through EntityConverter, to ccl.pei. Any other action goes to a
 * shared cal handler. The holder declares a dependency on CompanySettingsHolder.
 */
using IXRARIX.Entities;

namespace a08de6d9c38d489ea8be4cbb5cd78884
{
    internal partial class FrzlMessagePackSender : __ne5c1887f13233f615d206f4a.HolderServiceBase
    {
        public FrzlMessagePackSender()
        {
            // Sets Instance to this object. The static constructor below calls this constructor
            // and then assigns the same object to Instance again.
            BillingServices.cac.ovl(this, "");
            Instance = this;
        }

        protected override void InitHolderInternal(System.Collections.Generic.Dictionary<string, object> ObjPool)
        {
            // poolSize comes from a call given the name InitPoolSize and the value 10. It becomes
            // the first argument of the pool constructor.
            int poolSize = BillingServices.d69db6254e6f4b2dbd1ce5b7a58823a3.cf982ab99cc747149a63da3296976d9e(this, "InitPoolSize", 10);
            pool = new FrzlMessages.FrzlMessagePool(poolSize, null);
            // The pool is started before cag.ovy receives ObjPool, so it is already running when
            // that call is made.
            pool.Start();
            BillingServices.cag.ovy(this, ObjPool);
        }

        protected override void ShutdownPool()
        {
            // ior is called before the pool is touched. If WaitForIdle returns true within the
            // span built by aix.ijs(30d), the pool is never stopped. Only a false return leads to
            // Stop.
            BillingServices.ff92aecda0324287b2360926cbeac4dd.ior(this);
            if (pool != null && !pool.WaitForIdle(BillingServices.aix.ijs(30d)))
            {
                pool.Stop();
            }
            // Cleared in every case, including when pool was already null. After this,
            // SendMessagePackFRZL finds null and enqueues nothing.
            pool = null;
        }

        public override System.Collections.Generic.IList<__nb63f6acebfe3340eccbb74f6.ProcessDependency> GetDependencies()
        {
            // Appends the IXRARIX CompanySettingsHolder dependency to whatever the base helper
            // returns.
            System.Collections.Generic.IList<__nb63f6acebfe3340eccbb74f6.ProcessDependency> dependencies = BillingServices.ccj.pee(this);
            dependencies.Add(new __nb63f6acebfe3340eccbb74f6.ProcessDependency("IXRARIX", "CompanySettingsHolder"));
            return dependencies;
        }

        public override System.Collections.Generic.List<__na28111a40f7f5b6363b86a16.ActionDescriptor> GetProcessDefinitions()
        {
            System.Collections.Generic.List<__na28111a40f7f5b6363b86a16.ActionDescriptor> definitions = BillingServices.cad.ba22245a2d4149d8af0231d834ec4b82(this);
            // The only action this holder registers, bound to IXRARIX.FRZL_MESSAGE_PACK.
            definitions.Add(new __na28111a40f7f5b6363b86a16.ActionDescriptor("FRZL_Send_Process", "IXRARIX.FRZL_MESSAGE_PACK"));
            return definitions;
        }

        public override void ExecuteProcess(RaldaVia.Common.Process ToDo, RaldaVia.Common.ProcessOutput Result)
        {
            if (BillingServices.StringUtil.fec(BillingServices.ProcessInfo2.jfx(ToDo), "FRZL_Send_Process"))
            {
                // sw.fam(true) is paired with sw.fam(false) in the finally block, so the flag is
                // reset even after an exception.
                BillingServices.sw.fam(true);
                System.Guid packId = System.Guid.Empty;
                try
                {
                    // The as cast turns an argument of any other type into null, and the branch
                    // then ends silently. This branch never writes to Result on any path.
                    FRZL_MESSAGE_PACK entity = BillingServices.ProcessArguments.dbdace881bf74552ab545b74e0216cdf(ToDo) as FRZL_MESSAGE_PACK;
                    if (entity != null)
                    {
                        // The Clock call runs first. The pack is then passed to
                        // fd5d9c47788641c2a6422d8deaa1c193 together with a new, empty ColumnSet.
                        BillingServices.Clock.b83997f70a004af8a094fe7ebb768d79();
                        BillingServices.c5e75a4a16784bbe95458a365af7c001.fd5d9c47788641c2a6422d8deaa1c193(entity, new __nb44d0becb5c56872529412e7.ColumnSet());
                        // izl receives the sicFrzlMessages reference taken from the pack through
                        // ani and avz, along with cck.peg(this). The same peg(this) value is later
                        // given to EntityConverter for each message.
                        BillingServices.e00ac816d8e34fb0ac99552d5eb048c1.izl(BillingServices.avz.b0392c6675744656b5d81c74037148fa(BillingServices.ani.d920db94f78142ca8a1ec7f07f74135e(entity), FRZL_MESSAGE_PACK.sicFrzlMessages), BillingServices.cck.peg(this));
                        BillingServices.cb866936bce14c69b69eb286e6c97785.ivy(entity);
                        // Messages come from may(entity), wrapped by aco.gwf. The finally block
                        // disposes the enumerator through QueryDisposer even if a message fails
                        // partway.
                        System.Collections.Generic.IEnumerator<e7b510d6781a47119c9fdc21411677c6.CalcContext> messages = BillingServices.aco.gwf(BillingServices.fcadea4813d84aa3918d71661036e283.may(entity));
                        try
                        {
                            while (BillingServices.EnumeratorHelper.feh(messages))
                            {
                                // Each CalcContext is cast through object to FRZL_MESSAGE. An item
                                // of another type throws, ends the loop in the outer catch, and
                                // leaves the remaining messages unprocessed.
                                FRZL_MESSAGE entity2 = (FRZL_MESSAGE)(object)messages.Current;
                                // Conversion uses peg(this) and a null ImportContext. The
                                // converted message, not the original entity2, is what ccl.pei
                                // receives.
                                BillingServices.ccl.pei(this, __n35890fe18d12dffe2e449916.EntityConverter.d523d14b8e6b4f3598dd2c450572a458<FRZL_MESSAGE>(entity2, BillingServices.cck.peg(this), (f5a846c1c97a42cf98f3c1f9c8e77f8f.ImportContext)null));
                            }
                        }
                        finally
                        {
                            if (messages != null) BillingServices.QueryDisposer.fej(messages);
                        }
                    }
                }
                catch (System.Exception e)
                {
                    // The error is logged under category FRZL at Error level and swallowed. The
                    // caller sees no exception and no failure in Result.
                    BillingServices.wh.dc5b80bc3ce54a51b1e4bfe9d138a557(BillingServices.wm.frp("Ошибка отправки пакета {0}: {1}", packId, BillingServices.CodeFormatter.a77253887aac4984956ac050b4546214(e)), "FRZL", RaldaVia.Common.Logging.LogLevel.Error);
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

        /// <summary>
        /// Builds 17 paths. Each starts at the IXRARIX.FRZL_MESSAGE_ZP entity segment, follows
        /// SchetZap into SCHET_ZAP, and ends at one of its fields.
        /// </summary>
        private __nb44d0becb5c56872529412e7.ColumnSet GetMessageColumns()
        {
            __nb44d0becb5c56872529412e7.ColumnSet columns = new __nb44d0becb5c56872529412e7.ColumnSet();
            BillingServices.PathAdder.gjm(columns, new GEst.Expression.Path(new __n52f5fdb874bb66eac355e7c1.PathSegment[]
                    {
                        new __n5fbb5b4ad8fe225c4fea5dc5.EntityPathSegment("IXRARIX.FRZL_MESSAGE_ZP"),
                        FRZL_MESSAGE_ZP.sipSchetZap,
                        SCHET_ZAP.siaFAM
                    }));
            BillingServices.PathAdder.gjm(columns, new GEst.Expression.Path(new __n52f5fdb874bb66eac355e7c1.PathSegment[]
                    {
                        new __n5fbb5b4ad8fe225c4fea5dc5.EntityPathSegment("IXRARIX.FRZL_MESSAGE_ZP"),
                        FRZL_MESSAGE_ZP.sipSchetZap,
                        SCHET_ZAP.siaIM
                    }));
            BillingServices.PathAdder.gjm(columns, new GEst.Expression.Path(new __n52f5fdb874bb66eac355e7c1.PathSegment[]
                    {
                        new __n5fbb5b4ad8fe225c4fea5dc5.EntityPathSegment("IXRARIX.FRZL_MESSAGE_ZP"),
                        FRZL_MESSAGE_ZP.sipSchetZap,
                        SCHET_ZAP.siaOT
                    }));
            BillingServices.PathAdder.gjm(columns, new GEst.Expression.Path(new __n52f5fdb874bb66eac355e7c1.PathSegment[]
                    {
                        new __n5fbb5b4ad8fe225c4fea5dc5.EntityPathSegment("IXRARIX.FRZL_MESSAGE_ZP"),
                        FRZL_MESSAGE_ZP.sipSchetZap,
                        SCHET_ZAP.siaDR
                    }));
            BillingServices.PathAdder.gjm(columns, new GEst.Expression.Path(new __n52f5fdb874bb66eac355e7c1.PathSegment[]
                    {
                        new __n5fbb5b4ad8fe225c4fea5dc5.EntityPathSegment("IXRARIX.FRZL_MESSAGE_ZP"),
                        FRZL_MESSAGE_ZP.sipSchetZap,
                        SCHET_ZAP.siaSPOLIS
                    }));
            BillingServices.PathAdder.gjm(columns, new GEst.Expression.Path(new __n52f5fdb874bb66eac355e7c1.PathSegment[]
                    {
                        new __n5fbb5b4ad8fe225c4fea5dc5.EntityPathSegment("IXRARIX.FRZL_MESSAGE_ZP"),
                        FRZL_MESSAGE_ZP.sipSchetZap,
                        SCHET_ZAP.siaNPOLIS
                    }));
            BillingServices.PathAdder.gjm(columns, new GEst.Expression.Path(new __n52f5fdb874bb66eac355e7c1.PathSegment[]
                    {
                        new __n5fbb5b4ad8fe225c4fea5dc5.EntityPathSegment("IXRARIX.FRZL_MESSAGE_ZP"),
                        FRZL_MESSAGE_ZP.sipSchetZap,
                        SCHET_ZAP.siaSNILS
                    }));
            BillingServices.PathAdder.gjm(columns, new GEst.Expression.Path(new __n52f5fdb874bb66eac355e7c1.PathSegment[]
                    {
                        new __n5fbb5b4ad8fe225c4fea5dc5.EntityPathSegment("IXRARIX.FRZL_MESSAGE_ZP"),
                        FRZL_MESSAGE_ZP.sipSchetZap,
                        SCHET_ZAP.siaENP
                    }));
            // The only four-segment path here: it crosses VPOLIS into F008_OMS_TYPE before
            // reaching IDDOC.
            BillingServices.PathAdder.gjm(columns, new GEst.Expression.Path(new __n52f5fdb874bb66eac355e7c1.PathSegment[]
                    {
                        new __n5fbb5b4ad8fe225c4fea5dc5.EntityPathSegment("IXRARIX.FRZL_MESSAGE_ZP"),
                        FRZL_MESSAGE_ZP.sipSchetZap,
                        SCHET_ZAP.sipVPOLIS,
                        F008_OMS_TYPE.siaIDDOC
                    }));
            // The *_P fields are listed after the base FAM/IM/OT/DR group, in the same order.
            BillingServices.PathAdder.gjm(columns, new GEst.Expression.Path(new __n52f5fdb874bb66eac355e7c1.PathSegment[]
                    {
                        new __n5fbb5b4ad8fe225c4fea5dc5.EntityPathSegment("IXRARIX.FRZL_MESSAGE_ZP"),
                        FRZL_MESSAGE_ZP.sipSchetZap,
                        SCHET_ZAP.siaFAM_P
                    }));
            BillingServices.PathAdder.gjm(columns, new GEst.Expression.Path(new __n52f5fdb874bb66eac355e7c1.PathSegment[]
                    {
                        new __n5fbb5b4ad8fe225c4fea5dc5.EntityPathSegment("IXRARIX.FRZL_MESSAGE_ZP"),
                        FRZL_MESSAGE_ZP.sipSchetZap,
                        SCHET_ZAP.siaIM_P
                    }));
            BillingServices.PathAdder.gjm(columns, new GEst.Expression.Path(new __n52f5fdb874bb66eac355e7c1.PathSegment[]
                    {
                        new __n5fbb5b4ad8fe225c4fea5dc5.EntityPathSegment("IXRARIX.FRZL_MESSAGE_ZP"),
                        FRZL_MESSAGE_ZP.sipSchetZap,
                        SCHET_ZAP.siaOT_P
                    }));
            BillingServices.PathAdder.gjm(columns, new GEst.Expression.Path(new __n52f5fdb874bb66eac355e7c1.PathSegment[]
                    {
                        new __n5fbb5b4ad8fe225c4fea5dc5.EntityPathSegment("IXRARIX.FRZL_MESSAGE_ZP"),
                        FRZL_MESSAGE_ZP.sipSchetZap,
                        SCHET_ZAP.siaDR_P
                    }));
            BillingServices.PathAdder.gjm(columns, new GEst.Expression.Path(new __n52f5fdb874bb66eac355e7c1.PathSegment[]
                    {
                        new __n5fbb5b4ad8fe225c4fea5dc5.EntityPathSegment("IXRARIX.FRZL_MESSAGE_ZP"),
                        FRZL_MESSAGE_ZP.sipSchetZap,
                        SCHET_ZAP.sipDOCTYPE
                    }));
            BillingServices.PathAdder.gjm(columns, new GEst.Expression.Path(new __n52f5fdb874bb66eac355e7c1.PathSegment[]
                    {
                        new __n5fbb5b4ad8fe225c4fea5dc5.EntityPathSegment("IXRARIX.FRZL_MESSAGE_ZP"),
                        FRZL_MESSAGE_ZP.sipSchetZap,
                        SCHET_ZAP.siaDOCSER
                    }));
            BillingServices.PathAdder.gjm(columns, new GEst.Expression.Path(new __n52f5fdb874bb66eac355e7c1.PathSegment[]
                    {
                        new __n5fbb5b4ad8fe225c4fea5dc5.EntityPathSegment("IXRARIX.FRZL_MESSAGE_ZP"),
                        FRZL_MESSAGE_ZP.sipSchetZap,
                        SCHET_ZAP.siaDOCNUM
                    }));
            BillingServices.PathAdder.gjm(columns, new GEst.Expression.Path(new __n52f5fdb874bb66eac355e7c1.PathSegment[]
                    {
                        new __n5fbb5b4ad8fe225c4fea5dc5.EntityPathSegment("IXRARIX.FRZL_MESSAGE_ZP"),
                        FRZL_MESSAGE_ZP.sipSchetZap,
                        SCHET_ZAP.siaNOVOR
                    }));
            return columns;
        }

        private void SendMessagePackFRZL(FRZL_MESSAGE entity)
        {
            // The null-conditional call makes this a no-op whenever the pool is absent, whether
            // before InitHolderInternal has run or after ShutdownPool. The second argument is
            // always 0.
            pool?.Enqueue(entity, 0);
        }

        static FrzlMessagePackSender()
        {
            // Runs once, before the type is first used. The instance constructor has already set
            // Instance to the new object, so this assignment stores that same object.
            Instance = new FrzlMessagePackSender();
        }
    }
}
