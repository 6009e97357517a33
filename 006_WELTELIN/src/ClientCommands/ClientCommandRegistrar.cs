/*
 * Defines a module, built from a BootContext, whose identifier is the fixed string "WELTELIN".
 * Initialize passes the field __n1a1483f29f3500d5b6ced754 to one call. RegisterComponents then
 * passes that same field to three dc.rw calls, each with a key and a value taken from a type
 * handle.
 */
using WELTELIN.Client;

namespace ClientCommands
{
	public class ClientCommandRegistrar : ModuleBase
	{
		/// <summary>
		/// Hands the BootContext straight to ModuleBase; this class declares no fields of its own.
		/// </summary>
		public ClientCommandRegistrar(BootContext starter) : base(starter) {}

		[global::System.Runtime.CompilerServices.SpecialName]
		public override string GetIdentifier()
		{
			return "WELTELIN";
		}

		public override void Initialize()
		{
            a3d45834f5c04ef5866bb7ae322f11aa.db.ru(__n1a1483f29f3500d5b6ced754);
		}

		public override void RegisterComponents()
		{
			// The key for the RegistrationKey and HandlerService calls is a static member of that
			// type. The handler's key is instead built from this module and a name string.
			a3d45834f5c04ef5866bb7ae322f11aa.dc.rw(__n1a1483f29f3500d5b6ced754, RegistrationKey.dx
				, a3d45834f5c04ef5866bb7ae322f11aa.x.gj(typeof(RegistrationKey).TypeHandle));

			// register WELTELINClientCommandUIHandler
            a3d45834f5c04ef5866bb7ae322f11aa.dc.rw(__n1a1483f29f3500d5b6ced754, 
                                                   new NamedHandlerBinding(
                                                       a3d45834f5c04ef5866bb7ae322f11aa.eb7aae8682634b0d8915e897933b7e4d.ry(
                                                           this), 
                                                           "WELTELINClientCommandUIHandler")
                                                  , 
                                                  a3d45834f5c04ef5866bb7ae322f11aa.x.gj(typeof(WELTELINClientCommandUIHandler).TypeHandle));

            a3d45834f5c04ef5866bb7ae322f11aa.dc.rw(__n1a1483f29f3500d5b6ced754, HandlerService.dv, a3d45834f5c04ef5866bb7ae322f11aa.x.gj(typeof(HandlerService).TypeHandle));
		}

		/// <summary>
		/// All three hooks are empty, so this module does no work on stop, pause or resume.
		/// </summary>
		public override void OnStop()
		{
		}

		public override void OnPause()
		{
		}

		public override void OnResume()
		{
		}
	}
}
