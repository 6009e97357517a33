/*
 * Adds a menu group of list commands for exchange message journals, each filtered by a message
 * type code. It also handles form opening on the client. GetProcessKeys subscribes the module to
 * COMMAND_OPEN_FORM for IES.FOMS_MESSAGE, and Prepare handles that command. For ZP and A messages
 * with a linked policy, Prepare shows an analysis form bound to that policy. For list commands it
 * shows a register list form. DefineCommands strips the new-object command in two named contexts.
 */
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
using IXRARIX.Entities;
using DataTable = System.Data.DataTable;


namespace IXRARIX.Client
{
	/// <summary>
	/// Класс клиентского модуля
	/// </summary>
	public class FOMSPolicyPacketsClientModule : ClientModuleBase, IContextCommandProvider
	{
		/// <summary>
		/// Context names checked by DefineCommands. In either one, the new-object command is
		/// removed.
		/// </summary>
		const string NotCreateNewContext = "NotCreateNewContext";
		const string ALRITOAnalisationCtx = "ALRITOAnalisationCtx";

		/// <summary>
		/// Builds the submenu under "Журналы/Обмен с ЕРП". Each OpenListCommand names an entity
		/// type, and its Condition keeps rows whose sichMessageType equals a constant. For example,
		/// ZA7 lists IES.FOMS_MESSAGE rows with type 12.
		/// </summary>
		public override void InitializeModule(RaldaVia.Commands.Commands commands, Hashtable features)
		{
			RaldaVia.Commands.Commands ExportCommands = commands.AddCommand("Журналы/Обмен с ЕРП");

			OpenListCommand cmd = new OpenListCommand("ZA7-Заявка в Госзнак на выдачу полиса", "IES.FOMS_MESSAGE");
			cmd.Condition = new GEst.Expression.Criterion(FOMS_MESSAGE.sichMessageType, new GEst.Expression.ConstOperand(12));
			ExportCommands.Add(cmd);

			cmd = new OpenListCommand("A08-Изменение информации о застрахованном лице и страховке", "IES.FOMS_MESSAGE_TYPE_A");
			cmd.Condition = new GEst.Expression.Criterion(FOMS_MESSAGE.sichMessageType, new GEst.Expression.ConstOperand(0));
			ExportCommands.Add(cmd);

			cmd = new OpenListCommand("A03-Сообщения о смерти застрахованного лица на другой территории страхования", "IES.INSURED_POLICY");

			cmd = new OpenListCommand("A13-Отмена сообщений о смерти застрахованного лица на другой территории страхования", "IES.INSURED_POLICY");

			cmd = new OpenListCommand("A24-Разрешение дубликатов застрахованного лица", "IES.INSURED_POLICY");

			cmd = new OpenListCommand("A37-Разрешение коллизии застрахованных лиц", "IES.INSURED_POLICY");

			// The ZP1, ZP2, ZP3, ZP4 and ZP6 commands share entity type IES.FOMS_MESSAGE_TYPE_ZP.
			// They differ only by code: 5, 6, 7, 8 and 10.
			cmd = new OpenListCommand("ZP1-Запросы страховой принадлежности ЗЛ", "IES.FOMS_MESSAGE_TYPE_ZP");
			cmd.Condition = new GEst.Expression.Criterion(FOMS_MESSAGE.sichMessageType, new GEst.Expression.ConstOperand(5));
			ExportCommands.Add(cmd);

			cmd = new OpenListCommand("ZP2-Запросы списка лиц, восстанавливаемых на учёте", "IES.FOMS_MESSAGE_TYPE_ZP");
			cmd.Condition = new GEst.Expression.Criterion(FOMS_MESSAGE.sichMessageType, new GEst.Expression.ConstOperand(6));
			ExportCommands.Add(cmd);

			cmd = new OpenListCommand("ZP3-Запросы списка лиц, снимаемых с учёта", "IES.FOMS_MESSAGE_TYPE_ZP");
			cmd.Condition = new GEst.Expression.Criterion(FOMS_MESSAGE.sichMessageType, new GEst.Expression.ConstOperand(7));
			ExportCommands.Add(cmd);

			cmd = new OpenListCommand("ZP4-Запросы списка лиц, умерших на другой территории", "IES.FOMS_MESSAGE_TYPE_ZP");
			cmd.Condition = new GEst.Expression.Criterion(FOMS_MESSAGE.sichMessageType, new GEst.Expression.ConstOperand(8));
			ExportCommands.Add(cmd);

			cmd = new OpenListCommand("ZP6-Запросы списка работающих застрахованных лиц", "IES.FOMS_MESSAGE_TYPE_ZP");
			cmd.Condition = new GEst.Expression.Criterion(FOMS_MESSAGE.sichMessageType, new GEst.Expression.ConstOperand(10));
			ExportCommands.Add(cmd);

			// No Condition is set on this command, so its list is not filtered by message type
			// here.
			cmd = new OpenListCommand("ZWI-Информационные сообщения в ЦС с работающими застрахованными", "IES.FOMS_MESSAGE_TYPE_ZWI");
			ExportCommands.Add(cmd);
		}

