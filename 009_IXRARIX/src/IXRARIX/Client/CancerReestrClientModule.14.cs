/*
 * Client module registered as a message handler that reacts to no message.
 */
using System.Windows.Forms;
using RaldaVia.Client;
using RaldaVia.Entities;
using RaldaVia.Presentation.Wpf.Entity;
using RaldaVia.WinForms.Controls;
namespace IXRARIX.Client
{
  internal class CancerReestrClientModule : ClientModuleBase, IMessageHandler
  {
    #region Члены IMessageHandler

    /// <summary>
    /// Empty body: any request type, object or context, null included, is ignored.
    /// </summary>
    public void HandleMessage(IMessageProvider collection, BaseObject bo, string context, IMessageRequestType requestType)
    {
      // Клиентский модуль не имеет сервисной части!
    }

    #endregion
  }
}
