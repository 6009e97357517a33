/*
 * Adds menu commands for FOMS message journals and reroutes form-open requests on ZP and A type
 * messages to a policy analysis form. AddAppEvents puts bar commands under one journal menu node,
 * most of them shown only for a given message type. GetProcesses subscribes the module to
 * COMMAND_OPEN_FORM on IES.FOMS_MESSAGE, which makes ProcessHandler receive those requests.
 * ProcessHandler picks FomsPolicyAnalisationForm for a message linked to a temporary insured
 * policy, or ReestrListForm when a bar command is the process object. VisibleModuleCommands hides
 * create and delete commands.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

using GEst;
using GEst.Data;
using GEst.Data.SQL;
using GEst.Data.Linq;
using GEst.Common.Process;
using GEst.Mapping;
using GEst.Mapping.Linq;
using GEst.Metadata;
using GEst.Metadata.Mapping;
using GEst.Security;
using GEst.Expression;
using RaldaVia.Expressions;
using GEst.Client;
using GEst.WinForms.Controls.Grid;
using System.Xml.Linq;
using GEst.UI.Common;

using GEst.Report;

using IXRARIX.Entities;
using IXRARIX.Client.Helpers;

namespace IXRARIX.Client {
	public class FOMSPolicyPacketsClientModule : ClientModuleBase {

		/// <summary>
		/// Ignores both arguments and only shows an information box reporting that the packets were
		/// sent; its signature matches a process handler taking a Process and its output.
		/// </summary>
		public static void resFunc(Process p, ProcessOutput po) {
			MessageBox.Show("Пакеты в ЦС успешно отправлены", "Информация", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
		}

		public override void AddAppEvents(CommandBase commands, Hashtable features) {

			// The slash-separated path selects one menu node, and every command below is added to
			// it.
			CommandBase barCommands = commands.GetCommand("Журналы/Обмен с ЕРП");

			// Visible compares the record's sichMessageType with an enum value, so the command
			// shows only for rows of that type; this one reads the enum of IES.FOMS_MESSAGE, while
			// the ZP commands read the enum of IES.FOMS_MESSAGE_TYPE_ZP.
			barCommands.Add(new BarCommand{ Caption ="ZA7-Заявка в Госзнак на выдачу полиса", Context="IES.FOMS_MESSAGE",
				Visible = new Equal(new Path(FOMS_MESSAGE.sichMessageType), new EnumValue(12, "IES.FOMS_MESSAGE", "MessageType")),
				Clicked=NotCreateNewContext, FormType=typeof (FomsMessageTypeZPForm) });

			barCommands.Add(new BarCommand{ Caption ="A08-Изменение информации о застрахованном лице и страховке", Context="IES.FOMS_MESSAGE_TYPE_A",
				Visible = new Equal(new Path(FOMS_MESSAGE.sichMessageType), new EnumValue(0, "IES.FOMS_MESSAGE", "MessageType")),
				Clicked=NotCreateNewContext, FormType=typeof (FomsMessageTypeAForm) });

			barCommands.Add(new BarCommand{ Caption ="ZP1-Запросы страховой принадлежности ЗЛ", Context="IES.FOMS_MESSAGE_TYPE_ZP",
				Visible = new Equal(new Path(FOMS_MESSAGE.sichMessageType), new EnumValue(5, "IES.FOMS_MESSAGE_TYPE_ZP", "MessageType")), Clicked=NotCreateNewContext, FormType=typeof (FomsMessageTypeZPForm) });

			// ZP2 and ZP3 set no FormType and pass ALRITOAnalisationCtx as Clicked;
			// VisibleModuleCommands removes the create commands for that context.
			barCommands.Add(new BarCommand{ Caption = "ZP2-Запросы списка лиц, восстанавливаемых на учёте", Context = "IES.FOMS_MESSAGE_TYPE_ZP",
				Visible = new Equal(new Path(FOMS_MESSAGE.sichMessageType), new EnumValue(6, "IES.FOMS_MESSAGE_TYPE_ZP", "MessageType")),
				Clicked=ALRITOAnalisationCtx });

			barCommands.Add(new BarCommand{ Caption ="ZP3-Запросы списка лиц, снимаемых с учёта", Context="IES.FOMS_MESSAGE_TYPE_ZP",
				Visible = new Equal(new Path(FOMS_MESSAGE.sichMessageType), new EnumValue(7, "IES.FOMS_MESSAGE_TYPE_ZP", "MessageType")),
				Clicked=ALRITOAnalisationCtx});

			barCommands.Add(new BarCommand{ Caption ="ZP4-Запросы списка лиц, умерших на другой территории", Context="IES.FOMS_MESSAGE_TYPE_ZP",
				Visible = new Equal(new Path(FOMS_MESSAGE.sichMessageType), new EnumValue(8, "IES.FOMS_MESSAGE_TYPE_ZP", "MessageType")),
				Clicked=NotCreateNewContext });

			barCommands.Add(new BarCommand{ Caption ="ZP6-Запросы списка работающих застрахованных лиц", Context="IES.FOMS_MESSAGE_TYPE_ZP",
				Visible = new Equal(new Path(FOMS_MESSAGE.sichMessageType), new EnumValue(10, "IES.FOMS_MESSAGE_TYPE_ZP", "MessageType")),
				Clicked=NotCreateNewContext, FormType=typeof (FomsMessageTypeZPForm) });

			// No Visible condition is set, so this command is not filtered by message type.
			barCommands.Add(new BarCommand{ Caption ="ZWI-Информационные сообщения в ЦС с работающими застрахованными", Context="IES.FOMS_MESSAGE_TYPE_ZWI",
				Clicked=NotCreateNewContext, FormType=typeof (FomsMessageTypeZPForm) });
		}

		public static bool IsLoaded() {
			return ClientModulesProcessor.IsModuleLoaded("IES", "FOMSPolicyPacketsClientModule");
		}

		public override List<ProcessBase> GetProcesses() {
			// Keeps the base list and adds one entry.
			List<ProcessBase> processes = base.GetProcesses();

			processes.Add(new ProcessBase("COMMAND_OPEN_FORM", "IES.FOMS_MESSAGE"));

			return processes;
		}

		public override void ProcessHandler(Process process, ProcessOutput processOutput) {

			var source = process.GetParameter("Context");
			BusinessObject message = null;
			// Any other object leaves message null, so only the BarCommand branch below can choose
			// a form.
			if (process.Object is BusinessObject) message = (BusinessObject)process.Object;
			

			if (process.Name == "COMMAND_OPEN_FORM") {
				IForm form = null;

				if (message != null) {
					// Dispatch is on the runtime business class name, not on the command context;
					// any other class falls through with no analysis form, so its own form opens.
					string messageContext = message.BusinessClassName;
					switch (messageContext) {
						case "IES.FOMS_MESSAGE_TYPE_ZP":
							var mes = (FOMS_MESSAGE_TYPE_ZP)message;
							// The filter and reference limit are set before GetValues, so the load
							// takes in the sipTempInsuredPolicy reference read next.
							mes.SetFilter(new AppFilter());
							mes.References.Limit("IES.FOMS_MESSAGE_TYPE_ZP", FOMS_MESSAGE_TYPE_ZP.sipTempInsuredPolicy);
							mes.GetValues(false);
							if (mes != null && mes.TempInsuredPolicy != null) {
								form = new FomsPolicyAnalisationForm();
								// message is replaced, so the analysis form is bound to the policy
								// and not to the message.
								message = mes.TempInsuredPolicy;
							}
							break;
						case "IES.FOMS_MESSAGE_TYPE_A":
							var aMes = (FOMS_MESSAGE_TYPE_A) message;
							aMes.SetFilter(new AppFilter());
							aMes.References.Limit("IES.FOMS_MESSAGE_TYPE_A", FOMS_MESSAGE_TYPE_A.sipTempInsuredPolicy);
							aMes.GetValues(false);
							if (aMes.TempInsuredPolicy != null) {
								form = new FomsPolicyAnalisationForm();
								message = aMes.TempInsuredPolicy;
							}
							break;
					}
				}
				else if (process.Object is BarCommand) {
					// The command itself becomes the list form's source.
					form = new ReestrListForm((BarCommand)process.Object);
				}
				// When no form was chosen (unknown class, or no linked policy), the process is
				// left without a child form and goes on, so the object's own form opens.
				if (form != null) {
					form.Data = message;
					// The form runs as a child process and SendOnServer is cleared, only when a
					// form was chosen.
					process.Add(ProcessProcessor.RunProcess(form, true));
					process.SendOnServer = false;
				}
			}
		}

		public void VisibleModuleCommands(CommandBase collection, BusinessObject bo, string context, RightRequestType requestType) {
			// Both contexts lose the root and plain create commands, so no new records can be
			// started from them.
			if (context == NotCreateNewContext || context == ALRITOAnalisationCtx) {
				collection.Remove(BusinessObject.CreateRootCommand);
				collection.Remove(BusinessObject.CreateCommand);
			}

			// The is test also matches any type derived from FOMS_MESSAGE, so delete is removed
			// for each such record whatever the context.
			if (bo is FOMS_MESSAGE) {
				collection.Remove(BusinessObject.DeleteCommand);
			}
		}
	}
}
