/*
 * Client module that refreshes the master control's binding source when a form initialises.
 */
using RaldaVia.Client;
using RaldaVia.Entities;
namespace IXRARIX.Client
{
  internal class ControlRegistrationClientModule : ClientModuleBase, IMessageHandler
  {
    #region Члены IMessageHandler

    public void HandleMessage(IMessageProvider collection, BaseObject bo, string context, IMessageRequestType requestType)
    {
      // Matches form init and any subtype of it; all other messages are ignored.
      if (requestType.IsSubTypeOf(MessagesPresets.FormInit))
      {
        // Придется рефрешить, т.к. СКФ неочевидны
        ClientUtils.RefreshMasterControlBindingSource();
      }
    }

    #endregion
  }
}
