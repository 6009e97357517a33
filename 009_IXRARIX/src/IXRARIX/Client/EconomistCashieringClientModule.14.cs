/*
 * Client module whose initialization ignores its commands and features.
 */
using System.Collections;
using RaldaVia.Client;
using RaldaVia.Entities;
using RaldaVia.WinForms.Controls;
namespace IXRARIX.Client
{
  internal class EconomistCashieringClientModule : ClientModuleBase, IMessageHandler
  {
    /// <summary>
    /// Skips the base implementation; nothing runs here.
    /// </summary>
    public override void InitializeModule(IMessageProvider commands, Hashtable features)
    {
    }
  }
}
