/*
 * After medical organizations are selected, adds a warning that the attached-staff list is
 * undefined to any organization already holding the no-departments-selected warning. Every read
 * and write on the message list control goes through InvokeOrRun.
 */
using System.Linq;
using System.Windows.Forms;
using RaldaVia.Client;
using RaldaVia.Common;
using RaldaVia.Configuration;
using RaldaVia.Entities;
using RaldaVia.Client.SelectEditor;
using RaldaVia.WinForms.Controls;
using RaldaVia.Client.StructureTree;
using RaldaVia.Forms;
using System.Security.Principal;
using IXRARIX.Client.DLLWrappers;
using IXRARIX.Client.Mutual;
using IXRARIX.Entities;

namespace IXRARIX.Client
{
	public class SchemaClientStarter : RaldaVia.Client.EntireClientStarter
	{
		/// <summary>
		/// Empty, so nothing runs before selection.
		/// </summary>
		public override void BeforeSelectMedOrgs()
		{
		}

		public override void AfterSelectMedOrgs()
		{
			// Detection needs an exact match on Warning type and description text, so rewording
			// that source message stops the extra warning.
			foreach (IESMedicalOrganization medOrg in CurrentInfo.Ids.Values)
			{
				// Если не выбрано ни одного подразделения (ошибка подбора)
				if (MessageListControl.InvokeOrRun(this.MessageListControl, () => MessageListControl.GetMessages(medOrg.ID)).Any(
						message =>
							message.MessageType == ExtensionMessageType.Warning &&
							message.Description == "Невыбраны подразделения для медицинской организации!"))
				{
					CMessages messages =
						MessageListControl.InvokeOrRun(this.MessageListControl, () => MessageListControl.GetMessages(medOrg.ID));
					// The new warning comes first in the combined CMessages, followed by the
					// messages just read for the same ID.
					MessageListControl.InvokeOrRun(this.MessageListControl,
						() =>
							MessageListControl.AddMessages(medOrg.ID,
								new CMessages(
									new CMessage(ExtensionMessageType.Warning,
										"Невыбраны подразделения для данной мед. организации. Список прикрепленных работников не определен!", 2)) +
								messages));
				}
			}
		}
	}
}
