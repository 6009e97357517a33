/*
 * Defines a client command whose name is the fixed string WELTELIN. On activation it passes one of
 * its own fields to a single call. When handlers are set up it makes three calls, each pairing
 * that same field with an object and the type handle of that object's type. Initialization,
 * shutdown and reset do nothing.
 */
using VC.LM.Framework;
using VC.LM.Framework.Client;
using VC.LM.Framework.Common;
using VC.LM.Framework.Entities;
using VC.LM.Framework.Expressions;
using VC.LM.Framework.Orm.Obtain;
using VC.LM.Framework.Orm.Query;
using VC.LM.Framework.Orm.Update;
using a4bd3ce8ab444aaf9f2275442b7283f3;
using f1b334252fd64a9da1b529f9c8ade895;
using WorkManagement.Entities;
using WorkManagement.Framework;

namespace WeltelinCommands
{
    public class WeltelinClientCommand : CommandBase
    {
        /// <summary>
        /// Hands the context straight to the base constructor and sets no state of its own.
        /// </summary>
        public WeltelinClientCommand(CommandContext starter)
            : base(starter)
        {
        }
         
        public override string GetCommandName()
        {
            return "WELTELIN";
        }

        public override void Activate()
        {
            i.db.c17c821498784d10a929396978853022(this.__n4dc6b6690a029680e3673a64);
        }

        public override void RegisterHandlers()
        {
            i.dc.ri(this.__n4dc6b6690a029680e3673a64, WeltelinCommandSource.fba3afe62f6f4848b21a2907b5728be2, i.y.gg(typeof(WeltelinCommandSource).TypeHandle));
            // Unlike the other two calls, which pass static members, this one builds a new object
            // from a value derived from this instance plus the handler name string.
            i.dc.ri(this.__n4dc6b6690a029680e3673a64, new __n2f30d86601a2da0d6a45a6cc.__n54bf1689d611872cadb82654(i.dd.d4f7b7be73c240a097bd9838f9b76d19(this), "WELTELINClientCommandUIHandler"), i.y.gg(typeof(WELTELIN.Client.WELTELINClientCommandUIHandler).TypeHandle));
            i.dc.ri(this.__n4dc6b6690a029680e3673a64, CommandRegistry.dx, i.y.gg(typeof(CommandRegistry).TypeHandle));
        }

        /// <summary>
        /// This and the two overrides below are empty and none calls the base, so these lifecycle
        /// hooks do nothing for this command.
        /// </summary>
        public override void OnInitialized()
        {
        }

        public override void OnShutdown()
        {
        }

        public override void OnReset()
        {
        }
    }
}
