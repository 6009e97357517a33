/*
 * Plugs a module into a host: the constructor passes the starter object to the base class, and the
 * module reports the command name WELTELIN. Register and RegisterTypes both pass the same
 * inherited or static value as their first argument. RegisterTypes pairs three keys with concrete
 * types, and the load, unload and suspend hooks are empty.
 */
using e4f1e14df31c474a95fc67ed6666d01e;
using e4f1e14df31c474a95fc67ed6666d01e.ad;
using m = i.m;
using i;
using c80e9647fb83441b9b0d5171f33fb867;
using a852669e7f3f4cb69196b870e927ebfd;
using cfd7ae30fb264f24a0c91510b63156ec;
using System.Windows.Forms;
using __nc2035286b286adbd1e3ffa87;
using e4f1e14df31c474a95fc67ed6666d01e.p168;
using f = e4f1e14df31c474a95fc67ed6666d01e.p168.f;
using __n2f30d86601a2da0d6a45a6cc;

namespace WELTELIN.Client
{
    public class CommandUIHandler : ModuleBase
    {
        public CommandUIHandler(__ned09cf7935939435d9499cec.dc4e35137b344adf939f574f30d13683 starter)
            : base(starter)
        { 
        }

        public override string GetCommandName()
        {
            // A fixed literal, so every instance reports the same name.
            return "WELTELIN";
        }

        public override void Register()
        {
            cy.rn(__n4dc6b6690a029680e3673a64);
        }

        public override void RegisterTypes()
        {
            // Each of the three calls uses the same first argument and pairs a key with the type
            // given last; here, and on the last call, the key is a static member of that same
            // type.
            ab635780aa2e43db87d19f4e8c4f8f12.f1071674b97f4850b45a26217e5031ef(__n4dc6b6690a029680e3673a64, n.fba3afe62f6f4848b21a2907b5728be2, typeof(n)); 
            // The handler's entry is built from this module and the name
            // "WELTELINClientCommandUIHandler", and is paired with its concrete type.
            ab635780aa2e43db87d19f4e8c4f8f12.f1071674b97f4850b45a26217e5031ef(__n4dc6b6690a029680e3673a64, new __n54bf1689d611872cadb82654(f8663884dda440fc922a449cf6d69471.rq(this), "WELTELINClientCommandUIHandler"), typeof(WELTELIN.Client.WELTELINClientCommandUIHandler));
            ab635780aa2e43db87d19f4e8c4f8f12.f1071674b97f4850b45a26217e5031ef(__n4dc6b6690a029680e3673a64, m.dx, typeof(m));
        }

        /// <summary>
        /// These overrides do not call the base class, so loading, unloading and suspending run no
        /// code here.
        /// </summary>
        public override void OnLoad()
        {
            
        }

        public override void OnUnload()
        {
            
        }

        public override void OnSuspend()
        {
            
        }
    }
}
