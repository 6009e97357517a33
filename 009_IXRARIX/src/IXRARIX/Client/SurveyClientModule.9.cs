using System;
using System.Collections;
using System.Collections.Generic;
using GEst.UI.Common;
using GEst.Client.ClientModules;
using RaldaVia.Common;
using IXRARIX.Entities;
using RaldaVia.Entities;
using RaldaVia.Client;
using GEst.Client.UI.PresentationLogic;
using RaldaVia.Common.Expressions;

namespace IXRARIX.Client
{
    internal class SurveyClientModule : ClientModuleBase, ICommandCreator
    {
        public static bool IsLoaded()
        {
            // Looks the module up by its namespace and class-name pair, so these strings must
            // match the name under which the module is registered.
            return GEst.Client.ClientModules.ClientModulesProcessor.IsModuleLoaded(new ModuleName("IXRARIX", "SurveyClientModule"));
        }

        #region ClientModuleBase

        public override void RefreshMetadata(CommandCollection commands, System.Collections.Hashtable features)
        {
            CommandCollection surveyCommands = commands.GetCommandCollectionByPath("Анкетирование");
            // The SURVEY instance from EntityResources serves as the key into ClassManager's
            // object classes.
            SURVEY survey = (SURVEY)EntityResources.Instance.Get("IXRARIX.SURVEY");
            if (ClassManager.Entities.ObjectClasses[survey].Count > 0)
            {
                foreach (SURVEY s in ClassManager.Entities.ObjectClasses[survey])
                {
                    // Each filter mirrors one survey's IsActual and Name; BeforeInsertCommand
                    // passes the command through the module processor before it is added.
                    TrueFalse filter = new TrueFalse();
                    filter.Value = s.IsActual;
                    filter.Name = s.Name;
                    surveyCommands.Add(ClientModulesProcessor.BeforeInsertCommand(CommandHelper.GetCommand(filter)));
                }
            }

        }
        public override List<ModuleObjectRequestResult> RequestModuleObjects()
        {
            List<ModuleObjectRequestResult> requestResults = base.RequestModuleObjects();
            requestResults.Add(new ModuleObjectRequestResult("COMMAND_OPEN_FORM", "IXRARIX.SURVEY"));
            return requestResults;
        }

        public override void ExecuteProcess(RaldaVia.Common.Process process, ProcessOutput processOutput)
        {
            if (process.Name == "COMMAND_OPEN_FORM")
            {
                process.GetParameter("Context");
                // The cast assumes the process object is an IEntityObject; any other object throws
                // InvalidCastException.
                IEntityObject so = (IEntityObject)process.Object;
                IForm form = null;
                form = new AutoDataForm();
                form.Data = so;
                process.Add(new RaldaVia.Common.Process("COMMAND_OPEN_FORM", form));
                // Keeps the open-form request on the client instead of sending it to the server.
                process.SendOnServer=false;
            }
        }

        #endregion //ClientModuleBase

        public void CreateCommand(CommandCollection collection, IEntityObject bo, string context, CommandRequestType requestType)
        {
        }
    }
}
