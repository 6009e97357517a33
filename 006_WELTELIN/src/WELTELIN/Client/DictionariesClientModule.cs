/*
 * Client module that answers every COMMAND_OPEN_FORM request locally. It wraps the command's
 * DatabaseObjectInfo in an editable AutoDataForm, returns it as a child process, and keeps the
 * command from going to the server. It adds no menu commands.
 */
using WELTELIN.Entities;
using System.Collections;
using GEst.Client.ClientModules;
using GEst.Client.Configuration;
using RaldaVia.Client;
using RaldaVia.Common;
using GEst.UI.Common;

namespace WELTELIN.Client
{
    class DictionariesClientModule : ClientModuleBase
    {
        public static readonly FeatureKeyString Key = new FeatureKeyString("WELTELIN", "DictionariesClientModule");

        public override void FeatureSettingsInitialization(RaldaVia.Commands.Commands commands, Hashtable features)
        {}

        public static bool IsLoaded()
        {
            return ClientModulesProcessor.IsModuleLoaded(DictionariesClientModule.Key);
        }

        public override void HandleClientUIRPCCommand(Process process, ProcessOutput processOutput)
        {
            switch (process.Name)
            {
                case "COMMAND_OPEN_FORM":
                    var databaseObjectInfo = (DatabaseObjectInfo)process.Object;
                    IForm form = null;
                    switch (databaseObjectInfo.method().ToString())
                    {

                        // Every method name falls to the default branch, so a form is always built
                        // and the null check below is always met.
                        default:
                            form = new AutoDataForm();
                            break;
                    }
                    if (form != null)
                    {
                        form.Data = databaseObjectInfo;
                        process.Add(new Process("COMMAND_OPEN_FORM", form));
                    }
                    // Set after the form process is added, which stops the original command from
                    // going to the server.
                    process.SendOnServer = false;
                    break;
            }
        }
    }
}
