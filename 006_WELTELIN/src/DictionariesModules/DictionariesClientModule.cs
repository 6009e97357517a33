/*
 * Client module for dictionary forms. A static constructor sets the module key that decides
 * availability, and initialization adds nothing to the navigation tree. The only command handled
 * is opening a form, which returns a new auto data form bound to the process's classifier context.
 */
using System;
using System.Collections;
using RaldaVia.Common;
using RaldaVia.Common.OperationContextEntities;
using RaldaVia.Common.ClientStructureTypes;
using RaldaVia.Client;
using RaldaVia.Client.Operations;
using RaldaVia.Client.UserInterface;
using RaldaVia.Client.UserInterface.DataViews;
using GEst.UI.Common;

using DataForm = RaldaVia.Client.AutoDataForm;
using GEst.Client.BL;

namespace DictionariesModules
{
    partial class DictionariesClientModule : RaldaVia.Client.ClientModuleBase, GEst.Client.ClientModules.IClientModule
    {
        static DictionariesClientModule()
        {
            moduleKey = new ModuleKey("WELTELIN", "DictionariesClientModule");
        }

        #region IClientModule
        public static bool IsDictionariesAvailable()
        {
            return moduleKey.IsAvailable();
        }

        #region Public Instance Methods
        public override void InitializeModule(MenuItem navTree, Hashtable properties)
        {
        }

        #region OnCommand
        public override void OnCommand(RaldaVia.Common.Process p, RaldaVia.Common.ProcessOutput output)
        {
            switch (p.CommandName)
            {
                case "COMMAND_OPEN_FORM":
                    {
                        // This is a direct cast, so a non-null context of any other type throws
                        // here instead of reaching the form.
                        ClassifierContext context = (ClassifierContext)OperationsSupplier.GetSingleContextFromProcess(p);
                        GEst.UI.Common.IForm form = null;
						form = new DataForm();
						if (form != null)
						{
							form.SingleContext = context;
							// The form goes back to the caller as the object of an output process
							// with the same command name; other command names fall through the
							// switch untouched.
							p.OutputParameters.Add(new Process("COMMAND_OPEN_FORM", form as Object));
						}
						OperationsSupplier.ResetSelectedCommand(p, false);
                        break;
                    }
            }
        }
        #endregion
        #endregion
        #endregion
    }
}