		/// <summary>
		/// Проверка загрузки данного модуля
		/// </summary>
		/// <returns>Загружен или нет</returns>
		public static bool IsLoaded()
		{
			// The module is identified by the "IES" namespace plus its class name.
			return ClientModulesProcessor.IsModuleLoaded(new ComponentKey("IES", "FOMSPolicyPacketsClientModule"));
		}

		public override List<ProcessKey> GetProcessKeys()
		{
			// Adding this key to the base keys lets Prepare receive COMMAND_OPEN_FORM requests for
			// IES.FOMS_MESSAGE.
			List<ProcessKey> commands = base.GetProcessKeys();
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
			
			// Stays null when the process carries something other than a business object, such as
			// an OpenListCommand.
			BaseObject list = null;
			if (process.Object is BaseObject)
				list = (BaseObject)process.Object;
			
			if (process.Name == "COMMAND_OPEN_FORM")
			{
				IForm frm = null;
				if (list != null)
				{
					var objType = list.DataName;
					// Only these two object types get the analysis form; any other business object
					// falls through with frm null.
					switch (objType)
					{
						case "IES.FOMS_MESSAGE_TYPE_ZP":
							FOMS_MESSAGE_TYPE_ZP baseZP = (FOMS_MESSAGE_TYPE_ZP)list;
							// The path is added to the fetch attributes before Fetch(true), so
							// TempInsuredPolicy is loaded together with the message.
							baseZP.FetchAttributes.Add(new GEst.Expression.Path(FOMS_MESSAGE_TYPE_ZP.sipTempInsuredPolicy));
							baseZP.Fetch(true);
							if (baseZP != null && baseZP.TempInsuredPolicy != null)
							{
								frm = new FomsPolicyAnalisationForm();
								// The form is bound to the linked policy rather than to the
								// message itself.
								list = baseZP.TempInsuredPolicy;
							}
							break;
						case "IES.FOMS_MESSAGE_TYPE_A":
							FOMS_MESSAGE_TYPE_A baseA = (FOMS_MESSAGE_TYPE_A)list;
							// Same pattern as the ZP case, but the InsuredPolicy reference is
							// loaded instead.
							baseA.FetchAttributes.Add(new GEst.Expression.Path(FOMS_MESSAGE_TYPE_A.sipInsuredPolicy));
							baseA.Fetch(true);
							// With no linked policy, frm stays null and the message's own form
							// opens.
							if (baseA.InsuredPolicy != null)
							{
								frm = new FomsPolicyAnalisationForm();
								list = baseA.InsuredPolicy;
							}
							break;
					}
				}
				else if (process.Object is OpenListCommand)
					frm = new ReestrListForm((OpenListCommand)process.Object);

				// With the analysis form the command is handled here on the client; without it
				// (another message type, or no linked policy) the object's own form opens.
				if (frm != null)
				{
					frm.Data = list;
					// Opens the chosen form through a nested process. Clearing SendOnServer keeps
					// the original command on the client.
					process.Add(new Process("COMMAND_OPEN_FORM", frm));
					process.SendOnServer = false;
				}
			}
		}

		public void DefineCommands(CommandCollection collection, BaseObject bo, string context, GEst.CommandsRequestType requestType)
		{
			// Contexts are compared by exact string value. In any other context the collection is
			// left unchanged.
			if (context == NotCreateNewContext || context == ALRITOAnalisationCtx)
			{
				collection.RemoveByName(BaseObject.NewObjectCommandName);
			}
		}

		/// <summary>
		/// Has the Process and ProcessOutput shape used for process results. It ignores both
		/// arguments and always shows a fixed information message saying the packets were sent.
		/// </summary>
		public static void resFunc(Process p, ProcessOutput po)
		{		
			MessageBox.Show("Пакеты в ЦС успешно отправлены", "Информация", MessageBoxButtons.OK, MessageBoxIcon.Information);
		}
	}
}
