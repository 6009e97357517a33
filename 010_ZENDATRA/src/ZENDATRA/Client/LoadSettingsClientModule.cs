/*
 * Client module that opens the edit forms for the ZENDATRA entities. GetProcessKeys announces the
 * form-opening command for six entity names. Prepare answers that command by picking a form from
 * the runtime type of the process object, giving it the object and this module, and queuing an
 * open-form step on the process.
 */
using GEst;
using GEst.Client.ClientModules;
using GEst.Common;
using GEst.Processes.UI;
using GEst.UI.Common;
using RaldaVia.Client;
using RaldaVia.Common;
using ZENDATRA.Entities;
using System.Collections;
using System.Collections.Generic;

namespace ZENDATRA.Client
{
    public class LoadSettingsClientModule : ClientModuleBase
    {
        public static bool IsLoaded
        {
            get
            {
                // The module counts as loaded when the module processor knows the key built from
                // "IES" and this class's name.
                var key = new ComponentKey("IES", typeof(LoadSettingsClientModule).Name);
                return ClientModulesProcessor.IsModuleLoaded(key);
            }
        }

        public override void InitializeModule(CommandCollection commands, Hashtable features)
        {
        }

        public override List<ProcessKey> GetProcessKeys()
        {
            // Appends to the base list, so keys from the base class stay registered.
            List<ProcessKey> processKeys = base.GetProcessKeys();
            processKeys.Add(new ProcessKey("COMMAND_OPEN_FORM", "ZENDATRA.FILE_PATTERN"));
            processKeys.Add(new ProcessKey("COMMAND_OPEN_FORM", "ZENDATRA.LOAD_SETTINGS_PATTERNS"));
            processKeys.Add(new ProcessKey("COMMAND_OPEN_FORM", "ZENDATRA.LOAD_SETTINGS"));
            processKeys.Add(new ProcessKey("COMMAND_OPEN_FORM", "ZENDATRA.VERIFICATION_PATTERN"));
            processKeys.Add(new ProcessKey("COMMAND_OPEN_FORM", "ZENDATRA.INTEGRATION_QUEUE"));
            processKeys.Add(new ProcessKey("COMMAND_OPEN_FORM", "ZENDATRA.INTEGRATION_QUEUE_HISTORY"));
            return processKeys;
        }

        public override void Prepare(RaldaVia.Common.Process process, ProcessOutput processOutput)
        {
            switch (process.Name)
            {
                case "COMMAND_OPEN_FORM":
                {
                    // Throws InvalidCastException if the object is not a BaseObject.
                    var data = (BaseObject) process.Object;

                    IForm form = null;
                    // Cases are tried in order. A null object or an unlisted type leaves form
                    // null, so nothing is opened.
                    switch (data)
                    {
                        case FILE_PATTERN _: form = new FilePatternForm(); break;
                        case LOAD_SETTINGS_PATTERNS _: form = new LoadSettingsPatternsForm(); break;
                        case LOAD_SETTINGS _: form = new LoadSettingsForm(); break;
                        case VERIFICATION_PATTERN _: form = new VerificationPatternForm(); break;
                        case INTEGRATION_QUEUE _: form = new IntegrationQueueForm(); break;
                        case ObjectHistoryRecord _: // the object SchemaEntities registers for INTEGRATION_QUEUE_HISTORY
                        case INTEGRATION_QUEUE_HISTORY _: form = new IntegrationQueueHistoryForm(); break;
                    }

                    if (form != null)
                    {
                        form.Data = data;
                        form.SchemaComponent = this;

                        process.Add(OpenFormProcess.Create(form));

                    }

                    // Set for every COMMAND_OPEN_FORM, even when no form was chosen, so the
                    // process is marked not to be sent to the server.
                    process.SendOnServer = false;
                }
                break;
            }
        }
    }
}
