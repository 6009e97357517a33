/*
 * Client module whose plugin name is WELTELIN; Initialize and the override method both pass the
 * same field to static helpers, and its start, stop and unload hooks do nothing.
 */
using h;
using o;

namespace WeltelinClient
{
    public class WeltelinClientModule : ClientModuleBase
    {
	    public WeltelinClientModule(ModuleStarter starter) : base(starter)
	    {

	    }

        public override string GetPluginName()
        {
            return "WELTELIN";
        }

        public override void Initialize()
        {
            h.dg.se(this.__n6012bb4eaaa448b513cd4d7b);
        }

        public override void __nabed11cbd02a7b682a4b5393()
        {
            // Three calls to h.dh.sg on that field, each pairing an object with a type handle:
            // g.n, WELTELINClientCommandUIHandler (built from this module and its name string),
            // then c.m.
            h.dh.sg(this.__n6012bb4eaaa448b513cd4d7b, g.n.ed, h.y.b57e73df166643baae450e429ae5e3be(typeof(g.n).TypeHandle));
			h.dh.sg(this.__n6012bb4eaaa448b513cd4d7b, new __nc59cb62b3daf985192c86464.__nfdfc2d0ed716aea9ae5b3833(h.a65191077ec3459d86b87760547b49f7.si(this), "WELTELINClientCommandUIHandler"), h.y.b57e73df166643baae450e429ae5e3be(typeof(WELTELIN.Client.WELTELINClientCommandUIHandler).TypeHandle));
			h.dh.sg(this.__n6012bb4eaaa448b513cd4d7b, c.m.eb, h.y.b57e73df166643baae450e429ae5e3be(typeof(c.m).TypeHandle));
		}

        public override void OnStart()
        {
        }

        public override void OnStop()
        {
        }

        public override void OnUnload()
        {
        }
    }
}
