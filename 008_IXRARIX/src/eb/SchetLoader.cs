/*
 * Keeps f371a0681c4c40238fd3afc8603f7b33 objects keyed by login string and registers the
 * SchetLoadCommand action with no entity type. LoadSchet passes the result of
 * c970ee5a3c9d4f49a143f19e855f6088.pet for a login to ccp.pew, inside the iop/ioq pair.
 * InitHolderInternal repeats pew for every stored object, and ReleaseEntries calls ior and then
 * e8da0daa12864087897d793260631df9 on each one.
 */
namespace eb
{
    public sealed partial class SchetLoader : __nde15977f2387e2a78361c152.CacheBase<string, object>
    {
        public SchetLoader()
        {
            BillingServices.cac.ovl(this, "");
            Instance = this;
        }

        public void LoadSchet(string Login)
        {
            BillingServices.ff92aecda0324287b2360926cbeac4dd.iop(this);
            try
            {
                // pet receives this holder and the login, and its result goes straight to pew. The
                // same pew call is applied to stored objects in InitHolderInternal.
                BillingServices.ccp.pew(BillingServices.c970ee5a3c9d4f49a143f19e855f6088.pet(this, Login));
            }
            finally
            {
                BillingServices.ff92aecda0324287b2360926cbeac4dd.ioq(this);
            }
        }

        protected override void InitHolderInternal(System.Collections.Generic.Dictionary<string, object> ObjPool)
        {
            base.InitHolderInternal(ObjPool);
            // After the base setup, every object already in the table goes through pew again, cast
            // to f371a0681c4c40238fd3afc8603f7b33.
            System.Collections.Generic.IEnumerator<object> enumerator = innerHashtable.Values.GetEnumerator();
            try
            {
                while (BillingServices.EnumeratorHelper.feh(enumerator))
                {
                    BillingServices.ccp.pew((a971da6419284250845624e8c75ca299.f371a0681c4c40238fd3afc8603f7b33)enumerator.Current);
                }
            }
            finally
            {
                if (enumerator != null) BillingServices.QueryDisposer.fej(enumerator);
            }
        }

        protected override void ReleaseEntries()
        {
            // ior comes before the loop here, whereas EmailQueueProcess calls it after its loop.
            // Each stored object is then passed to e8da0daa12864087897d793260631df9.
            BillingServices.ff92aecda0324287b2360926cbeac4dd.ior(this);
            System.Collections.Generic.IEnumerator<System.Object> enumerator = innerHashtable.Values.GetEnumerator();
            try
            {
                while (BillingServices.EnumeratorHelper.feh(enumerator))
                {
                    BillingServices.ccp.e8da0daa12864087897d793260631df9((a971da6419284250845624e8c75ca299.f371a0681c4c40238fd3afc8603f7b33)enumerator.Current);
                }
            }
            finally
            {
                if (enumerator != null) BillingServices.QueryDisposer.fej(enumerator);
            }
        }

        public override System.Collections.Generic.List<__na28111a40f7f5b6363b86a16.ActionDescriptor> GetProcessDefinitions()
        {
            System.Collections.Generic.List<__na28111a40f7f5b6363b86a16.ActionDescriptor> definitions = BillingServices.cad.ba22245a2d4149d8af0231d834ec4b82(this);
            // Registered with a null entity type, unlike the actions in the other holders, which
            // name an IXRARIX entity.
            definitions.Add(new __na28111a40f7f5b6363b86a16.ActionDescriptor("SchetLoadCommand", (string)null));
            return definitions;
        }

        private a971da6419284250845624e8c75ca299.f371a0681c4c40238fd3afc8603f7b33 CreateDownloadManager(string Login)
        {
            a971da6419284250845624e8c75ca299.f371a0681c4c40238fd3afc8603f7b33 manager = new a971da6419284250845624e8c75ca299.f371a0681c4c40238fd3afc8603f7b33(Login);
            // The object is stored under its login before being returned, so later
            // InitHolderInternal and ReleaseEntries runs include it.
            innerHashtable.Add(Login, (object)manager);
            return manager;
        }
    }
}
