/*
 * Client module acting as a message handler that ignores every message.
 */
using RaldaVia.Client;
using RaldaVia.Entities;
namespace IXRARIX.Client
{
  internal class DispDirectClientModule : ClientModuleBase, IMessageHandler
  {
    #region Члены IMessageHandler

    /// <summary>
    /// Empty: all arguments, null included, are accepted unused.
    /// </summary>
    public void HandleMessage(IMessageProvider collection, BaseObject bo, string context, IMessageRequestType requestType)
    {
    }

    #endregion
  }
}
