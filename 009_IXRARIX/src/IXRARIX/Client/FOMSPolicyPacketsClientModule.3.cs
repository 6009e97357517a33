/*
 * Offers the FOMS packet types as collection commands in selected contexts or for FOMS messages.
 * It also provides a static callback that tells the user that the packets were sent.
 */
using RaldaVia.Common;
using RaldaVia.BOModel;
using RaldaVia.Copyright;
using RaldaVia.Client;
using IXRARIX.Entities;
using RaldaVia.Common.Processes;
using IXRARIX.Client.FOMS;
using RaldaVia.Common.Processes.Functionality.Generators.Tokens;
using RaldaVia.Client.Entities.Processes;
using RaldaVia.Forms;

namespace IXRARIX.Client
{
    public class FOMSPolicyPacketsClientModule : ClientModuleBase, IBOCollectionCommandsModule
    {
        /// <summary>
        /// Shows a modal information box with an OK button. Its Process and ProcessOutput arguments
        /// are not read.
        /// </summary>
        public static void resFunc(Process p, ProcessOutput po)
        {
            System.Windows.Forms.MessageBox.Show("Пакеты в ЦС успешно отправлены", "Информация", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
        }

        public void DefineCommands(CommandCreationCollection collection, BusinessObject bo, string context, JournalContextRequestType requestType)
        {
            // In either of the two base contexts, both the policy and result packet types are
            // added, whatever the business object is.
            if (context == NotCreateNewContext || context == ALRITOAnalisationCtx)
            {
                collection.Add(TypeDefinitions.FOMS_POLICY_TRANSACTION_PACKETS);
                collection.Add(TypeDefinitions.FOMS_RESULT_TRANSACTION_PACKETS);
            }
            // This check is separate from the context check. A FOMS_MESSAGE in one of those
            // contexts therefore reaches Add for the result type a second time.
            if (bo is FOMS_MESSAGE)
            {
                collection.Add(TypeDefinitions.FOMS_RESULT_TRANSACTION_PACKETS);
            }

        }
    }
}
