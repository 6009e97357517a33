/*
 * Client module that refreshes the master and cause binding sources when data is refreshed by
 * button or at start.
 */
using RaldaVia.Client;
using RaldaVia.Entities;
namespace IXRARIX.Client
{
  internal class SurveyClientModule : ClientModuleBase, IMessageHandler
  {
    #region IMessageHandler Members

    public void HandleMessage(IMessageProvider collection, BaseObject bo, string context, IMessageRequestType requestType)
    {
      // Only the Button and Start refresh reasons match; any other refresh reason or message is
      // ignored.
      if (requestType.IsType(MessagesPresets.RefreshData, DataRefreshReason.Button.ToString()) || 
        requestType.IsType(MessagesPresets.RefreshData, DataRefreshReason.Start.ToString()))
      {
        ClientUtils.RefreshMasterControlBindingSource();
        ClientUtils.RefreshCauseControlBindingSource();
      }
    }

    #endregion
  }
}
