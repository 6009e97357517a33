using System.Windows.Forms;
using RaldaVia.Windows.Editors;
using RaldaVia.Windows.Commands;
using RaldaVia.Windows.Executor;

using o = RaldaVia.Objects;
using bo = RaldaVia.Admin.Objects;
using Entities = RaldaVia.Admin.Entities;
using AdminClient = RaldaVia.Admin.WinClient;
using c1 = RaldaVia.Windows.Complex;
using f1 = RaldaVia.Admin.Executor;
using da = RaldaVia.DataAccess;
using dl = RaldaVia.Domain;
using r = RaldaVia.Resources;
using StaticRes = RaldaVia.Resources.Static.Resource;
using RaldaVia.Windows.Complex;
using System.Security.Principal;

namespace IXRARIX.Client
{
	/// <summary>
	/// Модуль для клиентской части административного интерфейса.<br/>
	/// </summary>
	/// <remarks>
	/// Клиентский интерфейс реализует doShowWindow(), doCreateWindow() или doExecuteCommand() согласно интерфейсу
	/// IWinClientModule.<br/>
	/// </remarks>
	internal class CrutchClientModule : RaldaVia.Client.ClientModuleBase, RaldaVia.Windows.Executor.IWinClientModule
	{
		/// <summary>
		/// The body is empty, so a show request routed to this module returns at once without
		/// opening a window, reading the business object or changing the command collection. No
		/// argument is checked, so null values or an unknown request type pass without error.
		/// </summary>
		public void doShowWindow(CommandCollection collection, o.BusinessObject bo, string context, RequestType requestType)
		{
		}
	} //IES.Client.CrutchClientModule
}
