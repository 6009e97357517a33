/*
 * Packs a caption, text, buttons and icon into a message-box request and stores it as a process in
 * the given output, under the name "GenerateMessageBoxOnClient", for the client to display.
 */
using GEst.Common;
using GEst.Common.UI;
using RaldaVia.Common;

namespace IXRARIX.Server
{
    internal static class ClientUtils
    {
        public static void appendMessageBox(ProcessOutput processOutput, string caption, string text, MessageBoxButtons buttons = MessageBoxButtons.OK, MessageBoxIcon icon = MessageBoxIcon.Information)
        {
            ClientMessageBoxInfo info = new ClientMessageBoxInfo();
            info.Text = text;
            info.Caption = caption;
            info.Buttons = buttons;
            info.Icon = icon;
            RaldaVia.Common.Process messageBoxOnClientProcess = new RaldaVia.Common.Process("GenerateMessageBoxOnClient", info);

            // The process object serves as both the key and the value of its output entry.
            processOutput[messageBoxOnClientProcess] = messageBoxOnClientProcess;
        }
    }
}
