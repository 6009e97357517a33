/*
 * Keeps a Guid-keyed table of al.jo adapters built from EMAIL_QUEUE entities and answers two
 * process actions, IQPEmailStart and IQPEmailStop. ExecuteProcess turns the start action into a
 * cae.ovq call on the EMAIL_QUEUE argument and the stop action into a caf.ovs call on a Guid
 * derived from an INTEGRATION_QUEUE argument. RegisterEmail replaces the adapter stored under an
 * entity's key, calling c28537c99e814bcbb254d8c2bc719684 on each new adapter and ovv on each
 * discarded one. InitHolderInternal and ReleaseEntries apply those same two calls to every adapter
 * in the table.
 */
using IXRARIX.Entities;

namespace App.EmailQueueing
{
    public partial class EmailQueueProcess : __nde15977f2387e2a78361c152.CacheBase<System.Guid, object>
    {
        /// <summary>
        /// Publishes this object through Instance right after the cac.ovl call, so Instance holds
        /// the most recently constructed holder.
        /// </summary>
        public EmailQueueProcess()
        {
            BillingServices.cac.ovl(this, "");
            Instance = this;
        }

        public override System.Collections.Generic.List<__na28111a40f7f5b6363b86a16.ActionDescriptor> GetProcessDefinitions()
        {
            // Extends the base list. Both actions bind to IXRARIX.INTEGRATION_QUEUE, so
            // ExecuteProcess tells them apart only by action name.
            System.Collections.Generic.List<__na28111a40f7f5b6363b86a16.ActionDescriptor> definitions = BillingServices.cad.ba22245a2d4149d8af0231d834ec4b82(this);
            definitions.Add(new __na28111a40f7f5b6363b86a16.ActionDescriptor("IQPEmailStart", "IXRARIX.INTEGRATION_QUEUE"));
            definitions.Add(new __na28111a40f7f5b6363b86a16.ActionDescriptor("IQPEmailStop", "IXRARIX.INTEGRATION_QUEUE"));
            return definitions;
        }

        public override void ExecuteProcess(RaldaVia.Common.Process ToDo, RaldaVia.Common.ProcessOutput Result)
        {
            try
            {
                // The action name is compared against each registered name. An action that matches
                // neither still reaches jqb(..., true), so it is reported as a success with no
                // work done.
                string action = BillingServices.ProcessInfo2.jfx(ToDo);
                if (BillingServices.StringUtil.fec(action, "IQPEmailStart"))
                {
                    // The argument is cast directly to EMAIL_QUEUE. An argument of any other type
                    // throws InvalidCastException, and the catch block handles it.
                    BillingServices.cae.ovq(this, (EMAIL_QUEUE)BillingServices.ProcessArguments.dbdace881bf74552ab545b74e0216cdf(ToDo));
                }
                else if (BillingServices.StringUtil.fec(action, "IQPEmailStop"))
                {
                    // The stop key comes from the same chain RegisterEmail uses for its keys:
                    // ajs.imv on the entity, then e76933248b244d89b994eb4b84edf4b4 to get a Guid.
                    BillingServices.caf.ovs(this, BillingServices.c41876e1669145d8b022fbb2ed1176f4.e76933248b244d89b994eb4b84edf4b4(BillingServices.ajs.imv((INTEGRATION_QUEUE)BillingServices.ProcessArguments.dbdace881bf74552ab545b74e0216cdf(ToDo))));
                }
                BillingServices.f1be6f5da7d24a40b31a4c9f4a6e1f57.jqb(Result, ToDo, true);
            }
            catch (System.Exception e)
            {
                // The exception is not rethrown. The result is marked false, and the text produced
                // by sy.far is stored under the key error.
                BillingServices.f1be6f5da7d24a40b31a4c9f4a6e1f57.jqb(Result, ToDo, false);
                BillingServices.f1be6f5da7d24a40b31a4c9f4a6e1f57.jqb(Result, "error", BillingServices.sy.far(e));
            }
        }

