using ef3ad085ddbc413cb19657c655907139;
using d7126becd4524afaa340b0a2ec98dc8b;
using __n41d930cdbc7bd3eb0c986dae;
using __n0fac62ba90152cee2db017c4;
using RaldaVia.Common;
using RaldaVia.Server;
using System.Collections.Generic;
using RaldaVia.Entities;
using RaldaVia.Expressions;

namespace App.Processing
{
    /// <summary>
    /// Load-process handler for the address registry; the host resolves it by the name
    /// "LoadWELTELINProcessHandler" bound in WeltelinModule.
    /// </summary>
    class LoadWELTELINProcessHandler : ProcessHandlerBase
    {
        public override List<VCEntityAttribute> AddTransientAttributes()
        {
            return AttributeHelper.BuildGenericAttributes(this);
        }
        public override void BeforeAnyStateExitParallel(ProcessEventKind StateValue, RaldaVia.Common.Process process, ProcessOutput po)
        {
            // The nonzero test adds nothing here, since Completed is matched exactly; only that
            // state reaches the body.
            if (StateValue != 0 && StateValue == ProcessEventKind.Completed)
            {
                var entity = process.pi as DeleteOnExitTarget;
            }
        }
    }
}
