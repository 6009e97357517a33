using IES.FOMSPolicyPackets.Client.FomsMessageTypeZP;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using WELTELIN.Client;
using GEst.Client.ClientModules;
using GEst.UI.Common;
using RaldaVia.Common;
using RaldaVia.Client;
using RaldaVia.Expressions;
using DataTable = System.Data.DataTable;


namespace IXRARIX.Client
{
	/// <summary>
	/// Класс клиентского модуля
	/// </summary>
	public class FOMSPolicyPacketsClientModule : ClientModuleBase, IContextCommandProvider
	{
		public override void InitializeModule(RaldaVia.Commands.Commands commands, Hashtable features)
		{
			// Every command added below goes under this menu group, in the order it is added.
			RaldaVia.Commands.Commands ExportCommands = commands.RequareGroup("Журналы/Обмен с ЕРП");

			Command cmd = new Command { Name = "ZA7-Заявка в Госзнак на выдачу полиса" };
			cmd.MainTable = "IES.FOMS_MESSAGE";
			// The list shows only messages whose MessageType equals the given constant, so each
			// menu item shows one message kind; ZA7 uses 12.
			cmd.ObjectFilter = new EqualsFilter(new TableFilterTarget(), new ConstFilterTarget("IES.FOMS_MESSAGE", "MessageType", 12));
			cmd.ContextType = NotCreateNewContext;
			cmd.ControlType = typeof(FomsMessageTypeZPForm);
			ExportCommands.Add(UIService.GetUIObject<GEst.UI.Common.IMenuItem>(cmd));

			cmd = new Command { Name = "A08-Изменение информации о застрахованном лице и страховке" };
			cmd.MainTable = "IES.FOMS_MESSAGE_TYPE_A";
			cmd.ObjectFilter = new EqualsFilter(new TableFilterTarget(), new ConstFilterTarget("IES.FOMS_MESSAGE", "MessageType", 0));
			cmd.ContextType = NotCreateNewContext;
			cmd.ControlType = typeof(FomsMessageTypeAForm);
			ExportCommands.Add(UIService.GetUIObject<GEst.UI.Common.IMenuItem>(cmd));

			cmd = new Command { Name = "A03-Сообщения о смерти застрахованного лица на другой территории страхования" };
			cmd.MainTable = "IES.INSURED_POLICY";
			cmd.ContextType = ALRITOAnalisationCtx;

			cmd = new Command { Name = "A13-Отмена сообщений о смерти застрахованного лица на другой территории страхования" };
			cmd.MainTable = "IES.INSURED_POLICY";
			cmd.ContextType = ALRITOAnalisationCtx;

			cmd = new Command { Name = "A24-Разрешение дубликатов застрахованного лица" };
			cmd.MainTable = "IES.INSURED_POLICY";
			cmd.ContextType = ALRITOAnalisationCtx;

			cmd = new Command { Name = "A37-Разрешение коллизии застрахованных лиц" };
			cmd.MainTable = "IES.INSURED_POLICY";
			cmd.ContextType = ALRITOAnalisationCtx;

			cmd = new Command { Name = "ZP1-Запросы страховой принадлежности ЗЛ" };
			cmd.MainTable = "IES.FOMS_MESSAGE_TYPE_ZP";
			cmd.ObjectFilter = new EqualsFilter(new TableFilterTarget(), new ConstFilterTarget("IES.FOMS_MESSAGE_TYPE_ZP", "MessageType", 5));
			cmd.ContextType = NotCreateNewContext;
			cmd.ControlType = typeof(FomsMessageTypeZPForm);
			ExportCommands.Add(UIService.GetUIObject<GEst.UI.Common.IMenuItem>(cmd));

			cmd = new Command { Name = "ZP2-Запросы списка лиц, восстанавливаемых на учёте" };
			cmd.MainTable = "IES.FOMS_MESSAGE_TYPE_ZP";
			cmd.ObjectFilter = new EqualsFilter(new TableFilterTarget(), new ConstFilterTarget("IES.FOMS_MESSAGE_TYPE_ZP", "MessageType", 6));
			// Unlike ZP1, ZP2 and ZP3 use the analysis context and set no ControlType.
			cmd.ContextType = ALRITOAnalisationCtx;
			ExportCommands.Add(UIService.GetUIObject<GEst.UI.Common.IMenuItem>(cmd));

			cmd = new Command { Name = "ZP3-Запросы списка лиц, снимаемых с учёта" };
			cmd.MainTable = "IES.FOMS_MESSAGE_TYPE_ZP";
			cmd.ObjectFilter = new EqualsFilter(new TableFilterTarget(), new ConstFilterTarget("IES.FOMS_MESSAGE_TYPE_ZP", "MessageType", 7));
			cmd.ContextType = ALRITOAnalisationCtx;
			ExportCommands.Add(UIService.GetUIObject<GEst.UI.Common.IMenuItem>(cmd));

			cmd = new Command { Name = "ZP4-Запросы списка лиц, умерших на другой территории" };
			cmd.MainTable = "IES.FOMS_MESSAGE_TYPE_ZP";
			cmd.ObjectFilter = new EqualsFilter(new TableFilterTarget(), new ConstFilterTarget("IES.FOMS_MESSAGE_TYPE_ZP", "MessageType", 8));
			cmd.ContextType = NotCreateNewContext;
			ExportCommands.Add(UIService.GetUIObject<GEst.UI.Common.IMenuItem>(cmd));

			cmd = new Command { Name = "ZP6-Запросы списка работающих застрахованных лиц" };
			cmd.MainTable = "IES.FOMS_MESSAGE_TYPE_ZP";
			cmd.ObjectFilter = new EqualsFilter(new TableFilterTarget(), new ConstFilterTarget("IES.FOMS_MESSAGE_TYPE_ZP", "MessageType", 10));
			cmd.ContextType = NotCreateNewContext;
			cmd.ControlType = typeof(FomsMessageTypeZPForm);
			ExportCommands.Add(UIService.GetUIObject<GEst.UI.Common.IMenuItem>(cmd));

			// No object filter is set here, so every row of the ZWI table is listed.
			cmd = new Command { Name = "ZWI-Информационные сообщения в ЦС с работающими застрахованными" };
			cmd.MainTable = "IES.FOMS_MESSAGE_TYPE_ZWI";
			cmd.ContextType = NotCreateNewContext;
			cmd.ControlType = typeof(FomsMessageTypeZPForm);
			ExportCommands.Add(UIService.GetUIObject<GEst.UI.Common.IMenuItem>(cmd));
		}

