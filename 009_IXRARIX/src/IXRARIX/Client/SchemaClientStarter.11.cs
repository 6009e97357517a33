using System.Windows.Forms;
using RaldaVia.Windows;
using RaldaVia.WinForms;
using RaldaVia.Windows.Client;
using RaldaVia.Windows.Executor;

using StaticRes = RaldaVia.Resources.Static.Resource;
using Res = RaldaVia.Resources;
using System.Net.Mail;

namespace IXRARIX.Client
{
	/// <summary>
	/// Первоначальные запуск административной части.<br/>
	/// </summary>
	public class SchemaClientStarter : StarterBase
	{

		/// <summary>
		/// Стартер для .Net-административных модулей.<br/>
		/// </summary>
		public override void CreateExecutor()
		{
		}



		/// <summary>
		/// Создание стартера для .Net-административных модулей.<br/>
		/// </summary>
		public override void CreateClientStarter()
		{
		}
	}
}
