/*
 * Client module that refreshes the master control's binding source after each commit.
 */
using RaldaVia.Client;
using RaldaVia.Entities;

namespace IXRARIX.Client
{
  internal class CrutchClientModule : ClientModuleBase, IMessageHandler
  {
    #region Члены IMessageHandler

    public void HandleMessage(IMessageProvider collection, BaseObject bo, string context, IMessageRequestType requestType)
    {
      // Skips null request types; after-commit subtypes also trigger the refresh.
      if ((requestType != null) && requestType.IsSubTypeOf(MessagesPresets.OnAfterCommit))
        ClientUtils.RefreshMasterControlBindingSource();
    }

    #endregion
  }
}
