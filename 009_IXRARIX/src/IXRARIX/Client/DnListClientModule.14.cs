/*
 * Client module whose message handler reacts to no message.
 */
using System.Windows.Forms;
using RaldaVia.Client;
using RaldaVia.Entities;
namespace IXRARIX.Client
{
  internal class DnListClientModule : ClientModuleBase, IMessageHandler
  {
    #region Члены IMessageHandler

    /// <summary>
    /// Any message, including null arguments, passes through unhandled.
    /// </summary>
    public void HandleMessage(IMessageProvider collection, BaseObject bo, string context, IMessageRequestType requestType)
    {
      // Клиентский модуль не имеет сервисной части!
    }

    #endregion
  }
}