        public void RegisterEmail(EMAIL_QUEUE entity)
        {
            // iop and ioq wrap the body in try/finally, so ioq runs even if a call inside throws.
            // ReleaseEntry uses the same pairing.
            BillingServices.ff92aecda0324287b2360926cbeac4dd.iop(this);
            try
            {
                // If the table is null, the method returns without registering anything.
                if (innerHashtable != null)
                {
                    object existing;
                    // Example: registering the same entity twice finds the first adapter here,
                    // passes it to ovv, removes it, and then stores a fresh adapter. Each key
                    // therefore holds at most one adapter.
                    if (innerHashtable.TryGetValue(BillingServices.c41876e1669145d8b022fbb2ed1176f4.e76933248b244d89b994eb4b84edf4b4(BillingServices.ajs.imv(entity)), out existing))
                    {
                        BillingServices.dcbec1ace35d4d199031adeb44365f20.ovv((al.jo)existing);
                        innerHashtable.Remove(BillingServices.c41876e1669145d8b022fbb2ed1176f4.e76933248b244d89b994eb4b84edf4b4(BillingServices.ajs.imv(entity)));
                    }
                    // The new adapter is added to the table before
                    // c28537c99e814bcbb254d8c2bc719684 is called on it.
                    al.jo adapter = new al.jo(entity);
                    innerHashtable.Add(BillingServices.c41876e1669145d8b022fbb2ed1176f4.e76933248b244d89b994eb4b84edf4b4(BillingServices.ajs.imv(entity)), adapter);
                    BillingServices.dcbec1ace35d4d199031adeb44365f20.c28537c99e814bcbb254d8c2bc719684(adapter);
                }
            }
            finally
            {
                BillingServices.ff92aecda0324287b2360926cbeac4dd.ioq(this);
            }
        }

        /// <summary>
        /// Calls ovv on the adapter stored under id but leaves the entry in the table. An unknown
        /// id or a null table does nothing.
        /// </summary>
        public void ReleaseEntry(System.Guid id)
        {
            BillingServices.ff92aecda0324287b2360926cbeac4dd.iop(this);
            try
            {
                object adapter;
                if (innerHashtable != null && innerHashtable.TryGetValue(id, out adapter))
                {
                    BillingServices.dcbec1ace35d4d199031adeb44365f20.ovv((al.jo)adapter);
                }
            }
            finally
            {
                BillingServices.ff92aecda0324287b2360926cbeac4dd.ioq(this);
            }
        }

        protected override void InitHolderInternal(System.Collections.Generic.Dictionary<string, object> ObjPool)
        {
            base.InitHolderInternal(ObjPool);
            // Runs after base.InitHolderInternal and then calls c28537c99e814bcbb254d8c2bc719684
            // on every adapter already in the table.
            System.Collections.Generic.IEnumerator<System.Object> enumerator = innerHashtable.Values.GetEnumerator();
            try
            {
                while (BillingServices.EnumeratorHelper.feh(enumerator))
                {
                    BillingServices.dcbec1ace35d4d199031adeb44365f20.c28537c99e814bcbb254d8c2bc719684((al.jo)enumerator.Current);
                }
            }
            finally
            {
                if (enumerator != null) BillingServices.QueryDisposer.fej(enumerator);
            }
        }

        protected override void ReleaseEntries()
        {
            // Calls ovv on every adapter, then calls ior(this) once after the loop. The table
            // itself is not cleared here.
            System.Collections.Generic.IEnumerator<System.Object> enumerator = innerHashtable.Values.GetEnumerator();
            try
            {
                while (BillingServices.EnumeratorHelper.feh(enumerator))
                {
                    BillingServices.dcbec1ace35d4d199031adeb44365f20.ovv((al.jo)enumerator.Current);
                }
            }
            finally
            {
                if (enumerator != null) BillingServices.QueryDisposer.fej(enumerator);
            }
            BillingServices.ff92aecda0324287b2360926cbeac4dd.ior(this);
        }
    }
}
