using System.Collections;
using RaldaVia.Windows.Editors;
using RaldaVia.Windows.Executor;
using IXRARIX.Entities;
using r = RaldaVia.Resources;

namespace IXRARIX.Client
{
	/// <summary>
	/// Модуль для клиентской части административного интерфейса.<br/>
	/// </summary>
	/// <remarks>
	/// Клиентский интерфейс реализует doShowWindow(), doCreateWindow() или doExecuteCommand() согласно интерфейсу
	/// IWinClientModule.<br/>
	/// </remarks>
	internal class VCRSClientModule : RaldaVia.Client.ClientModuleBase, RaldaVia.Windows.Executor.IWinClientModule
	{
		/// <summary>
		/// Инициализация модуля.<br/>
		/// </summary>
		public override void InitializeModule(CommandCollection commands, Hashtable features)
		{
		}
	} //IES.Client.VCRSClientModule
}
