/*
 * Generic client module that answers every COMMAND_OPEN_FORM process with an AutoDataForm bound to
 * the process data, whatever its type; other commands are ignored and the menu is left empty.
 */
using System.Collections;
using WELTELIN.Entities;
using GEst.UI.Common;
using RaldaVia.Client;
using RaldaVia.Common;

namespace WeltelinDictionaries
{
    class DictionariesModule : ClientModuleBase, IClientModule
    {
        /// <summary>
        /// Same handle the plugin registers this class under and that IsAvailable checks.
        /// </summary>
        internal static readonly ClientModuleTypeHandle DictionariesModuleId = new ClientModuleTypeHandle("WELTELIN", "DictionariesClientModule");
        public override void InitializeMenu(Menu родительМеню, Hashtable наборИмен)
        {

        }

        public static bool IsAvailable()
        {
            return GlobalConnectionContext.IsConnected(DictionariesModuleId);
        }

        public override void ExecuteProcess(Process process, ProcessOutput output)
        {
            string commandName = process.CommandName;
            switch (commandName)
            {
                case "COMMAND_OPEN_FORM":
                    // Unlike the administrator module, there is no type-name or Context check, and
                    // this cast throws on a non-DataObject payload.
                    DataObject dataObject = (DataObject)process.Data;
                    IForm form = null;

                        form = new AutoDataForm();
                        if (form != null)
                        {
                            form.DataSource = dataObject;
                            form.ParentClientModule = this;
                            process.Reply(new Process("COMMAND_OPEN_FORM", form));
                        }
                    // Cleared after the reply, and left untouched for other commands.
                    process.HandledResult = false;
                    break;
                default:
                    break;
            }
        }
    }
}