		/// <summary>
		/// Проверка загрузки данного модуля
		/// </summary>
		/// <returns>Загружен или нет</returns>
		public static bool IsLoaded()
		{
			// The module id must match the namespace and class name under which the module is
			// registered.
			return ClientModulesProcessor.IsModuleLoaded(new ClientModuleId("IES", "FOMSPolicyPacketsClientModule"));
		}

		public override List<ProcessKey> GetProcessKeys()
		{
			List<ProcessKey> commands = base.GetProcessKeys();
			// Registers COMMAND_OPEN_FORM for IES.FOMS_MESSAGE, so the request is routed to
			// ProcessCommand below.
			commands.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.FOMS_MESSAGE"));
			return commands;
		}

		/// <summary>
		/// Обработка команд
		/// </summary>
		/// <param name="process">Процесс, содержащий данные об объекте и пользовательском контексте</param>
		/// <param name="processOutput">Выходной процесс с результатом работы команды</param>
		public override void Prepare(Process process, ProcessOutput processOutput)
		{
			process.GetParameter("Context");
			
			BusinessObject list = null;
			if (process.Object is BusinessObject)
				list = (BusinessObject)process.Object;
			
			if (process.Name == "COMMAND_OPEN_FORM")
			{
				IForm frm = null;
				if (list != null)
				{
					var objType = list.GetPropertyValue("ObjectType").ToString();
					// Only these two object types get a form; any other business object falls
					// through with frm null.
					switch (objType)
					{
						case "IES.FOMS_MESSAGE_TYPE_ZP":
							// For a ZP message the analysis form opens on its ZCPER object rather
							// than on the message itself. The load path is reset to that single
							// reference and the object is refreshed before GetZCPER is read, so
							// the reference is loaded when it is checked.
							FomsMessageTypeZP baseZP = (FomsMessageTypeZP)list;
							((BusinessObject)baseZP).SetLoadOptions(new LoadOptions());
							((BusinessObject)baseZP).GetLoadOptions().AddPath(new TableFilterTarget(new FilterTarget[] { new StringIterator("IES.FOMS_MESSAGE_TYPE_ZP"), FomsMessageTypeZP.ZCPERTarget }));
							baseZP.FireChanged(false);
							if (baseZP != null && baseZP.GetZCPER() != null)
							{
								frm = new FomsPolicyAnalisationForm();
								// The form's data becomes the referenced object, replacing the
								// message, because frm.Data is set from list below.
								list = baseZP.GetZCPER();
							}
							break;
						case "IES.FOMS_MESSAGE_TYPE_A":
							// A-type messages follow the same steps as ZP, but the form is built
							// on the linked INSURED_POLICY instead.
							FomsMessageTypeA baseA = (FomsMessageTypeA)list;
							((BusinessObject)baseA).SetLoadOptions(new LoadOptions());
							((BusinessObject)baseA).GetLoadOptions().AddPath(new TableFilterTarget(new FilterTarget[] { new StringIterator("IES.FOMS_MESSAGE_TYPE_A"), FomsMessageTypeA.INSURED_POLICYTarget }));
							((BusinessObject)baseA).FireChanged(false);
							// With no linked policy, frm stays null and nothing opens, though the
							// command is still kept off the server.
							if (baseA.GetINSURED_POLICY() != null)
							{
								frm = new FomsPolicyAnalisationForm();
								list = baseA.GetINSURED_POLICY();
							}
							break;
					}
				}
				else if (process.Object is Command)
					frm = new ReestrListForm((Command)process.Object);

				if (frm != null)
				{
					frm.Data = list;
					process.Add(ViewControl.AddToRegion(frm, true));
				}
				// The command is always handled here on the client, whether or not a form was
				// opened.
				process.SendOnServer = false;
			}
		}

		public void DefineCommands(CommandCollection collection, BaseObject bo, string context, GEst.CommandsRequestType requestType)
		{
			// Both contexts given to the menu commands remove the create and module entries, so
			// those lists cannot start new messages.
			if (context == NotCreateNewContext || context == ALRITOAnalisationCtx)
			{
				collection.RemoveByName(BusinessObject.NEW);
				collection.RemoveByName(BusinessObject.MODULES);
			}
			// Editing is removed for ReestrList objects in every context, not only in the two
			// above.
			if (bo is StaffAccounting.Client.Reports.ReestrList)
			{
				collection.RemoveByName(ReestrList.COMMAND_EDIT);
			}
		}

		public static void resFunc(Process p, ProcessOutput po)
		{		
			// Only shows the confirmation; the process arguments are not read.
			MessageBox.Show("Пакеты в ЦС успешно отправлены", "Информация", MessageBoxButtons.OK, MessageBoxIcon.Information);
		}
	}
}
